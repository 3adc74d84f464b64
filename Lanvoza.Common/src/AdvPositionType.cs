namespace Lanvoza.Common
{
    /// <summary>
    /// Values start at 1, so 0 is not a valid position type.
    /// </summary>
    public enum AdvPositionType
    {
        Vertical = 1,
        Horizontal = 2,
        AdRotator = 3,
        FrashUpdate = 4,
        AdvHtml = 5,
        /// <summary>
        /// 多列图片（同 Horizontal）、每行一个（同 Vertical）、轮换（同 AdRotator）、Flash（同 FrashUpdate）、自定义 HTML（同 AdvHtml）
        /// </summary>
        Picture = Horizontal,
        Text = Vertical,
        Rotator = AdRotator,
        Flash = FrashUpdate,
        Html = AdvHtml,
        /// <summary>
        /// 轮换广告（同 AdRotator）
        /// </summary>
        AdvertisementRotation = AdRotator,
        /// <summary>
        /// Flash 广告（同 FrashUpdate）
        /// </summary>
        FlashAdvertisement = FrashUpdate
    }
}
