/*
 * Standard LinkButton form of the OK button that shares its ID with
 * Common_ChangePassword_OkImageLinkButton1, so only one of the two fits in one naming container.
 */
using System.Web;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_OkLinkButton1 : System.Web.UI.WebControls.LinkButton
    {
        public const string TagID = "btn_Common_ChangePassword_OkButton1";

        public Common_ChangePassword_OkLinkButton1()
        {
            base.ID = "btn_Common_ChangePassword_OkButton1";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // An empty caption is filled from the UpdatePassword resource key IDS_Button_OK before
            // the base link markup is written.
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
            set
            {
            }
        }
    }
}
