/*
 * Carries paging and an order id for looking up an order's remarks. Page starts as a new
 * Pagination rather than null.
 */
using Lanvoza.SystemServices;


namespace Lanvoza.SalesManagement.Components
{
    public class OrderRemarkQuery
    {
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

    }
}
