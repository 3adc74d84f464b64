/*
 * Password-confirmation box for member registration; it is locked to the ID TagID and renders in
 * password mode, which masks input and does not write the entered text back into the page.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商店会员注册中会员确认密码
    /// </summary>
    public class Common_Register_AffirmPassword : System.Web.UI.WebControls.TextBox
    {
        public new const string TagID = "txt_Common_Register_AffirmPassword";

        public Common_Register_AffirmPassword()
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
