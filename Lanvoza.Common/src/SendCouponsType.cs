/*
 * Coupon sending targets: Email is 1 and UserId is 2.
 */
namespace Lanvoza.Common
{
    public enum SendCouponsType
    {
        Email = 1,
        UserId = 2
    }
}
