namespace Lanvoza.SalesManagement.Components
{
	/// <summary>
    /// 当对支付方式做操作时，返回的状态值
	/// </summary>
	public enum PaymentModeActionStatus
	{
		/// <summary>
		/// 成功
		/// </summary>
		Success = 0, 
		/// <summary>
		/// 重复的记录
		/// </summary>
		DuplicateName = 1,

		/// <summary>
		/// 序号冲突
		/// </summary>
		OutofNumber = 2,

		/// <summary>
		/// 支付方式冲突
		/// </summary>
		DuplicateGateway = 3,

		/// <summary>
		/// 重复的记录（同 DuplicateName）
		/// </summary>
		NameExitis = DuplicateName,

		/// <summary>
		/// 序号冲突（同 OutofNumber）
		/// </summary>
		NumberOutOfRange = OutofNumber,

		/// <summary>
		/// 支付方式冲突（同 DuplicateGateway）
		/// </summary>
		GatewayExists = DuplicateGateway,
		/// <summary>
		/// 支付方式数量已达上限（同 OutofNumber）
		/// </summary>
		PaymentQuantityLimit = OutofNumber,

		/// <summary>
		/// 应用程序错误
		/// </summary>
		UnknowError = 99,
		UnknownError = UnknowError,
		OtherError = UnknowError
	}
}
