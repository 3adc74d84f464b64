namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 提现申请状态，取值同 Lanvoza.Common.BalanceDrawRequestStatus 和状态列表：1 处理中，2 提现成功，3 提现失败；
    /// All 与 None 同为 0，表示不限状态。新申请即处理中（New = Dealing），付款完成即提现成功（DrawFinished = Delayed），
    /// 审核不通过即提现失败（AuditDecline = Paid）。
    /// </summary>
    public enum BalanceDrawRequestStatus
    {
        None = 0,
        All = 0,
        New = 1,
        Dealing = 1,
        Delayed = 2,
        DrawFinished = 2,
        Paid = 3,
        AuditDecline = 3
    }
}
