/*
 * Payment-password input for personal account registration; password mode masks entry and does not
 * re-render the value, and the ID stays TagID since the setter ignores assignments.
 */
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商店个人账户注册用户支付密码
    /// </summary>
    public class Common_Register_TradePassword : System.Web.UI.WebControls.TextBox
    {
        public new const string TagID = "txt_Common_Register_TradePassword";

        public Common_Register_TradePassword()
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
