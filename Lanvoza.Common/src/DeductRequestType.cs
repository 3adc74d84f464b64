namespace Lanvoza.Common
{
    /// <summary>
    /// NotSet is 0, the default when no deduction type is chosen.
    /// </summary>
    public enum DeductRequestType
    {
        NotSet,
        AgentDeduct,
        ReferralDeduct,
        /// <summary>
        /// 代理商从下级会员订单得到的提成（同 AgentDeduct）
        /// </summary>
        Common = AgentDeduct,
        /// <summary>
        /// 查询时不按此项筛选（同 NotSet）
        /// </summary>
        All = NotSet,
        /// <summary>
        /// 推荐会员的提成（同 ReferralDeduct）；分销商的提成（同 AgentDeduct）
        /// </summary>
        Deducted = ReferralDeduct,
        User = AgentDeduct,
        /// <summary>
        /// 代理商提成（同 AgentDeduct）
        /// </summary>
        Dividend = AgentDeduct
    }
}
