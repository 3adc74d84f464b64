/*
 * Money label whose ID stays TagID: the constructor assigns it, and the overridden ID setter
 * ignores whatever is assigned later, from markup or from code.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.Web.Validator;
using System.Web;


namespace Lanvoza.Business.Controls
{
    public class Common_ViewProduct_Scanty : FormatedMoneyLabel
    {
        public const string TagID = "lit_Common_ViewProduct_Scanty";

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

        public Common_ViewProduct_Scanty()
        {
            base.ID = TagID;
        }
    }
}
