/*
 * TextBox whose ID is set once in the constructor to TagID and then kept by an overridden ID
 * property whose setter does nothing.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_SwapNewPassword : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_ChangePassword_SwapNewPassword";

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

        public Common_ChangePassword_SwapNewPassword()
        {
            base.ID = "txt_Common_ChangePassword_SwapNewPassword";
        }
    }
}
