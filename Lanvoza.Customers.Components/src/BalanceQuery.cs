/*
 * Base for the balance query types: the constructor gives every query its own Pagination, and the
 * ToDate setter widens a date to the end of that day.
 */
namespace Lanvoza.Customers.Components
{
    using System;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 资金、冻结与提现明细共同的查询条件：用户名与日期区间
    /// </summary>
    public abstract class BalanceQuery
    {
        private DateTime? toDate;

        protected BalanceQuery()
        {
            this.Page = new Pagination();
        }

        public Pagination Page { get; set; }

        public string UserName { get; set; }

        public DateTime? FromDate { get; set; }

        /// <summary>
        /// 截止日期，当天整天在内（日历回传的只是日期，即当天零点）
        /// </summary>
        public DateTime? ToDate
        {
            get { return this.toDate; }
            // The time of day is dropped, one day is added and one second is taken off, so 14:30
            // on a day is stored as 23:59:59 on that same day. Null is stored as null.
            set { this.toDate = value.HasValue ? value.Value.Date.AddDays(1).AddSeconds(-1) : value; }
        }
    }
}
