/*
 * Input box for the verification code on member registration, identified by the constant TagID,
 * which the no-op ID setter keeps from being overwritten.
 */
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商店会员注册中验证码输入框
    /// </summary>
    public class Common_Register_Validate : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_Register_Validate";

        public Common_Register_Validate()
        {
            base.ID = TagID;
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
