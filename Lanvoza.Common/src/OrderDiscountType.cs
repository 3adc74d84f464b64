/*
 * Order discount sources: Coupon is 1 and Promote is 2.
 */
namespace Lanvoza.Common
{
    public enum OrderDiscountType
    {
        Coupon = 1,
        Promote = 2
    }
}
