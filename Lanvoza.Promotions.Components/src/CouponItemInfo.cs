/*
 * Data holder for one issued coupon code: the coupon it belongs to, its claim code, an optional
 * user, an email address and the time it was generated. The full constructor sets all five fields.
 * The empty one leaves CouponId 0, the strings null, UserId null and GenerateTime at
 * DateTime.MinValue.
 */
using System;


namespace Lanvoza.Promotions.Components
{
    /// <summary>
    /// 优惠券领取卷信息
    /// </summary>
    public class CouponItemInfo
    {
        private int couponId;
        private string claimCode;
        /// <summary>
        /// Nullable so a code can exist with no user linked; callers must check HasValue before
        /// reading the id.
        /// </summary>
        private int? userId;
        private string emailAddress;
        private DateTime generateTime;

        public CouponItemInfo()
        {
        }
        public CouponItemInfo(int couponId, string claimCode, int? userId, string emailAddress, DateTime generateTime)
        {
            this.couponId = couponId;
            this.claimCode = claimCode;
            this.userId = userId;
            this.emailAddress = emailAddress;
            this.generateTime = generateTime;
        }
        /// <summary>
        /// 优惠券编号
        /// </summary>
        public int CouponId
        {
            get { return couponId; }
            set { couponId = value; }
        }

        /// <summary>
        /// 领取卷编号
        /// </summary>
        public string ClaimCode
        {
            get { return claimCode; }
            set { claimCode = value; }
        }

        /// <summary>
        /// 领取卷对应用户
        /// </summary>
        public int? UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        /// <summary>
        /// 领取卷使用者的email
        /// </summary>
        public string EmailAddress
        {
            get { return emailAddress; }
            set { emailAddress = value; }
        }

        /// <summary>
        /// 领取卷产生时间
        /// </summary>
        public DateTime GenerateTime
        {
            get { return generateTime; }
            set { generateTime = value; }
        }
    }
}
