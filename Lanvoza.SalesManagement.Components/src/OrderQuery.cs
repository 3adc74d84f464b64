/*
 * Carries search filters for orders: buyer name, recipient, order id, the four status filters, a
 * date range, payment type and group-buy id, plus paging.
 */
using Lanvoza.SystemServices;
using System;


namespace Lanvoza.SalesManagement.Components
{

    public class OrderQuery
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

        private string userName;
        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }

        private string shipTo;
        public string ShipTo
        {
            get { return this.shipTo; }
            set { this.shipTo = value; }
        }

        private string orderId;
        public string OrderId
        {
            get { return orderId; }
            set { orderId = value; }
        }

        /// <summary>
        /// Each status filter starts at its All member rather than the enum's default value, so a
        /// new query carries All on every status until a caller narrows it.
        /// </summary>
        private ActivityStatus activityStatus = ActivityStatus.All;
        public ActivityStatus ActivityStatus
        {
            get { return this.activityStatus; }
            set { this.activityStatus = value; }
        }

        private PaymentStatus paymentStatus = PaymentStatus.All;
        public PaymentStatus PaymentStatus
        {
            get { return this.paymentStatus; }
            set { this.paymentStatus = value; }
        }

        private ShippingStatus shippingStatus = ShippingStatus.All;
        public ShippingStatus ShippingStatus
        {
            get { return this.shippingStatus; }
            set { this.shippingStatus = value; }
        }

        private RefundStatus refundStatus = RefundStatus.All;
        public RefundStatus RefundStatus
        {
            get { return this.refundStatus; }
            set { this.refundStatus = value; }
        }

        /// <summary>
        /// Dates, payment type and group-buy id are nullable, so null marks a filter that has not
        /// been set, kept distinct from any real value such as 0 or a specific date.
        /// </summary>
        private DateTime? startDate;
        public DateTime? StartDate
        {
            get { return startDate; }
            set { startDate = value; }
        }

        private DateTime? endDate;
        public DateTime? EndDate
        {
            get { return endDate; }
            set { endDate = value; }
        }

        private int? paymentType;
        public int? PaymentType
        {
            get { return paymentType; }
            set { paymentType = value; }
        }

        private int? groupBuyId;
        public int? GroupBuyId
        {
            get { return groupBuyId; }
            set { groupBuyId = value; }
        }
    }

}
