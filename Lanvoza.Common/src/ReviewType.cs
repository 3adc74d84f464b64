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
        OnlyAuctionReplys = Ask,
        /// <summary>
        /// 商品页的全部评论（同 All）
        /// </summary>
        PtReviews = All,
        PublicPraise = All,
        /// <summary>
        /// 评价、讨论、推荐（同 Appraise、Discuss、Recommend）
        /// </summary>
        EvaluationIndentReview = Appraise,
        Discern = Discuss,
        PtProductVouchReview = Recommend
    }
}
