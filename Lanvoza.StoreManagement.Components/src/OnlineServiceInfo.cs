/*
 * Describes online customer-service accounts: the account-type enum and the row class that
 * PopulateOnlineService fills. Each upper-case enum name is an alias of the matching mixed-case
 * member, so QQ == Qq, and a stored 1 converts to that single value under either name.
 */
namespace Lanvoza.StoreManagement.Components
{
    /// <summary>
    /// 在线客服的账号类型；QQ/MSN/WW 与 Qq/Msn/Ww 同值
    /// </summary>
    public enum OnlineServiceItemType
    {
        /// <summary>
        /// Values start at 1, so a new OnlineServiceInfo, whose ServiceType defaults to 0, matches
        /// no named member until a type is assigned.
        /// </summary>
        Qq = 1,
        Msn = 2,
        Ww = 3,
        QQ = Qq,
        MSN = Msn,
        WW = Ww
    }

    /// <summary>
    /// 一个在线客服账号（Lanvoza_OnlineServiceItem）；UserId 为 0 是网店的，否则是该代理商站点的
    /// </summary>
    public class OnlineServiceInfo
    {
        public long ServiceId { get; set; }

        public string ServiceName { get; set; }

        public string ServiceAccount { get; set; }

        public OnlineServiceItemType ServiceType { get; set; }

        public int DisplaySequence { get; set; }

        public bool IsShowItem { get; set; }

        public int UserId { get; set; }
    }
}
