/*
 * Filters for searching user orders: user name, ship-to, referral and parent strings, an order id,
 * an optional date range and paging.
 */
using System;
using Lanvoza.SystemServices;

namespace Lanvoza.SalesManagement.Components
{
    [Serializable]
    public class UserOrderQuery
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

        public string UserName { get; set; }

        public string ShipTo { get; set; }

        public string Referral { get; set; }

        public string Parent { get; set; }

        /// <summary>
        /// Both dates start null, so a new query has no date bounds.
        /// </summary>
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
        public string OrderId { get; set; }
    }
}
