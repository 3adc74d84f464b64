namespace Lanvoza.SalesManagement.Components
{
	/// <summary>
	/// 指示订单的退款状态
	/// </summary>
	public enum RefundStatus
	{
		/// <summary>
		/// 不退款
		/// </summary>
		None,
		/// <summary>
		/// 已请求退款
		/// </summary>
		Requested,
        /// <summary>
        /// 退款
        /// </summary>
        Refund,
        /// <summary>
        /// 拒绝退款
        /// </summary>
        Reject,
        /// <summary>
        /// 已申请退款（同 Requested）
        /// </summary>
        Applied = Requested,
        /// <summary>
        /// 已退款（同 Refund）
        /// </summary>
        Refunded = Refund,
        /// <summary>
        /// 已拒绝退款（同 Reject）
        /// </summary>
        Denied = Reject,
        /// <summary>
        /// 全部
        /// </summary>
        All=99
	}
}
