/*
 * Adds a trade-type filter to the shared user-name, date-range and paging criteria.
 */
namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 资金明细查询条件
    /// </summary>
    public class BalanceDetailQuery : BalanceQuery
    {
        public TradeTypes TradeType { get; set; }
    }
}
