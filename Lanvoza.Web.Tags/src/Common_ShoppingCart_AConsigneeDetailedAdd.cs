/*
 * A Literal pinned to the ID in TagID, so other code can find it by that constant.
 */
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    [System.Web.UI.ToolboxData("<{0}:Common_ShoppingCart_AConsigneeDetailedAdd runat=server></{0}:Common_ShoppingCart_AConsigneeDetailedAdd>")]
    public class Common_ShoppingCart_AConsigneeDetailedAdd : Literal
    {
        public Common_ShoppingCart_AConsigneeDetailedAdd()
        {
            // Writes through base.ID, because this class's own ID setter ignores every value it
            // receives.
            base.ID = TagID;
        }

        public const string TagID = "lit_Common_ShoppingCart_AConsigneeDetailedAdd";
        public override string ID { get => base.ID; set { } }
    }
}
