/*
 * A Button with its ID fixed to TagID and no default caption, so page code can find it by that
 * constant.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public partial class Common_ShoppingCart_VoucherButton : Button
    {
        public const string TagID = "btn_Common_ShoppingCart_VoucherButton";

        /// <summary>
        /// The setter discards values, so markup cannot rename the control.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_VoucherButton()
        {
            base.ID = TagID;
        }
    }
}
