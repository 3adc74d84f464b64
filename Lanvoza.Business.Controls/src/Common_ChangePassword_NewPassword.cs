/*
 * A TextBox pinned to the ID TagID, since the ID setter is empty and only the constructor assigns
 * the base ID.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_NewPassword : TextBox
    {
        public const string TagID = "txt_Common_ChangePassword_NewPassword";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ChangePassword_NewPassword()
        {
            base.ID = TagID;
        }
    }
}
