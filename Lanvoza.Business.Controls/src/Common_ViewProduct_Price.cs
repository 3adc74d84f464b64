/*
 * Money label locked to the ID in TagID, assigned by the constructor; assignments through the
 * overridden ID setter have no effect.
 */
using Lanvoza.Web.Controls;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ViewProduct_Price : FormatedMoneyLabel
    {
        public const string TagID = "lit_Common_ViewProduct_Price";

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public Common_ViewProduct_Price()
        {
            base.ID = TagID;
        }
    }
}
