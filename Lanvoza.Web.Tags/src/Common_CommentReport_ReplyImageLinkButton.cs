/*
 * ImageLinkButton with a fixed ID. When rendered without Text, it shows the "ProductReviewReply"
 * global resource key "IDS_Button_Refer".
 */
using System.Web.UI;
using System.Web;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    /// <summary>
    /// …Ë÷√¡È—‘Õº∆¨¡¥Ω””Ó
    /// </summary>
    public class Common_CommentReport_ReplyImageLinkButton :ImageLinkButton 
    {
        /// <summary>
        /// Same value as the TagID of Common_CommentReport_ReplyButton and
        /// Common_CommentReport_ReplyLinkButton, so one FindControl call with this ID matches
        /// whichever a template holds.
        /// </summary>
        public const string TagID = "txt_Common_CommentReport_ReplyButton";
        public Common_CommentReport_ReplyImageLinkButton()
            : base()
        {
            base.ID = TagID;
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

        protected override void Render(HtmlTextWriter writer)
        {
            // Set after view state is saved, so it is looked up again on every render.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("ProductReviewReply", "IDS_Button_Refer");
            }
            base.Render(writer);
        }
    }
}
