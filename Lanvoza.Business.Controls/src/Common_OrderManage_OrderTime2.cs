/*
 * A date picker whose ID is pinned to TagID.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// The full name picks the Calendar in Lanvoza.Web.Controls, because System.Web.UI.WebControls,
    /// which has its own Calendar, is imported too.
    /// </summary>
    public class Common_OrderManage_OrderTime2 : Lanvoza.Web.Controls.Calendar
    {
        public const string TagID = "calendar_Common_OrderManage_OrderTime2";
        public override string ID
        {
            get { return base.ID; }
            // Assignments are discarded, so the ID always stays TagID.
            set
            {
            }
        }

        public Common_OrderManage_OrderTime2()
        {
            base.ID = TagID;
        }
    }
}
