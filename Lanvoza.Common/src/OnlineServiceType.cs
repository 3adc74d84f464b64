/*
 * Online service display modes: Float is 1, and Static follows as 2.
 */
namespace Lanvoza.Common
{
    public enum OnlineServiceType
    {
        Float = 1,
        Static
    }
}
