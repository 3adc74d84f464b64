/*
 * A Calendar whose ID is fixed to its TagID. Its ID setter is empty, so any ID assigned in markup
 * or code is dropped.
 */
namespace Lanvoza.Business.Controls
{
    using System.Web.UI.WebControls;

    public class Common_Advance_AccountListTimeStart : Calendar
    {
        public const string TagID = "lit_Common_Advance_AccountListTimeStart";

        public Common_Advance_AccountListTimeStart()
        {
            base.ID = "lit_Common_Advance_AccountListTimeStart";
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
