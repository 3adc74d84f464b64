/*
 * A TextBox whose ID is pinned to TagID, so its entered text can be read by finding it under that
 * constant.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public partial class Common_ShoppingCart_VoucherNumber : TextBox
    {
        public const string TagID = "txt_Common_ShoppingCart_VoucherNumber";

        /// <summary>
        /// Writes to ID are ignored, and TagID remains.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ShoppingCart_VoucherNumber()
        {
            base.ID = TagID;
        }
    }
}
