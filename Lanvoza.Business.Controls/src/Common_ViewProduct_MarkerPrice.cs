/*
 * Money label whose ID is fixed to TagID by the constructor, with an ID setter that ignores
 * assignments from markup or code.
 */
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_ViewProduct_MarkerPrice : FormatedMoneyLabel
    {
        public const string TagID = "lit_Common_ViewProduct_MarkerPrice";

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

        public Common_ViewProduct_MarkerPrice()
        {
            base.ID = TagID;
        }
    }
}
