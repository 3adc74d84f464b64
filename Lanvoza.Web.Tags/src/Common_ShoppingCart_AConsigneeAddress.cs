/*
 * A Literal whose ID is fixed to TagID by the constructor, so code can locate it with that
 * constant.
 */
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    [System.Web.UI.ToolboxData("<{0}:Common_ShoppingCart_AConsigneeAddress runat=server></{0}:Common_ShoppingCart_AConsigneeAddress>")]
    public class Common_ShoppingCart_AConsigneeAddress : Literal
    {
        public Common_ShoppingCart_AConsigneeAddress()
        {
            base.ID = TagID;
        }

        public const string TagID = "lit_Common_ShoppingCart_AConsigneeAddress";
        /// <summary>
        /// The empty setter discards any later assignment, including an ID written in markup, so
        /// the ID always stays equal to TagID.
        /// </summary>
        public override string ID { get => base.ID; set { } }
    }
}
