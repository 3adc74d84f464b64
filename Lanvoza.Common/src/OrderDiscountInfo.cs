/*
 * Serializable holder for one discount recorded against an order: its id, name, amount, value and
 * type. It computes nothing. The constructor assigns through the public setters, which store
 * values unchanged, and the parameterless constructor leaves strings null, numbers zero and the
 * type at its default enum value.
 */
using System;

namespace Lanvoza.Common
{
    /// <summary>
    /// 获赠优惠
    /// </summary>
    [Serializable]
    public class OrderDiscountInfo
    {
        #region 定义成员

        /// <summary>
        /// The fields are plain storage and have no relation enforced between them; for example,
        /// Amount and DiscountValue are never checked against each other.
        /// </summary>
        private string orderId;
        private int discountId;
        private string discountName;
        private decimal amount;
        /// <summary>
        /// Kept separately from Amount; this class does not say how the two combine, and any
        /// interpretation belongs to the code that reads them.
        /// </summary>
        private decimal discountValue;
        /// <summary>
        /// Uses the OrderDiscountType enum, which differs from the DiscountValueType that
        /// OrderInfo.GetTotal checks.
        /// </summary>
        private OrderDiscountType discountType;
        #endregion

        #region 属性获取设置
        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderId
        {
            get { return orderId; }
            set { orderId = value; }
        }

        /// <summary>
        /// 优惠券编号
        /// </summary>
        public int DiscountId
        {
            get { return discountId; }
            set { discountId = value; }
        }

        /// <summary>
        /// 优惠券名称
        /// </summary>
        public string DiscountName
        {
            get { return discountName; }
            set { discountName = value; }
        }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        /// <summary>
        /// 优惠值
        /// </summary>
        public decimal DiscountValue
        {
            get { return discountValue; }
            set { discountValue = value; }
        }

        /// <summary>
        /// 优惠类型
        /// </summary>
        public OrderDiscountType DiscountType
        {
            get { return discountType; }
            set { discountType = value; }
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="orderId">订单编号</param>
        /// <param name="discountId">优惠编号</param>
        /// <param name="discountName">优惠名称</param>
        /// <param name="amount">优惠金额</param>
        /// <param name="discountValue">优惠值</param>
        /// <param name="discountType">优惠类型</param>
        public OrderDiscountInfo(string orderId, int discountId, string discountName, decimal amount, decimal discountValue, OrderDiscountType discountType)
        {
            // Each setter just stores its value, so calling through the properties has the same
            // effect as assigning the fields.
            this.OrderId = orderId;
            this.DiscountId = discountId;
            this.DiscountName = discountName;
            this.Amount = amount;
            this.DiscountValue = discountValue;
            this.DiscountType = discountType;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public OrderDiscountInfo()
        { }
        #endregion
    }
}
