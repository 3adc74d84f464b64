/*
 * Describes one gift attached to an order: order and gift ids, name, cost and adjusted price,
 * weight and thumbnail. The Serializable attribute lets .NET runtime serialization handle
 * instances. All fields are strings and value types, so they serialize without extra setup.
 */
namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// 订单礼品信息
    /// </summary>
    [System.Serializable]
    public class OrderGiftInfo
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
        private int giftId;
        /// <summary>
        /// 礼品ID
        /// </summary>
        public int GiftId
        {
            get { return giftId; }
            set { giftId = value; }
        }
        private string giftName;
        /// <summary>
        /// 礼品名称
        /// </summary>
        public string GiftName
        {
            get { return giftName; }
            set { giftName = value; }
        }
        /// <summary>
        /// Cost and adjusted price are held separately, so the gift's cost can still be tracked
        /// when its adjusted price is 0.
        /// </summary>
        private decimal costPrice;
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal CostPrice
        {
            get { return costPrice; }
            set { costPrice = value; }
        }
        private decimal adjustedPrice;
        /// <summary>
        /// 调价
        /// </summary>
        public decimal AdjustedPrice
        {
            get { return adjustedPrice; }
            set { adjustedPrice = value; }
        }
        /// <summary>
        /// Weight is an int, like LineItemInfo.ItemWeight, so gift and line weights can be added
        /// together without conversion.
        /// </summary>
        private int weight;
        /// <summary>
        /// 重量
        /// </summary>
        public int Weight
        {
            get { return weight; }
            set { weight = value; }
        }
        private string thumbnailsUrl;
        /// <summary>
        /// 缩略图地址
        /// </summary>
        public string ThumbnailsUrl
        {
            get { return thumbnailsUrl; }
            set { thumbnailsUrl = value; }
        }

    }
}
