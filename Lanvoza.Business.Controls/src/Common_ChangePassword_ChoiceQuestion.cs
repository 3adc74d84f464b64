/*
 * A TextBox that keeps the ID TagID: only the constructor sets it, and assignments through ID,
 * such as from markup, are dropped.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_ChangePassword_ChoiceQuestion : TextBox
    {
        public const string TagID = "txt_Common_ChangePassword_ChoiceQuestion";

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

        public Common_ChangePassword_ChoiceQuestion()
        {
            base.ID = TagID;
        }
    }
}
