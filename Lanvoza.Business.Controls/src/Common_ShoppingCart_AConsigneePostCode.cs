/*
 * Literal that keeps the constant TagID as its ID regardless of what is assigned, because its
 * setter does nothing.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_AConsigneePostCode : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_AConsigneePostCode";
        public Common_ShoppingCart_AConsigneePostCode()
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
