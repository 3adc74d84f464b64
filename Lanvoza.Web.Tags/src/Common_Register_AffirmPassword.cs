/*
 * Password-mode text box for the registration form, with its server ID fixed to TagID.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Register_AffirmPassword : TextBox
    {
        public const string TagID = "txt_Common_Register_AffirmPassword";

        public Common_Register_AffirmPassword()
        {
            // This goes through base because this class's own ID setter throws away every
            // assignment.
            base.ID = TagID;
            this.TextMode = TextBoxMode.Password;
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
