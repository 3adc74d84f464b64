namespace Lanvoza.Common
{
    /// <summary>
    /// Start is 1, so Success is 2 and Failure 3.
    /// </summary>
    public enum GroupPurchaseStatus
    {
        Start = 1,
        Success,
        Failure,
        /// <summary>
        /// 团购失败（同 Failure）
        /// </summary>
        Fail = Failure,
        Failed = Failure,
        /// <summary>
        /// 团购进行中（同 Start）；团购成功（同 Success）
        /// </summary>
        UnderWay = Start,
        OK = Success
    }
}
