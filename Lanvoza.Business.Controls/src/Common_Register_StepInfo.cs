/*
 * Literal showing the registration step hint; it renders only the Text it is given and keeps the
 * constant TagID as its ID whatever is assigned.
 */
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商店个人账户注册步骤提示
    /// </summary>
    public class Common_Register_StepInfo : System.Web.UI.WebControls.Literal
    {
        public const string TagID = "lit_Common_Register_StepInfo";

        public Common_Register_StepInfo()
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
