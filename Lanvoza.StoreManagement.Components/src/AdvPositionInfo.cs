/*
 * One advertising slot row, as filled by StoreManagementProvider.PopulateAdvPosition. ShowType
 * decides whether AdvHtml or the slot's AdvertisementInfo rows are shown, and a column read as
 * DBNull leaves its property at the default.
 */
namespace Lanvoza.StoreManagement.Components
{
    /// <summary>
    /// 广告位（Lanvoza_AdvPositions）；显示方式为 Html 时显示 AdvHtml，否则显示其中的广告
    /// </summary>
    public class AdvPositionInfo
    {
        public long AdvPositionId { get; set; }

        public string AdvPositionName { get; set; }

        public AdvPositionType ShowType { get; set; }

        public int? RepeatColumns { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public string AdvHtml { get; set; }
    }
}
