/*
 * Paging, a query key and an optional date range for sale statistics. Both dates start null, so a
 * new query has no start or end date.
 */
using System;

using Lanvoza.SystemServices;


namespace Lanvoza.SalesManagement.Components
{
    [Serializable]
    public class SaleStatisticsQuery
    {
        /// <summary>
        /// Starts as a new Pagination so Page is not null unless a caller assigns null.
        /// </summary>
        private Pagination page = new Pagination();

        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        private string queryKey;

        public string QueryKey
        {
            get { return queryKey; }
            set { queryKey = value; }
        }

        private DateTime? startDate = null;

        public DateTime? StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }
        private DateTime? endDate = null;

        public DateTime? EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }
    }
}
