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
        /// <summary>
        /// 未设置（同 NotSet）
        /// </summary>
        Hidden = NotSet,
        /// <summary>
        /// 需要配送的实物商品（同 Common）
        /// </summary>
        ProductInShop = Common,
        /// <summary>
        /// 虚拟商品（卡），库存由卡号决定（同 RechargeableCard）
        /// </summary>
        Virtual = RechargeableCard,
        /// <summary>
        /// 虚拟商品（卡）（同 RechargeableCard）
        /// </summary>
        VirtualProduct = RechargeableCard,
        /// <summary>
        /// 卡号商品（同 RechargeableCard）
        /// </summary>
        DigitalCard = RechargeableCard,
        /// <summary>
        /// 卡号商品（同 RechargeableCard）
        /// </summary>
        CartoLinkProduct = RechargeableCard,
        /// <summary>
        /// 普通商品（同 Common）
        /// </summary>
        Imalevel = Common
    }
}
