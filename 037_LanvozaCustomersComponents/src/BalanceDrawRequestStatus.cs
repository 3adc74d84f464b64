namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 提现申请状态；All 与 None 同为 0，表示不限状态。新申请即处理中（New = Dealing），
    /// 完成的申请即已付款（DrawFinished = Paid）。
    /// </summary>
    public enum BalanceDrawRequestStatus
    {
        None = 0,
        All = 0,
        New = 1,
        Dealing = 1,
        Delayed = 2,
        Paid = 3,
        DrawFinished = 3,
        AuditDecline = 4
    }
}
