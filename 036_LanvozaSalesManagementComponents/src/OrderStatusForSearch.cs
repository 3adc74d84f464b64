namespace Lanvoza.SalesManagement.Components 
{
	/// <summary>
	/// 指示订单搜索过滤的状态
	/// </summary>
    public enum OrderStatusForSearch
    {
        /// <summary>
        /// 未付款的，已发货已退款的
        /// </summary>
        NotPay = 0,
        /// <summary>
        /// 未付款的，已关闭的
        /// </summary>
        NotPayAndCanceled = 1,
        /// <summary>
        /// 已付款，待发货的
        /// </summary>
        YetPayNotShip = 2,
        /// <summary>
        /// 已付款，已打包
        /// </summary>
        YetPayPacking=3,
        /// <summary>
        /// 已付款，已发货，未完成的
        /// </summary>
        YetPayYetShip = 4,
        /// <summary>
        /// 未付款，已打包
        /// </summary>
        NotPayPacking=5,
        /// <summary>
        /// 未付款，已发货
        /// </summary>
        NotPayYetShip=6,
        /// <summary>
        /// 成功的订单
        /// </summary>
        Successed=7,
        /// <summary>
        /// 已经申请退款
        /// </summary>
        Requested=8,
        /// <summary>
        /// 拒绝退款
        /// </summary>
        Reject=9,
        /// <summary>
        /// 退款
        /// </summary>
        Refund=10,
        /// <summary>
        /// 所有订单
        /// </summary>
        All=99
    }
}
