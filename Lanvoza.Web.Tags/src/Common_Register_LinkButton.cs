/*
 * Link-style registration button with a fixed server ID. It renders a localized caption when Text
 * is empty.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Register_LinkButton : LinkButton
    {
        /// <summary>
        /// This is the same string as Common_Register_Button.TagID.
        /// </summary>
        public const string TagID = "btn_Common_Register_Button";

        public Common_Register_LinkButton()
        {
            base.ID = TagID;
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

        /// <summary>
        /// The fallback caption is read from the same Register resource key that
        /// Common_Register_Button uses. It is set before base.Render so that it is written out.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (string.IsNullOrEmpty(this.Text))
            {
                this.Text = (string)HttpContext.GetGlobalResourceObject("Register", "IDS_Button_SubmitRegister");
            }
            base.Render(writer);
        }
    }
}
