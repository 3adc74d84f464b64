/*
 * Literal pinned to the TagID name, because its ID setter ignores any value assigned later.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_CouponPirce : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_CouponPirce";
        public Common_ShoppingCart_CouponPirce()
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
