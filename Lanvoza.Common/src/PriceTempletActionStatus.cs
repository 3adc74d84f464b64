/*
 * Price template results: Success 0, OutofNumber 1, UnknowError 0x63 (99).
 */
namespace Lanvoza.Common
{
    public enum PriceTempletActionStatus
    {
        Success = 0x0,
        OutofNumber = 0x1,
        UnknowError = 0x63
    }
}
