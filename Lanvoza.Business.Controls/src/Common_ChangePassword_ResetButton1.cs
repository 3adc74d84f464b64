/*
 * A submit Button with its ID fixed to TagID and a caption that falls back to the UpdatePassword
 * Clear label when none was set.
 */
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_ResetButton1 : System.Web.UI.WebControls.Button
    {
        public const string TagID = "btn_Common_ChangePassword_ResetButton1";

        public Common_ChangePassword_ResetButton1()
        {
            base.ID = "btn_Common_ChangePassword_ResetButton1";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            // Text supplied earlier is left untouched; only null or empty triggers the lookup.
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
            set
            {
            }
        }
    }
}
