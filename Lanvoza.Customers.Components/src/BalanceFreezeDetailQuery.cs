namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 冻结明细查询条件
    /// </summary>
    public class BalanceFreezeDetailQuery : BalanceQuery
    {
    }
}
