/*
 * Adds a request-status filter to the shared user-name, date-range and paging criteria.
 */
namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 提现记录查询条件
    /// </summary>
    public class BalanceDrawRequestQuery : BalanceQuery
    {
        public BalanceDrawRequestStatus DealResult { get; set; }
    }
}
