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

        private DateTime? toDate;

        /// <summary>
        /// 截止日期，当天整天在内（日历回传的只是日期，即当天零点）
        /// </summary>
        public DateTime? ToDate
        {
            get { return this.toDate; }
            set { this.toDate = value.HasValue ? value.Value.Date.AddDays(1).AddSeconds(-1) : value; }
        }
    }
}
