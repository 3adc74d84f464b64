namespace Lanvoza.Customers.Components
{
    /// <summary>
    /// 积分交易类型：Biz 为购物所得，Orders 为下单抵扣，pointChageCoupon 为兑换优惠券，Active 为订单自动完成所得
    /// </summary>
    public enum UserPointTradeType
    {
        Biz = 1,
        Orders = 2,
        pointChageCoupon = 3,
        Active = 4
    }
}
