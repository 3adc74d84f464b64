namespace Lanvoza.Common
{
    /// <summary>
    /// NotSet is 0; Common and Card use 4 and 5.
    /// </summary>
    public enum OrderType
    {
        NotSet,
        Common = 4,
        Card = 5,
        /// <summary>
        /// 普通商品订单，需要配送（同 Common）
        /// </summary>
        Normal = Common,
        /// <summary>
        /// 虚拟商品（卡）订单，不需要配送（同 Card）
        /// </summary>
        Virtual = Card,
        /// <summary>
        /// 查询时不按此项筛选（同 NotSet）
        /// </summary>
        All = NotSet
    }
}
