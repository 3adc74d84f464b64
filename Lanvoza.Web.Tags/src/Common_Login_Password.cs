/*
 * A text box in password mode with a fixed ID. The constructor also stores the login buttons'
 * shared ID in the Button property it inherits from DefaultButtonTextBox.
 */
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
    public class Common_Login_Password : DefaultButtonTextBox
    {
        public const string TagID = "txt_Common_Login_Password";

        public Common_Login_Password()
        {
            base.ID = Common_Login_Password.TagID;
            this.TextMode = TextBoxMode.Password;
            // Common_Login_Button, Common_Login_ImageButton and Common_Login_LinkButton all use
            // this same ID value.
            this.Button = Common_Login_Button.TagID;
        }

        /// <summary>
        /// 重写ID
        /// </summary>
        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            { }
        }
    }
}
