/*
 * Serializable search criteria for the operation log: a Pagination for the page wanted, plus an
 * optional user name and a date range.
 */
namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A page of the operation log filtered by user and date.
    /// </summary>
    [Serializable]
    public class OperationLogQuery
    {
        /// <summary>
        /// Created together with the query, so Page is never null unless a caller assigns null to
        /// it.
        /// </summary>
        private Pagination page = new Pagination();
        private string operationUserName;
        /// <summary>
        /// Both bounds start at DateTime.MinValue rather than a real date, so consumers see
        /// MinValue whenever the caller left a bound unset.
        /// </summary>
        private DateTime fromDate = DateTime.MinValue;
        private DateTime toDate = DateTime.MinValue;

        public Pagination Page
        {
            get { return this.page; }
            set { this.page = value; }
        }

        public string OperationUserName
        {
            get { return this.operationUserName; }
            set { this.operationUserName = value; }
        }

        public DateTime FromDate
        {
            get { return this.fromDate; }
            set { this.fromDate = value; }
        }

        public DateTime ToDate
        {
            get { return this.toDate; }
            set { this.toDate = value; }
        }
    }
}
