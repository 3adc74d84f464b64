/*
 * A Literal whose ID is pinned to TagID; the ID setter discards values, so only the constructor's
 * base.ID assignment counts.
 */
using System.Web.UI;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_OldQuestion : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "txt_Common_ChangePassword_OldQuestion";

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

        public Common_ChangePassword_OldQuestion()
        {
            base.ID = "txt_Common_ChangePassword_OldQuestion";
        }
    }
}
