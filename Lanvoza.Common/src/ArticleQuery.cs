/*
 * Holds article search criteria and inherits paging from Pagination instead of holding a
 * Pagination object, so the paging members live on the query itself. Its only constructor requires
 * all four criteria.
 */
using System;
using System.Collections.Generic;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
	public class ArticleQuery : Pagination
    {
        public ArticleQuery(int categoryId, IList<string> keywords, DateTime fromDate, DateTime toDate)
        {
            this.categoryId = categoryId;
            // Stores the caller's list reference, so later changes to that list show through
            // Keywords.
            this.keywords = keywords;
            this.fromDate = fromDate;
            this.toDate = toDate;
        }
        private int categoryId;
        public int CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }

        private IList<string> keywords;
        public IList<string> Keywords
        {
            get { return keywords; }
            set { keywords = value; }
        }

        /// <summary>
        /// The only constructor always overwrites this initial value, and ToDate's likewise.
        /// </summary>
        private DateTime fromDate = DateTime.MinValue;
        public DateTime FromDate
        {
            get { return fromDate; }
            set { fromDate = value; }
        }

        private DateTime toDate = DateTime.MinValue;
        public DateTime ToDate
        {
            get { return toDate; }
            set { toDate = value; }
        }
    }
}
