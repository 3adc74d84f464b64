/*
 * A text box fixed to TagID whose Button is the login button's TagID, which ties it to whichever
 * login button variant carries that ID.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_Login_UserName : DefaultButtonTextBox
    {
        public const string TagID = "txt_Common_Login_UserName";

        public Common_Login_UserName()
        {
            base.ID = TagID;

            this.Button = Common_Login_Button.TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }
    }
}
