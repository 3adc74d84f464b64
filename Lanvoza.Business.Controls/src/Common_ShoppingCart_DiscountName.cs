/*
 * Literal for the discount name whose ID stays TagID, because the constructor sets it and the
 * overriding setter ignores every assignment.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_DiscountName : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_DiscountName";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_DiscountName()
        {
            base.ID = TagID;
        }
    }
}
