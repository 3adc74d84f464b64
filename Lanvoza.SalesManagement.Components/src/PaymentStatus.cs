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
        /// 未付款（同 NotYet）
        /// </summary>
        Noception = NotYet,
        NotYetPaid = NotYet,
        NotPaid = NotYet,
        NoPayment = NotYet,
        handanPay = NotYet,
        /// <summary>
        /// 已付款（同 Prepaid）
        /// </summary>
        Pay = Prepaid,
        Paid = Prepaid,
        /// <summary>
        /// 全部
        /// </summary>
        All=99
	}
}
