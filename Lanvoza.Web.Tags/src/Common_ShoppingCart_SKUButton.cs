/*
 * A Button whose ID is kept at TagID and sets no caption of its own, so it can be found by that
 * constant.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public partial class Common_ShoppingCart_SKUButton : Button
    {
        public const string TagID = "btn_Common_ShoppingCart_SKUButton";

        /// <summary>
        /// Writes to ID are ignored, and TagID remains.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_SKUButton()
        {
            base.ID = TagID;
        }
    }
}
