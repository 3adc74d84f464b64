/*
 * Records one action taken on an order: which order, who acted, the action code and when.
 * AutoConfirmOrderJob looks up the entry for the seller-send-goods action and times
 * auto-confirmation from its ActionDate.
 */
using System;

namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 订单操作历史实体类
    /// </summary>
    public class OrderActionHistoryInfo
    {
        private string orderId;
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderId
        {
            get { return orderId; }
            set { orderId = value; }
        }
        private int userId;
        /// <summary>
        /// 操作用户ID
        /// </summary>
        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }
        private string username;
        /// <summary>
        /// 操作用户名称
        /// </summary>
        public string Username
        {
            get { return username; }
            set { username = value; }
        }
        /// <summary>
        /// Stored as text. The job looks entries up with OrderActions.SELLER_SEND_GOODS.ToString(),
        /// so stored codes must match that text exactly.
        /// </summary>
        private string actionCode;
        /// <summary>
        /// 操作CODE
        /// </summary>
        public string ActionCode
        {
            get { return actionCode; }
            set { actionCode = value; }
        }
        /// <summary>
        /// The job uses only the date part, so a shipment at 00:05 and one at 23:55 on the same day
        /// get the same deadline.
        /// </summary>
        private DateTime actionDate;
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime ActionDate
        {
            get { return actionDate; }
            set { actionDate = value; }
        }
    }
}
