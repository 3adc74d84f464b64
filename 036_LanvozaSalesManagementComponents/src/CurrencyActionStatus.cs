namespace Lanvoza.SalesManagement.Components
{
	/// <summary>
    /// 当对支付币种做操作时，返回的状态值
	/// </summary>
	public enum CurrencyActionStatus
	{
		/// <summary>
		/// 成功
		/// </summary>
		Success = 0, 
		/// <summary>
		/// 重复的记录
		/// </summary>
		DuplicateCurrency = 1,

		/// <summary>
		/// 要修改的记录是默认记录
		/// </summary>
		Default = 2,

		/// <summary>
		/// 应用程序错误
		/// </summary>
		UnknowError = 99
	}
}
