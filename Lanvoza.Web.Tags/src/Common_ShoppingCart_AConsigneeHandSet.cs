/*
 * A Literal whose ID is set to TagID at construction and cannot be changed afterwards, since the
 * ID setter ignores values.
 */
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    [System.Web.UI.ToolboxData("<{0}:Common_ShoppingCart_AConsigneeHandSet runat=server></{0}:Common_ShoppingCart_AConsigneeHandSet>")]
    public class Common_ShoppingCart_AConsigneeHandSet : Literal
    {
        public Common_ShoppingCart_AConsigneeHandSet()
        {
            base.ID = TagID;
        }

        public const string TagID = "lit_Common_ShoppingCart_AConsigneeHandSet";
        public override string ID { get => base.ID; set { } }
    }
}
