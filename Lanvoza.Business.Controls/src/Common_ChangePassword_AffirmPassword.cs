/*
 * A TextBox whose ID is fixed to TagID, because the constructor sets it and the ID setter ignores
 * any other value.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_AffirmPassword : TextBox
    {
        public const string TagID = "txt_Common_ChangePassword_AffirmPassword";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ChangePassword_AffirmPassword()
        {
            base.ID = TagID;
        }
    }
}
