/*
 * Serializable snapshot of site figures: a user total, new users in the past 24 hours, the newest
 * user ID and further tallies. It only stores values that other code fills in through the setters
 * and computes nothing itself.
 */
using System;

namespace Lanvoza.Common
{
    /// <summary>
    /// Every field is an int or a DateTime, so the whole snapshot goes through .NET serialization.
    /// </summary>
    [Serializable]
    public class StatisticsInfo
    {
        /// <summary>
        /// Not initialized, so it is DateTime.MinValue until set.
        /// </summary>
        private DateTime dateCreated;
        /// <summary>
        /// The explicit zeros match the int default, so a new instance reports 0 for every counter.
        /// </summary>
        private int totalUsers = 0;
        private int newUsersInPast24Hours = 0;
        private int newestUserId = 0;
        private int waitConfirms = 0;
        private int waitSendGoods = 0;
        private int buyerRefunds = 0;
        private int orderMessages = 0;
        private int productReviews = 0;
        private int reviewReports = 0;
        private int productConsultations = 0;
        private int productArrivalNotices = 0;
        private int stockWarns = 0;
        private int drawRequests = 0;

        public DateTime DateCreated
        {
            get { return dateCreated; }
            set { dateCreated = value; }
        }

        public int TotalUsers
        {
            get { return totalUsers; }
            set { totalUsers = value; }
        }

        public int NewUsersInPast24Hours
        {
            get { return newUsersInPast24Hours; }
            set { newUsersInPast24Hours = value; }
        }

        /// <summary>
        /// Holds an ID rather than a count, though it starts at 0 like the counters.
        /// </summary>
        public int NewestUserId
        {
            get { return newestUserId; }
            set { newestUserId = value; }
        }

        public int WaitConfirms
        {
            get { return waitConfirms; }
            set { waitConfirms = value; }
        }

        public int WaitSendGoods
        {
            get { return waitSendGoods; }
            set { waitSendGoods = value; }
        }

        public int BuyerRefunds
        {
            get { return buyerRefunds; }
            set { buyerRefunds = value; }
        }

        public int OrderMessages
        {
            get { return orderMessages; }
            set { orderMessages = value; }
        }

        public int ProductReviews
        {
            get { return productReviews; }
            set { productReviews = value; }
        }

        public int ReviewReports
        {
            get { return reviewReports; }
            set { reviewReports = value; }
        }

        public int ProductConsultations
        {
            get { return productConsultations; }
            set { productConsultations = value; }
        }

        public int ProductArrivalNotices
        {
            get { return productArrivalNotices; }
            set { productArrivalNotices = value; }
        }

        public int StockWarns
        {
            get { return stockWarns; }
            set { stockWarns = value; }
        }

        public int DrawRequests
        {
            get { return drawRequests; }
            set { drawRequests = value; }
        }

        /// <summary>
        /// Does nothing; the field initializers have already run.
        /// </summary>
        public StatisticsInfo()
        { }
    }
}
