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
        News = GroupPurchase,
        /// <summary>
        /// 团购（同 GroupPurchase）
        /// </summary>
        Group = GroupPurchase,
        /// <summary>
        /// 团购（同 GroupPurchase）
        /// </summary>
        Groupby = GroupPurchase,
        /// <summary>
        /// 抢购（同 PanicBuying）
        /// </summary>
        Panic = PanicBuying,
        /// <summary>
        /// 套餐（同 PackageSales）
        /// </summary>
        HasPackage = PackageSales,
        /// <summary>
        /// 添加商品时销售方式单选列表的第二项（同 GroupPurchase）
        /// </summary>
        Single = GroupPurchase,
        /// <summary>
        /// 添加商品时销售方式单选列表的第三项（同 PackageSales）
        /// </summary>
        Double = PackageSales,
        /// <summary>
        /// 添加商品时销售方式单选列表的第四项（同 PanicBuying）
        /// </summary>
        Gift = PanicBuying,
        /// <summary>
        /// 普通商品（同 Common）
        /// </summary>
        None = Common,
        General = Common,
        Normal = Common,
        WholeSaleType = Common,
        ProductRecommend = Common,
        /// <summary>
        /// 团购（同 GroupPurchase），只能预定，不能加入购物车
        /// </summary>
        GroupBuy = GroupPurchase,
        GroupBy = GroupPurchase,
        Hot = GroupPurchase,
        MarkDown = GroupPurchase,
        /// <summary>
        /// 套餐（同 PackageSales）
        /// </summary>
        Bundling = PackageSales,
        Packages = PackageSales,
        PackageBuy = PackageSales,
        Packaging = PackageSales,
        PreSell = PackageSales,
        /// <summary>
        /// 抢购，有截止时间（同 PanicBuying）
        /// </summary>
        Limited = PanicBuying,
        RushBuy = PanicBuying,
        FlashSale = PanicBuying,
        Promotion = PanicBuying,
        Countdown = PanicBuying,
        UnderLine = PanicBuying
    }
}
