/*
 * Second Clear button, an ordinary Button whose ID cannot be reassigned and whose default caption
 * comes from IDS_Button_Clear.
 */
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_ResetButton2 : System.Web.UI.WebControls.Button
    {
        public const string TagID = "btn_Common_ChangePassword_ResetButton2";

        public Common_ChangePassword_ResetButton2()
        {
            base.ID = "btn_Common_ChangePassword_ResetButton2";
        }

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(Text))
            {
                // Filled at render time from the UpdatePassword resource class.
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
            // The empty setter keeps the ID equal to TagID whatever markup declares.
            set
            {
            }
        }
    }
}
