/*
 * ImageLinkButton for the next step, with its ID pinned to TagID. When Text is empty at render
 * time, it takes its caption from the ForgotPassword resource IDS_Button_Next and then renders.
 */
using Lanvoza.Web.Controls;
using System.Web;

namespace Lanvoza.Web.Tags
{
    public class Common_FindPassword_NextImageLinkButton : ImageLinkButton
    {
        public const string TagID = "btn_Common_FindPassword_NextButton";

        public Common_FindPassword_NextImageLinkButton()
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
                this.Text = HttpContext.GetGlobalResourceObject("ForgotPassword", "IDS_Button_Next") as string;

            base.Render(writer);

        }
    }
}
