/*
 * A HiImageButton fixed to the same TagID as Common_Login_Button, so the login text boxes'
 * default-button reference points at it when it is used instead.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Common_Login_ImageButton : HiImageButton
    {
        public const string TagID = "btn_Common_Login_Button";

        public Common_Login_ImageButton()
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
