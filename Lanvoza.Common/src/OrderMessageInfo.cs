/*
 * Plain record of one message attached to an order: order id, message id, title, content, time
 * added and user id. It does no validation or formatting. The parameterless constructor leaves
 * strings null, numbers zero and AddedDate at DateTime.MinValue.
 */
using System;

namespace Lanvoza.Common
{
    public class OrderMessageInfo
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

        private int messageId;
        /// <summary>
        /// 消息编号
        /// </summary>
        public int MessageId
        {
            get { return messageId; }
            set { messageId = value; }
        }

        private string title;
        /// <summary>
        /// 消息主题
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        private string content;
        /// <summary>
        /// 消息内容
        /// </summary>
        public string Content
        {
            get { return content; }
            set { content = value; }
        }

        /// <summary>
        /// Holds whatever time the caller passes in; it is not filled in automatically.
        /// </summary>
        private DateTime addedDate;
        /// <summary>
        /// 增加时间
        /// </summary>
        public DateTime AddedDate
        {
            get { return addedDate; }
            set { addedDate = value; }
        }

        private int userId;
        /// <summary>
        /// 用户编号
        /// </summary>
        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public OrderMessageInfo()
        {
        }
        /// <summary>
        /// Assigns the fields directly, with no checks on the values.
        /// </summary>
        public OrderMessageInfo(string orderId, int messageId, string title, string content, DateTime addedDate, int userId)
        {
            this.orderId = orderId;
            this.messageId = messageId;
            this.title = title;
            this.content = content;
            this.addedDate = addedDate;
            this.userId = userId;
        }
    }
}
