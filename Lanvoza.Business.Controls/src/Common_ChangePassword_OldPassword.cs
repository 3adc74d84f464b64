/*
 * A TextBox whose ID is pinned to TagID: the constructor sets base.ID, and the overridden setter
 * ignores every later assignment from markup or code.
 */
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_OldPassword : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_ChangePassword_OldPassword";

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

        public Common_ChangePassword_OldPassword()
        {
            base.ID = "txt_Common_ChangePassword_OldPassword";
        }
    }
}
