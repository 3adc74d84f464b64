/*
 * A Calendar pinned to the ID TagID, so page code can find it by that constant whatever ID markup
 * tries to give it.
 */
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web;

namespace Lanvoza.Business.Controls
{
    public class Common_Advance_RequestMoneyTimeStart : Calendar
    {
        public const string TagID = "lit_Common_Advance_RequestMoneyTimeStart";

        public Common_Advance_RequestMoneyTimeStart()
        {
            base.ID = TagID;
        }

        public override string ID
        {
            get { return base.ID; }
            set { }
        }
    }
}
