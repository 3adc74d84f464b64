/*
 * Carries search criteria for listing orders: user name, recipient, order id, status, type, an
 * optional date range, a temporary-order flag and pagination. It holds values only and does not
 * filter anything itself. The Pagination object is created on construction, and the dates stay
 * null and the enums at their default values unless set.
 */
using System;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
	public class OrdersQuery
	{
		/// <summary>
		/// Created up front so Page is non-null unless a caller assigns null.
		/// </summary>
		private Pagination page = new Pagination();

		/// <summary>
		/// 用户名
		/// </summary>
		public string UserName
		{
			get { return userName; }
			set { userName = value; }
		}

		/// <summary>
		/// 收货人
		/// </summary>
		public string ShipTo
		{
			get { return shipTo; }
			set { shipTo = value; }
		}

		/// <summary>
		/// 订单编号
		/// </summary>
		public string OrderId
		{
			get { return orderId; }
			set { orderId = value; }
		}

		/// <summary>
		/// 订单状态
		/// </summary>
		public OrderStatus OrderStatus
		{
			get { return orderStatus; }
			set { orderStatus = value; }
		}

		/// <summary>
		/// 订单类型
		/// </summary>
		public OrderType OrderType
		{
			get { return orderType; }
			set { orderType = value; }
		}

		/// <summary>
		/// 分页设置
		/// </summary>
		public Pagination Page
		{
			get { return page; }
			set { page = value; }
		}

		/// <summary>
		/// 开始时间
		/// </summary>
		public DateTime? StartDate
		{
			// Nullable, and the class does not check that StartDate falls before EndDate.
			get { return startDate; }
			set { startDate = value; }
		}

		/// <summary>
		/// 结束时间
		/// </summary>
		public DateTime? EndDate
		{
			get { return endDate; }
			set { endDate = value; }
		}

		/// <summary>
		/// 临时订单标示
		/// </summary>
		public bool IsTemporary
		{
			get { return isTemporary; }
			set { isTemporary = value; }
		}

        #region 成员
        private string userName;
        private string shipTo;
        private string orderId;
        /// <summary>
        /// Left at the enum's default value unless set, so it can't signal that no status filter
        /// was given.
        /// </summary>
        private OrderStatus orderStatus;
        private OrderType orderType;
        private DateTime? startDate;
        private DateTime? endDate; 
        private bool isTemporary;
        #endregion
	}
}
