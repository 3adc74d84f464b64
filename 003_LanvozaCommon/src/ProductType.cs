namespace Lanvoza.Common
{
    /// <summary>
    /// Carts store this as an int in ItemType, so renumbering breaks stored carts.
    /// </summary>
    public enum ProductType
    {
        NotSet,
        Common = 4,
        RechargeableCard = 5,
        Download = 6,
        Subscribe = 7,
        OnlineService = 8,
        /// <summary>
        /// 查询时不按此项筛选（同 NotSet）
        /// </summary>
        All = NotSet,
        /// <summary>
        /// 普通（实物）商品（同 Common）
        /// </summary>
        NormalProduct = Common,
        /// <summary>
        /// 不按类型筛选（同 NotSet）
        /// </summary>
        None = NotSet,

    }
}
