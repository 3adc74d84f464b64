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
        /// 团购成功，等待处理的
        /// </summary>
        WaitPackGoods = 11,
        /// <summary>
        /// 团购失败，交易关闭的
        /// </summary>
        ClosedTransaction = 12,
        /// <summary>
        /// 等待付款（同 NotPay）
        /// </summary>
        WaitPay = NotPay,
        /// <summary>
        /// 已付款，待打包（同 YetPayNotShip）
        /// </summary>
        WaitFinished = YetPayNotShip,
        /// <summary>
        /// 已付款，已打包待发货（同 YetPayPacking）
        /// </summary>
        WaitSendGoods = YetPayPacking,
        /// <summary>
        /// 已付款，已发货（同 YetPayYetShip）
        /// </summary>
        FinishOrder = YetPayYetShip,
        /// <summary>
        /// 未付款，已打包（同 NotPayPacking）
        /// </summary>
        Close = NotPayPacking,
        /// <summary>
        /// 未付款，已发货（同 NotPayYetShip）
        /// </summary>
        NotShipping = NotPayYetShip,
        /// <summary>
        /// 已申请退款（同 Requested）
        /// </summary>
        NotRefund = Requested,
        /// <summary>
        /// 已退款（同 Refund）
        /// </summary>
        Refunded = Refund,
        /// <summary>
        /// 拒绝退款（同 Reject）
        /// </summary>
        Denied = Reject,
        /// <summary>
        /// 所有订单
        /// </summary>
        All=99
    }
}
