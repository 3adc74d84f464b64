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
        All = NotSet,
        /// <summary>
        /// 普通订单（同 Common）
        /// </summary>
        General = Common,
        /// <summary>
        /// 充值卡订单（同 Card）
        /// </summary>
        ChargeOrder = Card,
        /// <summary>
        /// 需要配送的订单（同 Common）
        /// </summary>
        Start = Common,
        OnStore = Common,
        Recharge = Common,
        GroupBuy = Common,
        /// <summary>
        /// 卡订单，付款后即发货并确认收货（同 Card）
        /// </summary>
        ElectronicCard = Card,
        Group = Card,
        PointOrder = Card
    }
}
