/*
 * Data holder for a coupon definition: name, a times value, closing time, description, an optional
 * amount, a discount value and a point cost. The two full constructors fill the same fields and
 * differ only in whether couponId is supplied. Properties read and write the backing fields
 * directly with no checks.
 */
using System;

namespace Lanvoza.Promotions.Components
{
    /// <summary>
    /// 优惠券信息
    /// </summary>
    public class CouponInfo
    {
        private int couponId;

        private string name;

        private int enabledTimes;
        private DateTime closingTime;

        private string description;
        private decimal discountValue;
        /// <summary>
        /// Nullable, so a coupon can carry no amount at all, while DiscountValue is never null and
        /// defaults to 0.
        /// </summary>
        private decimal? amount;
        private int needPoint;

        /// <summary>
        /// Leaves every field at its default: couponId 0, strings null, closingTime
        /// DateTime.MinValue and amount null.
        /// </summary>
        public CouponInfo()
        {
        }

        /// <summary>
        /// Leaves couponId at its default of 0, so CouponId must be set separately when an id is
        /// needed.
        /// </summary>
        public CouponInfo(string name, int enabledTimes, DateTime closingTime, string description, decimal? amount, decimal discountValue, int needPoint)
        {
            this.name = name;
            this.enabledTimes = enabledTimes;
            this.closingTime = closingTime;
            this.description = description;
            this.amount = amount;
            this.discountValue = discountValue;
            this.needPoint = needPoint;
        }

        /// <summary>
        /// Same as the constructor above plus couponId. Amount comes before discountValue in the
        /// argument list, and with plain decimal arguments swapping them still compiles, so check
        /// the order at call sites.
        /// </summary>
        public CouponInfo(int couponId, string name, int enabledTimes, DateTime closingTime, string description, decimal? amount, decimal discountValue, int needPoint)
        {
            this.couponId = couponId;
            this.name = name;
            this.enabledTimes = enabledTimes;
            this.closingTime = closingTime;
            this.description = description;
            this.amount = amount;
            this.discountValue = discountValue;
            this.needPoint = needPoint;
        }

        public int CouponId
        {
            get { return couponId; }
            set { couponId = value; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int EnabledTimes
        {
            get { return enabledTimes; }
            set { enabledTimes = value; }
        }

        public DateTime ClosingTime
        {
            get { return closingTime; }
            set { closingTime = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public decimal? Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        public decimal DiscountValue
        {
            get { return discountValue; }
            set { discountValue = value; }
        }

        public int NeedPoint
        {
            get { return needPoint; }
            set { needPoint = value; }
        }
    }
}
