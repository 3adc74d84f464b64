/*
 * Balance freeze detail results: Success is 0 and UnknowError is 0x63 (99).
 */
namespace Lanvoza.Common
{
    public enum BalanceFreezeDetailsActionStatus
    {
        Success = 0x0,
        UnknowError = 0x63
    }
}
