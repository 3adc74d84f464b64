/*
 * Login-password box for member registration, fixed to ID TagID; password mode hides the typed
 * characters and leaves the value out of the rendered markup, so it is blank after a postback.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商店会员注册中会员登录密码
    /// </summary>
    public class Common_Register_Password : System.Web.UI.WebControls.TextBox
    {
        public new const string TagID = "txt_Common_Register_Password";

        public Common_Register_Password()
        {
            base.ID = TagID;
            base.TextMode = TextBoxMode.Password;
        }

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
    }
}
