/*
 * ImageLinkButton counterpart of the reply Button, with the same fixed ID, so only one reply
 * variant can sit in one naming container, and the same ProductReviewReply default caption.
 */
using System.Web;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_CommentReport_ReplyImageLinkButton : ImageLinkButton
    {
        public const string TagID = "txt_Common_CommentReport_ReplyButton";

        public Common_CommentReport_ReplyImageLinkButton()
        {
            base.ID = "txt_Common_CommentReport_ReplyButton";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // The resource is read only when Text is null or empty at render.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("ProductReviewReply", "IDS_Button_Refer");
            }
            base.Render(writer);
        }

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
    }
}
