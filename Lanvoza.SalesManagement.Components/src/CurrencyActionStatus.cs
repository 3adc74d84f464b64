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
		/// 重复的记录（同 DuplicateCurrency）
		/// </summary>
		Duplicated = DuplicateCurrency,

		/// <summary>
		/// 默认货币不能删除或停用（同 Default）
		/// </summary>
		DefaultCurrencyCannotDeleteOrDisable = Default,

		/// <summary>
		/// 应用程序错误
		/// </summary>
		UnknowError = 99
	}
}
