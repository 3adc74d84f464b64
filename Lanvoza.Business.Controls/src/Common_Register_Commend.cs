/*
 * Text box for the referrer number on personal account registration; its ID is always TagID
 * because the overridden setter discards whatever is assigned.
 */
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商店个人注册账户推荐人编号
    /// </summary>
    public class Common_Register_Commend : System.Web.UI.WebControls.TextBox
    {
        public const string TagID = "txt_Common_Register_Commend";

        public Common_Register_Commend()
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
