/*
 * LinkButton for the third OK slot; its fixed ID matches the image variant numbered 3.
 */
using System.Web;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_OkLinkButton3 : System.Web.UI.WebControls.LinkButton
    {
        public const string TagID = "btn_Common_ChangePassword_OkButton3";

        public Common_ChangePassword_OkLinkButton3()
        {
            base.ID = "btn_Common_ChangePassword_OkButton3";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Render fills only a null or empty Text, from UpdatePassword IDS_Button_OK, then
            // defers to LinkButton rendering.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Button_OK");
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Values assigned here are lost, so ID keeps returning the constructor's value.
            set
            {
            }
        }
    }
}
