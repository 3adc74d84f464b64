namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 资金交易类型；All 与 None 同为 0，表示不限类型。Deduct 与 AgentCommissions 同为提成。
    /// </summary>
    public enum TradeTypes
    {
        None = 0,
        All = 0,
        SelfhelpInpour = 1,
        AdminReCharge = 2,
        SaveAccount = 3,
        DrawAccount = 4,
        AgentCommissions = 5,
        Deduct = 5,
        Consume = 6,
        DrawRequest = 7,
        RefundPurchase = 8
    }
}
