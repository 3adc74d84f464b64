/*
 * Fixedrate is 1, so Percentage follows as 2; no member is zero.
 */
namespace Lanvoza.Common
{
    public enum CalculateModeTypes
    {
        Fixedrate = 1,
        Percentage
    }
}
