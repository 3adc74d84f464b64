/*
 * Carries the name filter, display-type filter and paging for
 * StoreManagementProvider.GetAdvPositions. The constructor always creates a Pagination and sets
 * the type to AdminGift, so a freshly built query has a non-null Page and does not filter by
 * display type.
 */
namespace Lanvoza.StoreManagement.Components
{
    using Lanvoza.SystemServices;

    /// <summary>
    /// 广告位查询：名称包含 AdvPositionName，显示方式为 AdvPositionType（AdminGift 为不限）
    /// </summary>
    public class AdvPositionQuery
    {
        public AdvPositionQuery()
        {
            this.Page = new Pagination();
            this.AdvPositionType = AdvPositionType.AdminGift;
        }

        public Pagination Page { get; set; }

        public string AdvPositionName { get; set; }

        public AdvPositionType AdvPositionType { get; set; }
    }
}
