/*
 * Button whose fixed ID and render-time Clear caption mirror the other reset buttons; it shares
 * its ID with ResetImageLinkButton3 and ResetLinkButton3.
 */
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_ResetButton3 : System.Web.UI.WebControls.Button
    {
        public const string TagID = "btn_Common_ChangePassword_ResetButton3";

        public Common_ChangePassword_ResetButton3()
        {
            base.ID = "btn_Common_ChangePassword_ResetButton3";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // A non-empty Text skips the resource lookup entirely.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Button_Clear");
            }
            // Writing the input element is left to Button.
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
