/*
 * Literal with a fixed ID of TagID, set in the constructor and immune to later assignment.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_AShippingMode : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_AShippingMode";
        public Common_ShoppingCart_AShippingMode()
        {
            base.ID = TagID;
        }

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
    }
}
