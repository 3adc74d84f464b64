/*
 * WebCalendar whose ID stays fixed to TagID: the constructor sets base.ID directly because the
 * overridden ID setter discards every value assigned later.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Web.Controls;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Advance_AccountListTimeStart : WebCalendar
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
