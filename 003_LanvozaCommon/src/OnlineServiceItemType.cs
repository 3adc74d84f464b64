namespace Lanvoza.Common
{
    /// <summary>
    /// Values start at 1, so MSN is 2 and WangWang 3.
    /// </summary>
    public enum OnlineServiceItemType
    {
        QQ = 1,
        MSN,
        WangWang
    }
}
