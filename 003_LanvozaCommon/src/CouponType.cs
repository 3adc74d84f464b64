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
        Overdue
    }
}
