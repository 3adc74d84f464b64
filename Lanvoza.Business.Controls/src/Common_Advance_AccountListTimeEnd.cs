/*
 * A Calendar whose ID is fixed to its TagID. The empty ID setter drops any other ID given in
 * markup or code.
 */
namespace Lanvoza.Business.Controls
{
    using System.Web.UI.WebControls;

    public class Common_Advance_AccountListTimeEnd : Calendar
    {
        public const string TagID = "lit_Common_Advance_AccountListTimeEnd";

        public Common_Advance_AccountListTimeEnd()
        {
            base.ID = "lit_Common_Advance_AccountListTimeEnd";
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
