namespace Lanvoza.Common
{
    /// <summary>
    /// In is 0 and so the default; Out is 1.
    /// </summary>
    public enum PromoteSalesProductType
    {
        In,
        Out,
        /// <summary>
        /// 参与活动的商品（同 In）
        /// </summary>
        Include = In,
        /// <summary>
        /// 不参与活动的商品（同 Out）
        /// </summary>
        DisInclude = Out,
        /// <summary>
        /// 参与促销的商品（同 In）
        /// </summary>
        AllProducts = In
    }
}
