namespace Lanvoza.Common
{
    /// <summary>
    /// Download, Subscribe and OnlineService share values 6 to 8 with ProductType.
    /// </summary>
    public enum GiftTypes
    {
        NotSet = 0,
        /// <summary>
        /// 查询时不按此项筛选（同 NotSet）
        /// </summary>
        None = NotSet,
        General = 4,
        Digit = 5,
        Download = 6,
        Subscribe = 7,
        OnlineService = 8,
        /// <summary>
        /// 卡号礼品（同 Digit）
        /// </summary>
        Digital = Digit,
        /// <summary>
        /// 卡号礼品（同 Digit）
        /// </summary>
        DigitalGift = Digit,
        /// <summary>
        /// 充值卡礼品（同 Digit）
        /// </summary>
        RechargeableCard = Digit,
        /// <summary>
        /// 充值卡礼品（同 Digit）
        /// </summary>
        RechargeablePhoneCard = Digit
    }
}
