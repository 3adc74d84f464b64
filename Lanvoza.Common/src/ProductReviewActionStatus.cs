/*
 * Product review results: Success 0, UserDenied 1, DuplicatePublish 2, UnknowError 99.
 */
namespace Lanvoza.Common
{
    public enum ProductReviewActionStatus
    {
        Success = 0,
        UserDenied,
        DuplicatePublish,
        UnknowError = 99

    }
}
