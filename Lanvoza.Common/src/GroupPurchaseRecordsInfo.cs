/*
 * Describes one group-purchase transaction for display: buyer name and id, product details, price,
 * quantity, status, trade time and closing time. It has no validation, and every property is
 * settable.
 */
using System;

namespace Lanvoza.Common
{
    public class GroupPurchaseRecordsInfo
    {
        private string userName;
        private DateTime tradeTime;
        private int userId;
        private int productId;
        private string productName;
        private string thumbnailsUrl;
        private decimal price;
        private int quantity;
        private GroupPurchaseStatus status;
        /// <summary>
        /// Stored independently of tradeTime; nothing here relates the two dates to each other.
        /// </summary>
        private DateTime closingTime;

        #region 构造函数
        public GroupPurchaseRecordsInfo()
        { }
        /// <summary>
        /// Sets only the buyer name, trade time and quantity. UserId and ProductId stay 0, Price
        /// stays 0, strings stay null, Status stays at the enum's zero value and ClosingTime stays
        /// at DateTime.MinValue, so callers that need those values must assign them.
        /// </summary>
        public GroupPurchaseRecordsInfo(string userName, DateTime tradeTime, int quantity)
        {
            this.userName = userName;
            this.tradeTime = tradeTime;
            this.quantity = quantity;
        }
        #endregion
        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public int ProductId
        {
            get { return productId; }
            set { productId = value; }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }

        public string ThumbnailsUrl
        {
            get { return thumbnailsUrl; }
            set { thumbnailsUrl = value; }
        }

        /// <summary>
        /// 价格
        /// </summary>
        public decimal Price
        {
            get { return price; }
            set { price = value; }
        }
        /// <summary>
        /// 交易时间
        /// </summary> 
        public DateTime TradeTime
        {
            get { return tradeTime; }
            set { tradeTime = value; }
        }

        /// <summary>
        /// Uses the same GroupPurchaseStatus enum as GroupPurchaseDestinedInfo.
        /// </summary>
        public GroupPurchaseStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// 结团时间
        /// </summary>
        public DateTime ClosingTime
        {
            get { return closingTime; }
            set { closingTime = value; }
        }
    }
}
