namespace Lanvoza.Customers.Components
{
    using System;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 冻结明细查询条件
    /// </summary>
    public class BalanceFreezeDetailQuery
    {
        public BalanceFreezeDetailQuery()
        {
            this.Page = new Pagination();
        }

        public Pagination Page { get; set; }

        public string UserName { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }
    }
}
