namespace Lanvoza.SalesManagement.Components
{
	/// <summary>
	/// 指示订单的付款状态
	/// </summary>
	public enum PaymentStatus
	{
		/// <summary>
		/// 未付款
		/// </summary>
		NotYet,
		/// <summary>
		/// 已预付
		/// </summary>
		Prepaid,
        /// <summary>
        /// 全部
        /// </summary>
        All=99
	}
}
