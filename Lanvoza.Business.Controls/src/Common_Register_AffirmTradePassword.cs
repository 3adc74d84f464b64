/*
 * Confirmation box for the payment password at registration, fixed to ID TagID and set to password
 * mode, so typed characters are masked and not echoed back after a postback.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商店个人账户注册用户确认支付密码
    /// </summary>
    public class Common_Register_AffirmTradePassword : System.Web.UI.WebControls.TextBox
    {
        public new const string TagID = "txt_Common_Register_AffirmTradePassword";

        public Common_Register_AffirmTradePassword()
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
