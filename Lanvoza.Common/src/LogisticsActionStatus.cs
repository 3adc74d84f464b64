/*
 * Logistics results: Success 0, DuplicateName 1, UnknowError 99.
 */
namespace Lanvoza.Common
{
    public enum LogisticsActionStatus
    {
        Success = 0,
        DuplicateName = 1,
        UnknowError = 99,
        

    }
}
