/*
 * A TextBox whose ID is pinned to TagID.
 */
using System.Web.UI.WebControls;
namespace Lanvoza.Business.Controls
{
    public class Common_OrderManage_OrderNumber : TextBox
    {
        public const string TagID = "txt_Common_OrderManage_OrderNumber";

        public override string ID
        {
            get { return base.ID; }
            // Assignments are discarded, so the ID cannot be changed.
            set
            {
            }
        }

        public Common_OrderManage_OrderNumber()
        {
            base.ID = TagID;
        }
    }
}
