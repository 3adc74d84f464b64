/*
 * LinkButton variant of the first Clear button: the ID is fixed to TagID, and an empty caption
 * becomes the UpdatePassword IDS_Button_Clear text when rendered.
 */
using System.Web;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_ResetLinkButton1 : System.Web.UI.WebControls.LinkButton
    {
        public const string TagID = "btn_Common_ChangePassword_ResetButton1";

        public Common_ChangePassword_ResetLinkButton1()
        {
            base.ID = "btn_Common_ChangePassword_ResetButton1";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Text set beforehand in markup or code is rendered as it is.
            if (string.IsNullOrEmpty(Text))
            {
                Text = (string)HttpContext.GetGlobalResourceObject("UpdatePassword", "IDS_Button_Clear");
            }
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // ID assignments are ignored.
            set
            {
            }
        }
    }
}
