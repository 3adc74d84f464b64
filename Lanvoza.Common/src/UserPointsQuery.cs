/*
 * Query settings for one user's records: Page starts as a new Pagination, so it is not null unless
 * set to null, and JournalNumber defaults to 0.
 */
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    /// <summary>
    /// 表示查询某一用户的流水账的条件
    /// </summary>
    public class UserPointsQuery
    {
        private long journalNumber;
        private Pagination page = new Pagination();

        public UserPointsQuery()
        { }

        // 当前页码
        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        public long JournalNumber
        {
            get { return journalNumber; }
            set { journalNumber = value; }
        }
        
    }
}
