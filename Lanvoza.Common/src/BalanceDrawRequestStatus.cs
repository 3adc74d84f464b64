namespace Lanvoza.Common
{
    /// <summary>
    /// NoSet is 0, the default value of an unset field.
    /// </summary>
    public enum BalanceDrawRequestStatus
    {
        NoSet,
        Dealing,
        Success,
        Fail,
        /// <summary>
        /// 查询时不按此项筛选（同 NoSet）
        /// </summary>
        All = NoSet,
        /// <summary>
        /// 等待处理（同 Dealing）
        /// </summary>
        WaitAudit = Dealing,
        WaitReview = Dealing,
        /// <summary>
        /// 待处理（同 Dealing）
        /// </summary>
        WaitDealing = Dealing,
        /// <summary>
        /// 已同意（同 Success）
        /// </summary>
        Agree = Success,
        /// <summary>
        /// 已拒绝（同 Fail）
        /// </summary>
        Refused = Fail
    }
}
