using System;
namespace Lanvoza.Common
{
	/// <summary>
	/// 订单状态变更类
	/// </summary>
	public class OrderStatusChangeInfo
	{
		
        #region 构造函数
        /// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="orderId">订单编号</param>
		/// <param name="statusCode">状态代码</param>
		/// <param name="statusDate">状态变更时间</param>
		/// <param name="statusMessage">状态变更说明</param>
		public OrderStatusChangeInfo(string orderId,string statusCode,DateTime statusDate,string statusMessage)
		{
			// There are no setters, so a status change is fixed once built.
			this.orderId = orderId;
            this.statusCode = statusCode;
            this.statusDate = statusDate;
            this.statusMessage = statusMessage;
		}
		#endregion

		private string orderId;

		/// <summary>
		/// 订单编号
		/// </summary>
		public string OrderId
		{
			get{return orderId;}
		}
		private string statusCode;

		/// <summary>
		/// 订单状态代码
		/// </summary>
		public string StatusCode
		{
			get{return statusCode;}
		}

		private DateTime statusDate;

		/// <summary>
		/// 订单状态变更时间
		/// </summary>
		public DateTime StatusDate
		{
			get{return statusDate;}
		}

		private string statusMessage;

		/// <summary>
		/// 订单状态变更说明
		/// </summary>
		public string StatusMessage
		{
			get{return statusMessage;}
		}
	}
}
