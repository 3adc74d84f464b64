/*
 * TextBox pinned to the ID in TagID; assigning ID from markup or code has no effect, so page code
 * can look it up by that constant.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_SwapOldPassword : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_ChangePassword_SwapOldPassword";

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

        public Common_ChangePassword_SwapOldPassword()
        {
            base.ID = "txt_Common_ChangePassword_SwapOldPassword";
        }
    }
}
