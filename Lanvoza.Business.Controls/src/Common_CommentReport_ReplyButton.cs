/*
 * Submit Button with a fixed ID and, when no caption was set, the IDS_Button_Refer label from the
 * ProductReviewReply global resources.
 */
using System.Web;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_CommentReport_ReplyButton : System.Web.UI.WebControls.Button
    {
        public const string TagID = "txt_Common_CommentReport_ReplyButton";

        public Common_CommentReport_ReplyButton()
        {
            base.ID = "txt_Common_CommentReport_ReplyButton";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Only an empty caption is replaced, and Text set earlier stays.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("ProductReviewReply", "IDS_Button_Refer");
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Assignments are ignored, so the ID stays equal to TagID.
            set
            {
            }
        }
    }
}
