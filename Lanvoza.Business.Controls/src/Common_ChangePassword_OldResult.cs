/*
 * TextBox with a fixed ID equal to TagID, set once in the constructor; ID assignments from markup
 * or code have no effect.
 */
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_OldResult : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_ChangePassword_OldResult";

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

        public Common_ChangePassword_OldResult()
        {
            base.ID = "txt_Common_ChangePassword_OldResult";
        }
    }
}
