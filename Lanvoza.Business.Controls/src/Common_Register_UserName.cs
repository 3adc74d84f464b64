/*
 * Account-name text box for personal registration; the constructor gives it TagID and the
 * overridden ID setter ignores assigned values, so that ID never changes.
 */
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商店个人账户注册账户名
    /// </summary>
    public class Common_Register_UserName : System.Web.UI.WebControls.TextBox
    {
        public new const string TagID = "txt_Common_Register_UserName";

        public Common_Register_UserName()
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
