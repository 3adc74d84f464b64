using System;
namespace Lanvoza.Common
{
    /// <summary>
    /// 操作历史
    /// </summary>
    public class OrderActionHistoryInfo
    {
        /// <summary>
        /// A history entry has only getters, so its values are fixed once the constructor has run.
        /// </summary>
        private string orderId;
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderId
        {
            get { return orderId; }
        }

        private int userId;
        /// <summary>
        /// 操作者编号
        /// </summary>
        public int UserId
        {
            get { return userId; }
        }

        private string username;
        /// <summary>
        /// 操作者名称
        /// </summary>
        public string Username
        {
            get { return username; }
        }

        private string actionCode;
        /// <summary>
        /// 操作代码
        /// </summary>
        public string ActionCode
        {
            get { return actionCode; }
        }

        private DateTime actionDate;
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime ActionDate
        {
            get { return actionDate; }
        }

        /// <summary>
        /// 构建一个订单操作对象
        /// </summary>
        /// <param name="orderId">订单编号</param>
        /// <param name="userId">用户编号</param>
        /// <param name="username">用户名</param>
        /// <param name="actionCode">操作代码</param>
        /// <param name="actionDate">操作时间</param>
        public OrderActionHistoryInfo(string orderId,int userId,string username,string actionCode,DateTime actionDate)
        {
            // These are the only assignments; nothing can change an entry after it is built.
            this.orderId= orderId;
            this.userId = userId;
            this.username = username;
            this.actionCode = actionCode;
            this.actionDate = actionDate;
        }
    }
}
