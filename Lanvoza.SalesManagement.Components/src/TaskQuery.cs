namespace Lanvoza.SalesManagement.Components
{
    /// <summary>
    /// Paging settings for listing print tasks. No range checks are made, so callers must supply a
    /// valid page index and a positive page size.
    /// </summary>
    public class TaskQuery
    {
        /// <summary>
        /// 当前页码
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// 每页显示数量
        /// </summary>
        public int PageSize { get; set; }
    }
}
