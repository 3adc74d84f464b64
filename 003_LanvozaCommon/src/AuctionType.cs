namespace Lanvoza.Common
{
    /// <summary>
    /// AddLineItem ignores GroupPurchase. NotSet is 99, while 0 is Common.
    /// </summary>
    public enum AuctionType
    {
        Common,
        GroupPurchase,
        PackageSales,
        PanicBuying,
        NotSet = 99,
        /// <summary>
        /// 查询时不按此项筛选（同 NotSet）
        /// </summary>
        All = NotSet,
        /// <summary>
        /// 套餐（同 PackageSales）
        /// </summary>
        Package = PackageSales,
        /// <summary>
        /// 只能以团购方式购买，不能加入购物车（同 GroupPurchase）
        /// </summary>
        AuctionOnly = GroupPurchase,
        /// <summary>
        /// 有开始时间的两种：抢购（同 PanicBuying）、团购专题（同 GroupPurchase）
        /// </summary>
        Auction = PanicBuying,
        News = GroupPurchase
    }
}
