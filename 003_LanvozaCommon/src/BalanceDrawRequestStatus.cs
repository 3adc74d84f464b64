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
        All = NoSet
    }
}
