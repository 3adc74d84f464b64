/*
 * A Button with its ID fixed to TagID and no default caption, so it can be found by that constant.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public partial class Common_ShoppingCart_PayModeButton : Button
    {
        public const string TagID = "btn_Common_ShoppingCart_PayModeButton";

        /// <summary>
        /// Writes to ID are ignored, and TagID remains.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_PayModeButton()
        {
            base.ID = TagID;
        }

    }
}
