/*
 * ImageLinkButton for the final step, with its ID pinned to TagID. When Text is empty at render
 * time, it takes its caption from the ForgotPassword resource IDS_Button_Over.
 */
using Lanvoza.Web.Controls;
using System.Web;

namespace Lanvoza.Web.Tags
{
    public class Common_FindPassword_OverImageLinkButton : ImageLinkButton
    {
        public const string TagID = "btn_Common_FindPassword_OverButton";

        public Common_FindPassword_OverImageLinkButton()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
                this.Text = HttpContext.GetGlobalResourceObject("ForgotPassword", "IDS_Button_Over") as string;

            base.Render(writer);

        }
    }
}
