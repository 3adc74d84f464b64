/*
 * An OrderStatusDropDownList whose ID is pinned to TagID; everything else is inherited unchanged.
 */
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
namespace Lanvoza.Business.Controls
{
    public class Common_OrderManage_OrderState : OrderStatusDropDownList
    {
        public const string TagID = "drop_Common_OrderManage_OrderState";

        public override string ID
        {
            get { return base.ID; }
            // Assignments are discarded, so the ID always stays TagID.
            set
            {
            }
        }

        public Common_OrderManage_OrderState()
        {
            base.ID = TagID;
        }
    }
}
