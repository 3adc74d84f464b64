/*
 * Article operation results; CategoryEmpty equals UpdateError, and UnknownError equals
 * UnknowError.
 */
namespace Lanvoza.Common
{
    public enum ArticleActionStatus
    {
        Success = 0,
        UpdateError = 1,

        UnknowError = 99,
        CategoryEmpty = UpdateError,
        UnknownError = UnknowError
    }
}
