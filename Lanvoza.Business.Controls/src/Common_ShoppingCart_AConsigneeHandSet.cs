/*
 * Literal whose name is always TagID: the constructor sets it through base.ID and the ID setter
 * ignores later values.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ShoppingCart_AConsigneeHandSet : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_AConsigneeHandSet";
        public Common_ShoppingCart_AConsigneeHandSet()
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
