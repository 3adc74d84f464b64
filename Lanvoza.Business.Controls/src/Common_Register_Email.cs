/*
 * E-mail input for member registration. The constructor fixes the ID to TagID and the empty ID
 * setter keeps markup or code from changing it.
 */
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商店会员注册中会员电子邮箱
    /// </summary>
    public class Common_Register_Email : System.Web.UI.WebControls.TextBox
    {
        public new const string TagID = "txt_Common_Register_Email";

        public Common_Register_Email()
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
