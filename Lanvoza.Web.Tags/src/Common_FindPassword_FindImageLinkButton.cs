/*
 * ImageLinkButton for the find step, with its ID pinned to its own TagID. When Text is empty at
 * render time, it takes its caption from the ForgotPassword resource IDS_Button_Find.
 */
using Lanvoza.Web.Controls;
using System.Web;

namespace Lanvoza.Web.Tags
{
    public class Common_FindPassword_FindImageLinkButton : ImageLinkButton
    {
        public const string TagID = "btn_Common_FindPassword_FindImageLinkButton";

        public Common_FindPassword_FindImageLinkButton()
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
                this.Text = HttpContext.GetGlobalResourceObject("ForgotPassword", "IDS_Button_Find") as string;

            base.Render(writer);

        }
    }
}
