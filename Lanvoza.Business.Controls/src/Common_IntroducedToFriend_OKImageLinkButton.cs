/*
 * A link button with the same TagID as the plain and link-button OK variants. When no text was
 * given, it renders the IDS_Button_OK string from the IntroducedToFriend global resources.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_IntroducedToFriend_OKImageLinkButton : ImageLinkButton
    {
        public const string TagID = "btn_Common_IntroducedToFriend_OKButton";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }
        public Common_IntroducedToFriend_OKImageLinkButton()
        {
            base.ID = TagID;
        }
        protected override void Render(HtmlTextWriter writer)
        {
            // Only a null or empty Text is replaced, so text set in markup or code takes
            // precedence.
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = HttpContext.GetGlobalResourceObject("IntroducedToFriend", "IDS_Button_OK") as string;
            }
            base.Render(writer);
        }
    }
}
