/*
 * Conditions for querying point details. The constructor creates the Pagination, so Page starts
 * non-null; JournalNumber is also carried.
 */
namespace Lanvoza.Customers.Components
{
    using Lanvoza.SystemServices;

    /// <summary>
    /// 积分明细查询条件
    /// </summary>
    public class UserPointsQuery
    {
        public UserPointsQuery()
        {
            this.Page = new Pagination();
        }

        public Pagination Page { get; set; }

        public long JournalNumber { get; set; }
    }
}
