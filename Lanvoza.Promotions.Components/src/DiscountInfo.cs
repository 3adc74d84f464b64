/*
 * Discount promotion that extends PromoteSalesInfo with an amount, a discount value and a
 * DiscountValueType that tells how the value is read. The short constructor sets only these three
 * fields. The long one first fills the inherited activity properties through their public setters
 * and then sets its own fields.
 */
using System;

namespace Lanvoza.Promotions.Components
{
    public class DiscountInfo : PromoteSalesInfo
    {
        private decimal amount;
        private decimal discountValue;
        /// <summary>
        /// Holds the enum's zero value until set, including after the empty constructor.
        /// </summary>
        private DiscountValueType valueType;

        public DiscountInfo()
        {
            
        }

        /// <summary>
        /// Inherited fields stay at their defaults: ActivityId 0, Name and Description null, and
        /// both times DateTime.MinValue.
        /// </summary>
        public DiscountInfo(decimal amount, decimal discountValue, DiscountValueType valueType)
        {
            this.amount = amount;
            this.discountValue = discountValue;
            this.valueType = valueType;
        }


        public DiscountInfo(int activityId, string name, PromoteType promoteType, string description, DateTime startTime, DateTime closingTime, decimal amount, decimal discountValue, DiscountValueType valueType)
        {
            this.ActivityId = activityId;
            this.Name = name;
            this.PromoteType = promoteType;
            this.Description = description;
            this.StartTime = startTime;
            this.ClosingTime = closingTime;
            this.amount = amount; 
            this.discountValue = discountValue; 
            this.valueType = valueType;
        }

        /// <summary>
        /// 购买金额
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
        public DiscountValueType ValueType
        {
            get { return valueType; }
            set { valueType = value; }
        }
    }
}
