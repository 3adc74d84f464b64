/*
 * Coupon action results numbered from zero, with UnknowError set to 99.
 */
namespace Lanvoza.Common
{
    public enum CouponActionStatus
    {
        Success,
        DuplicateName,
        InvalidClaimCode,
        Disabled,
        OutOfTimes,
        OutOfExpiryDate,
        UnknowError = 99
    }
}
