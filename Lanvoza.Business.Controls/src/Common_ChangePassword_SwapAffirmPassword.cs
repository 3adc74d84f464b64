/*
 * TextBox with an ID fixed to TagID: the ID setter discards values, so markup attributes cannot
 * rename it and FindControl(TagID) locates it.
 */
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_SwapAffirmPassword : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_ChangePassword_SwapAffirmPassword";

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

        public Common_ChangePassword_SwapAffirmPassword()
        {
            base.ID = "txt_Common_ChangePassword_SwapAffirmPassword";
        }
    }
}
