namespace Lanvoza.Common
{
    /// <summary>
    /// Reply is 1 and Complain 2; 0 is undefined.
    /// </summary>
    public enum ReplyType
    {
        Reply = 1,
        Complain,
        /// <summary>
        /// 会员回复（同 Reply）；举报评论（同 Complain）
        /// </summary>
        Member = Reply,
        Marchant = Complain,
        /// <summary>
        /// 商家回复（同 Reply）
        /// </summary>
        StoreReply = Reply
    }
}
