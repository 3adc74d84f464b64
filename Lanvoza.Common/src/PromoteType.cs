namespace Lanvoza.Common
{
    /// <summary>
    /// Values 0 to 5 are implicit; reordering members renumbers them.
    /// </summary>
    public enum PromoteType
    {
        NotSet,
        Present,
        Discount,
        /// <summary>
        /// 运费
        /// </summary>
        Fee,

        Give,
        QuantityDiscount,
        /// <summary>
        /// 免运费（同 Fee）
        /// </summary>
        FeeFree = Fee,
        /// <summary>
        /// 送礼促销（同 Present）
        /// </summary>
        Gifts = Present,
        /// <summary>
        /// 按数量打折（同 QuantityDiscount）
        /// </summary>
        Discount2 = QuantityDiscount,
        /// <summary>
        /// 免邮促销（同 Fee）
        /// </summary>
        ReductionFee = Fee,
        /// <summary>
        /// 查询时不按此项筛选（同 NotSet）
        /// </summary>
        All = NotSet,
        /// <summary>
        /// 满就送商品（同 Give）
        /// </summary>
        BuyGiveProduct = Give,
        /// <summary>
        /// 买就送（同 Give）
        /// </summary>
        BuyOneSendSomething = Give
    }
}
