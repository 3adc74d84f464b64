/*
 * Literal for password information text, held at TagID: the constructor sets base.ID, and the ID
 * override ignores any later assignment.
 */
using System.Web.UI;
using System.Drawing.Design;
using Lanvoza.Web.Controls;
using System.Web;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_FindPassword_PasswordInfo : Literal
    {
        public const string TagID = "txt_Common_FindPassword_PasswordInfo";
        public Common_FindPassword_PasswordInfo()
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
