/*
 * LinkButton form of the reply control, sharing TagID with the Button and image variants and
 * defaulting its caption to ProductReviewReply IDS_Button_Refer.
 */
using System.Web;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_CommentReport_ReplyLinkButton : System.Web.UI.WebControls.LinkButton
    {
        public const string TagID = "txt_Common_CommentReport_ReplyButton";

        public Common_CommentReport_ReplyLinkButton()
        {
            base.ID = "txt_Common_CommentReport_ReplyButton";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Captions from markup or code are kept; the fallback applies only at render time.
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
            // Discards assigned IDs.
            set
            {
            }
        }
    }
}
