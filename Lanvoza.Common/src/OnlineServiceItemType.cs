namespace Lanvoza.Common
{
    /// <summary>
    /// Values start at 1, so MSN is 2 and WangWang 3.
    /// </summary>
    public enum OnlineServiceItemType
    {
        QQ = 1,
        MSN,
        WangWang,
        /// <summary>
        /// 阿里旺旺（同 WangWang）；MSN（同 MSN）
        /// </summary>
        Taobao = WangWang,
        Msn = MSN
    }
}
