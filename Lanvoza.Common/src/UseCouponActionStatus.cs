/*
 * Coupon use results; OutOfTimes is set to 4, so OutOfExpiryDate becomes 5 and no member is 3.
 */
namespace Lanvoza.Common
{
    public enum UseCouponActionStatus
    {
        Success,
        DuplicateName,
        InvalidClaimCode,
        OutOfTimes=4,
        OutOfExpiryDate,
        UnknowError = 99
    }
}
