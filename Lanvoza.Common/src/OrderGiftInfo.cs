/*
 * Serializable record of one gift attached to an order, holding its id, name, cost, adjusted price
 * and weight. OrderInfo adds each gift's AdjustedPrice into GetAmount, its CostPrice into
 * CostPrice and its Weight into Weight. Every one of these is added once per gift and is not
 * multiplied by any quantity.
 */
using System;

namespace Lanvoza.Common
{
    /// <summary>
    /// 获赠优惠
    /// </summary>
    [Serializable]
    public class OrderGiftInfo
    {
        #region 定义成员

        private string orderId;
        private int giftId;
        private string giftName;
        /// <summary>
        /// Added once to OrderInfo.CostPrice, unlike line items, whose cost is multiplied by
        /// ShipmentQuantity.
        /// </summary>
        private decimal costPrice;
        /// <summary>
        /// Summed straight into OrderInfo.GetAmount, so a non-zero value raises the goods amount
        /// that discounts and GetTotal start from.
        /// </summary>
        private decimal adjustedPrice;
        /// <summary>
        /// Added once to OrderInfo.Weight unless the order is a Card order.
        /// </summary>
        private int weight;
        #endregion

        #region 属性获取设置
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderId
        {
            get { return this.orderId; }
            set { this.orderId = value; }
        }

        /// <summary>
        /// 赠品编号
        /// </summary>
        public int GiftId
        {
            get { return this.giftId; }
            set { this.giftId = value; }
        }

        /// <summary>
        /// 赠品名称
        /// </summary>
        public string GiftName
        {
            get { return this.giftName; }
            set { this.giftName = value; }
        }

        /// <summary>
        /// 赠品成本价
        /// </summary>
        public decimal CostPrice
        {
            get { return this.costPrice; }
            set { this.costPrice = value; }
        }

        /// <summary>
        /// 调整价格
        /// </summary>
        public decimal AdjustedPrice
        {
            get { return this.adjustedPrice; }
            set { adjustedPrice = value; }
        }

        /// <summary>
        /// 重量
        /// </summary>
        public int Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="orderId">订单编号</param>
        /// <param name="giftId">赠品编号</param>
        /// <param name="giftName">赠品名称</param>
        /// <param name="costPrice">成本价</param>
        /// <param name="adjustedPrice">调整价格</param>
        public OrderGiftInfo(string orderId, int giftId, string giftName, decimal costPrice, decimal adjustedPrice)
        {
            // Weight is not a constructor parameter and stays 0 until set, so such a gift adds
            // nothing to the order weight.
            this.OrderId = orderId;
            this.GiftId = giftId;
            this.GiftName = giftName;
            this.CostPrice = costPrice;
            this.AdjustedPrice = adjustedPrice;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public OrderGiftInfo()
        { }
        #endregion
    }
}
