namespace Lanvoza.Customers.Components
{
    using System;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 提现记录查询条件
    /// </summary>
    public class BalanceDrawRequestQuery
    {
        public BalanceDrawRequestQuery()
        {
            this.Page = new Pagination();
        }

        public Pagination Page { get; set; }

        public string UserName { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public BalanceDrawRequestStatus DealResult { get; set; }
    }
}
