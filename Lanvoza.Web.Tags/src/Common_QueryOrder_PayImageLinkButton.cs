/*
 * Renders an ImageLinkButton with a fixed ID and, when no text was given, a caption read at render
 * time from the IDS_Label_Payment entry of the OrderStatusDetails global resources.
 */
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI;
namespace Lanvoza.Web.Tags
{
    public class Common_QueryOrder_PayImageLinkButton : ImageLinkButton
    {
        public const string TagID = "btn_Common_QueryOrder_PayButton";
        public Common_QueryOrder_PayImageLinkButton()
        {
            base.ID = TagID;
        }

        /// <summary>
        /// The setter ignores its value, so the ID is always TagID.
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }
        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("OrderStatusDetails", "IDS_Label_Payment");
            }
            base.Render(writer);
        }
    }
}
