/*
 * Text box for a member's real name whose ID setter ignores assignments, so the control always
 * keeps TagID and lookups succeed.
 */
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 会员资料中的真实姓名
    /// </summary>
    public class Common_Userinfo_Name : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_Userinfo_Name";

        public Common_Userinfo_Name()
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
