/*
 * Carries filters for searching order messages: an order id, an optional date range with nullable
 * ends, and paging.
 */
using Lanvoza.SystemServices;
using System;


namespace Lanvoza.SalesManagement.Components
{
    public class OrderLeaveWordQuery
    {
        /// <summary>
        /// Page starts as a new Pagination, so it is not null unless a caller assigns null.
        /// </summary>
        private Pagination page = new Pagination();
        public Pagination Page
        {
            get{ return this.page; }
            set { this.page = value;  }
        }

        private string orderId;
        public string OrderId
        {
            get{ return this.orderId; }
            set { this.orderId = value; }
        }

        private DateTime? fromDate;
        public DateTime? FromDate
        {
            get { return fromDate; }
            set { fromDate = value; }
        }

        private DateTime? toDate;
        public DateTime? ToDate
        {
            get { return toDate; }
            set { toDate = value; }
        }

        }
}
