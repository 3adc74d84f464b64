/*
 * Friendly link results; OtherError has the same value as UnknowError, 99.
 */
namespace Lanvoza.Common
{
    public enum FriendlyLinksActionStatus
    {
        Success = 0,

        UnknowError = 99,
        OtherError = UnknowError
    }
}
