/*
 * A TextBox whose ID is fixed to TagID, so its entered text can be read by finding it under that
 * constant.
 */
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public partial class Common_ShoppingCart_ConsigneeAddress : TextBox
    {
        public const string TagID = "txt_Common_ShoppingCart_ConsigneeAddress";

        public Common_ShoppingCart_ConsigneeAddress()
        {
            base.ID = TagID;
        }

        /// <summary>
        /// Any assigned ID is ignored, and TagID is kept.
        /// </summary>
        public override string ID
        {
            get { return base.ID; }
            set{}
        }
    }
}
