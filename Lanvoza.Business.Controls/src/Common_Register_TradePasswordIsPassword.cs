/*
 * Registration checkbox with the fixed ID TagID; it starts unchecked, and AutoPostBack makes each
 * toggle post the page back at once so the server can react.
 */
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商店个人账户是否支持网站支付
    /// </summary>
    public class Common_Register_TradePasswordIsPassword : System.Web.UI.WebControls.CheckBox
    {
        public new const string TagID = "chk_Common_Register_TradePasswordIsPassword";

        public Common_Register_TradePasswordIsPassword()
        {
            base.ID = TagID;
            base.Checked = false;
            base.AutoPostBack = true;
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
