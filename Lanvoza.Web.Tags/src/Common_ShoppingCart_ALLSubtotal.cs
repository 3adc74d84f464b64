/*
 * Provides a Literal with a constant ID taken from TagID, so the control can be found by that ID
 * at run time.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// 商品合计
    /// </summary>
    public partial class Common_ShoppingCart_ALLSubtotal : Literal
    {
        public const string TagID = "lit_Common_ShoppingCart_ALLSubtotal";
        /// <summary>
        /// Setting ID has no effect, so an ID given in markup never replaces TagID.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_ALLSubtotal()
        {
            base.ID = TagID;
        }
    }
}
