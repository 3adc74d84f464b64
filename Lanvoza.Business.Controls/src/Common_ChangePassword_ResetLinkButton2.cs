/*
 * Second LinkButton Clear control, which behaves like the other reset variants apart from its ID
 * suffix 2.
 */
using System.Web;
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_ResetLinkButton2 : System.Web.UI.WebControls.LinkButton
    {
        public const string TagID = "btn_Common_ChangePassword_ResetButton2";

        public Common_ChangePassword_ResetLinkButton2()
        {
            base.ID = "btn_Common_ChangePassword_ResetButton2";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // A null or empty caption falls back to the localized Clear label from the
            // UpdatePassword resource class.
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
            // Setting ID does nothing.
            set
            {
            }
        }
    }
}
