/*
 * Serializable pair of a coupon claim code and the nullable id of the user applying it, with no
 * logic of its own.
 */
using System;

namespace Lanvoza.Common
{
    /// <summary>
    /// 使用优惠券保存至Session的Info
    /// </summary>
    [Serializable]
    public class OrderCouponInfo
    {
        private int? userId;
        /// <summary>
        /// 利用优惠券的userid
        /// </summary>
        public int? UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        private string claimCode;
        /// <summary>
        /// 优惠券码
        /// </summary>
        public string ClaimCode
        {
            get { return claimCode; }
            set { claimCode = value; }
        }
    }
}
