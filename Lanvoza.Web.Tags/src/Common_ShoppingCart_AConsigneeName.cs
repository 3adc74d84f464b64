/*
 * Renders text through a Literal whose ID is pinned to the TagID constant, so surrounding page
 * code can find the control by that constant.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// 显示收获人姓名
    /// </summary>
    public partial class Common_ShoppingCart_AConsigneeName : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_AConsigneeName";
        /// <summary>
        /// Assigned values are dropped, including an ID written in markup.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_AConsigneeName()
        {
            base.ID = TagID;
        }
    }
}
