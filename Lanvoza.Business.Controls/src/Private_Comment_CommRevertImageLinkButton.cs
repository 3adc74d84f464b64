/*
 * ImageLinkButton twin of the reply Button, with the same fixed ID, so only one reply variant fits
 * a naming container, and the same UserProductReviews caption fallback.
 */
using System.Web;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_Comment_CommRevertImageLinkButton : ImageLinkButton
    {
        public const string TagID = "btn_Private_Comment_CommRevertButton";

        public Private_Comment_CommRevertImageLinkButton()
        {
            base.ID = "btn_Private_Comment_CommRevertButton";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Only a null or empty Text triggers the resource lookup.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("UserProductReviews", "IDS_Label_Reply");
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
