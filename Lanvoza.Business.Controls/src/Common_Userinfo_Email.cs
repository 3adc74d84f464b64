/*
 * Text box for a member's e-mail whose ID setter discards values, so the control always keeps
 * TagID and lookups by that name succeed.
 */
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 会员资料中的电子邮箱
    /// </summary>
    public class Common_Userinfo_Email : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_Userinfo_Email";

        public Common_Userinfo_Email()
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
