/*
 * Filters for listing price change records, passed to PriceManager.PriceChangeLogsGetByQuery.
 */
using System;
using Lanvoza.SystemServices;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 价格调整记录查询
    /// </summary>
    public class PriceChangeLogQuery
    {
        /// <summary>
        /// Created with the query, so Page is non-null unless a caller assigns null.
        /// </summary>
        private Pagination page = new Pagination();
        /// <summary>
        /// 分页与排序
        /// </summary>
        public Pagination Page
        {
            get { return this.page; }
            set { this.page = value; }
        }

        /// <summary>
        /// Both dates start as null, and nothing here checks that FromDate comes before ToDate.
        /// </summary>
        private DateTime? fromDate;
        /// <summary>
        /// 起始时间
        /// </summary>
        public DateTime? FromDate
        {
            get { return this.fromDate; }
            set { this.fromDate = value; }
        }

        private DateTime? toDate;
        /// <summary>
        /// 截止时间
        /// </summary>
        public DateTime? ToDate
        {
            get { return this.toDate; }
            set { this.toDate = value; }
        }
    }
}
