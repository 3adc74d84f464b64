namespace Lanvoza.Common
{
    /// <summary>
    /// All is 0 and so the default; the rest follow declaration order.
    /// </summary>
    public enum ReviewType
    {
        All,
        Appraise,
        Discuss,
        Recommend,
        Ask,
        /// <summary>
        /// 查询时只取 ReviewType=1 到 4 中的一种（同 Appraise、Discuss、Recommend、Ask）
        /// </summary>
        OnlyReviews = Appraise,
        OnlyReplys = Discuss,
        OnlyAuctionReviews = Recommend,
        OnlyAuctionReplys = Ask
    }
}
