/*
 * Data holder for one deduction request: id, request type, requesting user, distributor id, order
 * id, date and deducted value. It has only the implicit parameterless constructor, so every value
 * is set through properties.
 */
using System;


namespace Lanvoza.Common
{
	public class DeductRequestInfo
	{
		private long deductId;
		/// <summary>
		/// 扣减申请ID
		/// </summary>
		public long DeductId
		{
			get { return deductId; }
			set { deductId = value; }
		}

		private DeductRequestType deductType;
		/// <summary>
		/// 扣减请求类型
		/// </summary>
		public DeductRequestType DeductType
		{
			get { return deductType; }
			set { deductType = value; }
		}
		
		private int userId;
		/// <summary>
		/// 请求人
		/// </summary>
		public int UserId
		{
			get { return userId; }
			set { userId = value; }
		}

		/// <summary>
		/// This id is kept apart from UserId: UserId is the requester, while this field holds the
		/// distributor's id.
		/// </summary>
		private int kidUserId;
		/// <summary>
		/// 获取或设置分销商ID
		/// </summary>
		public int KidUserId
		{
			get { return kidUserId; }
			set { kidUserId = value; }
		}
		private string orderId;
		/// <summary>
		/// 订单ID
		/// </summary>
		public string OrderId
		{
			get { return orderId; }
			set { orderId = value; }
		}

		private DateTime deductDate;
		/// <summary>
		/// 申请时间
		/// </summary>
		public DateTime DeductDate
		{
			get { return deductDate; }
			set { deductDate = value; }
		}

		/// <summary>
		/// A single decimal value, despite the plural name.
		/// </summary>
		private decimal deductValues;
		/// <summary>
		/// 扣除值
		/// </summary>
		public decimal DeductValues
		{
			get { return deductValues; }
			set { deductValues = value; }
		}
		
		
	}
}
