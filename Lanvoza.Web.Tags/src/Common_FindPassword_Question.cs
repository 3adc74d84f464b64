/*
 * Literal that shows the security question text, held at TagID because the constructor sets
 * base.ID and the setter ignores reassignment.
 */
using System.Web.UI;
using System.Drawing.Design;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_FindPassword_Question : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "txt_Common_FindPassword_Question";
        public Common_FindPassword_Question()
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
