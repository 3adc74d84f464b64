namespace Lanvoza.Common
{
    /// <summary>
    /// NotSet is 0, the default for an unset coupon type.
    /// </summary>
    public enum CouponType
    {
        NotSet,
        New,
        Engaged,
        Overdue,
        /// <summary>
        /// 进行中（同 Engaged）、已过期（同 Overdue）
        /// </summary>
        Engated = Engaged,
        OverDue = Overdue,
        /// <summary>
        /// 即将发放（同 New）、正在发放（同 Engaged）、已过期（同 Overdue）
        /// </summary>
        Perceived = New,
        InProgress = Engaged,
        Over = Overdue
    }
}
