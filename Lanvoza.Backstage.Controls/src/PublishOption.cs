/*
 * Two publish choices numbered 1 and 2; the default value 0 names neither of them.
 */
namespace Lanvoza.Backstage.Controls
{
    public enum PublishOption
    {
        Upselling = 1,
        PutInStorage = 2
    }
}
