/*
 * A password-mode text box fixed to TagID. Its Button is set to the login button's TagID, which
 * ties it to whichever of the three login button variants carries that ID.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_Login_Password : DefaultButtonTextBox
    {
        public const string TagID = "txt_Common_Login_Password";

        public Common_Login_Password()
        {
            base.ID = TagID;
            this.TextMode = TextBoxMode.Password;

            this.Button = Common_Login_Button.TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }
    }
}
