/*
 * WebCalendar whose ID is pinned to TagID: the constructor writes base.ID, and the overridden
 * setter ignores any later assignment, including one from markup.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Web.Controls;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_AccountListTimeEnd : WebCalendar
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
