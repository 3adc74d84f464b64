/*
 * A Button whose ID is kept at TagID and sets no caption of its own, so page code can find it by
 * that constant.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// 购物车下一步按钮
    /// </summary>
    public partial class Common_ShoppingCart_NextButton : Button
    {
        public const string TagID = "btn_Common_ShoppingCart_NextButton";

        /// <summary>
        /// The setter ignores values, so an ID from markup has no effect.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_NextButton()
        {
            base.ID = TagID;
        }
    }
}
