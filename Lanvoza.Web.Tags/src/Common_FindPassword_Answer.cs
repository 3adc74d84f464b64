/*
 * Text box for the answer to the security question. Its ID stays at TagID because the constructor
 * writes base.ID and the overridden setter ignores new values.
 */
using System.Web.UI;
using System.Drawing.Design;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_FindPassword_Answer : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_FindPassword_Answer";
        public Common_FindPassword_Answer()
		{
			base.ID = TagID;
		}

        public override string ID
        {
            get { return base.ID; }
            set { }
        }
    }
}
