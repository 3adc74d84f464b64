/*
 * Order-status label for the user-centre single-order query. The constructor sets the ID to TagID
 * and the overridden setter drops later assignments, so page code can locate it by that constant.
 */
namespace Lanvoza.Business.Controls
{
    /// <summary>
    ///用户中心单笔订单查询-订单状态
    /// </summary>
    public class Common_QueryOrder_OrderStatus : Lanvoza.Web.Controls.OrderStatusLabel
    {
        public const string TagID = "txt_Common_QueryOrder_OrderStatus";

        public Common_QueryOrder_OrderStatus()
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
