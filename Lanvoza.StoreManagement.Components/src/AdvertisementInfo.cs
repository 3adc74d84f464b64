/*
 * One advertisement row filled by PopulateAdvertisement. AdvPositionId ties it to its
 * AdvPositionInfo, and StoreManager deletes the ImageUrl file only after the row itself is
 * removed.
 */
namespace Lanvoza.StoreManagement.Components
{
    /// <summary>
    /// 广告位中的一条广告（Lanvoza_Advertisements）
    /// </summary>
    public class AdvertisementInfo
    {
        public long AdvertisementId { get; set; }

        public long AdvPositionId { get; set; }

        public string AdvertisementName { get; set; }

        public string AlternateText { get; set; }

        public string ImageUrl { get; set; }

        public string NavigateUrl { get; set; }

        public int Impressions { get; set; }
    }
}
