/*
 * Balance draw request results: Success is 0 and UnknowError is 0x63 (99).
 */
namespace Lanvoza.Common
{
    public enum BalanceDrawRequestActionStatus
    {
        Success = 0x0,
        UnknowError = 0x63
    }
}
