/*
 * Literal that always keeps the TagID name, because its overridden ID setter ignores assignments
 * from markup or code.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_AConsigneeDetailedAdd : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_AConsigneeDetailedAdd";
        public Common_ShoppingCart_AConsigneeDetailedAdd()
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
