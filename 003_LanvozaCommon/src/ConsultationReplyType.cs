namespace Lanvoza.Common
{
    /// <summary>
    /// All is 0 and so the default; NoReply 1, Replyed 2.
    /// </summary>
    public enum ConsultationReplyType
    {
        All,
        NoReply,
        Replyed,
        /// <summary>
        /// 只显示未回复的（同 NoReply）
        /// </summary>
        OnlyShowNeedReply = NoReply,
        /// <summary>
        /// 只显示已回复的（同 Replyed）
        /// </summary>
        OnlyReplyed = Replyed
    }
}
