/*
 * Holds the filter and paging settings for listing the cards of one gift, with the same shape as
 * the product inventory query. Page starts as a new Pagination, GiftId at 0 and both dates at
 * null.
 */
using System;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public class GiftCardQuery
    {
        private int giftId;
        private Pagination page = new Pagination();
        private DateTime? warehousingTime;
        private DateTime? dueTime;

        public int GiftId
        {
            get { return giftId; }
            set { giftId = value; }
        }

        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        public DateTime? WarehousingTime
        {
            get { return warehousingTime; }
            set { warehousingTime = value; }
        }

        public DateTime? DueTime
        {
            get { return dueTime; }
            set { dueTime = value; }
        }
    }
}
