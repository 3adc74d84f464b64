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
        /// 全部
        /// </summary>
        All=99
	}
}
