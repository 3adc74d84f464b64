/*
 * Shipping region results: Success 0, DuplicateRegion 1, UnknowError 99.
 */
namespace Lanvoza.Common
{
    public enum ShippingModeRegionsActionStatus
    {
        Success = 0,
        DuplicateRegion = 1,
        UnknowError = 99
    }
}
