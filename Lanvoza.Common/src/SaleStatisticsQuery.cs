/*
 * Carries the criteria for a sales statistics query: paging, a query key and an optional date
 * range. Each criterion starts as null except the page, which starts as a new Pagination.
 */
using System;
using Lanvoza.SystemServices;
namespace Lanvoza.Common
{
    /// <summary>
    /// 订单统计查询参数
    /// </summary>
    [Serializable]
    public class SaleStatisticsQuery
    {
        private Pagination page = new Pagination();
        /// <summary>
        /// Null means no key was given; the explicit null initializers match the defaults the
        /// language gives anyway.
        /// </summary>
        private string queryKey = null;
        /// <summary>
        /// Either end of the date range may stay null, leaving that side of the range unset.
        /// </summary>
        private DateTime? startDate = null;
        private DateTime? endDate = null;

        /// <summary>
        /// 表示统计记录的查询条件
        /// </summary>
        public Pagination Page
        {
            get { return this.page; }
            set { this.page = value; }
        }

        /// <summary>
        /// 表示统计记录的查询唯一标识
        /// </summary>
        public string QueryKey
        {
            get { return this.queryKey; }
            set { this.queryKey = value; }
        }

        /// <summary>
        /// 表示订单的起始时间
        /// </summary>
        public DateTime? StartDate
        {
            get { return this.startDate; }
            set { this.startDate = value; }
        }

        /// <summary>
        /// 表示订单结束时间
        /// </summary>
        public DateTime? EndDate
        {
            get { return this.endDate; }
            set { this.endDate = value; }
        }
    }
}
