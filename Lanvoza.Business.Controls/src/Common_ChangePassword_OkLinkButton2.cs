/*
 * LinkButton form of the second OK button, with its ID fixed to TagID and its caption defaulting
 * to the OK resource label.
 */
using System.Web;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_OkLinkButton2 : System.Web.UI.WebControls.LinkButton
    {
        public const string TagID = "btn_Common_ChangePassword_OkButton2";

        public Common_ChangePassword_OkLinkButton2()
        {
            base.ID = "btn_Common_ChangePassword_OkButton2";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Text given by the page takes priority over the resource.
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
            // Setting ID is a no-op, so markup cannot rename the control.
            set
            {
            }
        }
    }
}
