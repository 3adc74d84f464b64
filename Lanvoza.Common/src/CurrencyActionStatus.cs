/*
 * Currency operation results: Success 0, DuplicateName 1, UnknowError 99.
 */
namespace Lanvoza.Common
{
    public enum CurrencyActionStatus
    {
        Success,
        DuplicateName,
        UnknowError = 99
    }
}
