namespace Lanvoza.SalesManagement.Components
{
	/// <summary>
	/// 指示订单的发货状态
	/// </summary>
	public enum ShippingStatus
	{
		/// <summary>
		/// 未发货
		/// </summary>
		NotYet,
		/// <summary>
		/// 已发货
		/// </summary>
		Delivered,
        /// <summary>
        /// 已打包
        /// </summary>
        Packing,
        /// <summary>
        /// 未发货（同 NotYet）
        /// </summary>
        NoShiping = NotYet,
        /// <summary>
        /// 已打包（同 Packing）
        /// </summary>
        Paked = Packing,
        /// <summary>
        /// 已发货（同 Delivered）
        /// </summary>
        Shipping = Delivered,
        Shipped = Delivered,
        HasShipping = Delivered,
        /// <summary>
        /// 未发货（同 NotYet）、已打包（同 Packing）：订单查询按这两个名称取状态文字
        /// </summary>
        UnShipping = NotYet,
        Refunded = Packing,
        /// <summary>
        /// 全部
        /// </summary>
        All=99
	}
}
