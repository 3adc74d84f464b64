namespace Lanvoza.Customers.Components
{
    using System;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 资金明细查询条件
    /// </summary>
    public class BalanceDetailQuery
    {
        public BalanceDetailQuery()
        {
            this.Page = new Pagination();
        }

        public Pagination Page { get; set; }

        public string UserName { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public TradeTypes TradeType { get; set; }
    }
}
