/*
 * Carries the results of an order search: a DataTable of orders plus counts of orders by status
 * and by return state. A caller fills the table and each count separately through plain setters.
 * Nothing here derives the counts from the table rows or checks that the status counts add up to
 * AllOrderNmb.
 */
using System.Data;


namespace Lanvoza.SalesManagement.Components
{
	/// <summary>
	/// 订单查找相关信息
	/// </summary>
	public class OrderSearch
	{
		#region 成员变量

		/// <summary>
		/// Stays null until a caller assigns a table, so readers must check for null before using
		/// rows.
		/// </summary>
		private DataTable dbtblOrders;

        /// <summary>
        /// Every count defaults to zero, so a count that was never filled cannot be told apart from
        /// a real zero result.
        /// </summary>
        private int allOrderNmb;
        private int notPayOrderNmb;
        private int yetPayOrderNmb;
        private int sendingGoodsOrderNmb;
        private int sendedGoodsOrderNmb;
        private int tradeFinishedOrderNmb;
        /// <summary>
        /// The two return-related counts are kept beside the status counts, and this class does not
        /// relate them to AllOrderNmb or to any status count.
        /// </summary>
        private int requestedOrderNmb;
        private int refundOrderNmb;

		#endregion

		#region 属性

		/// <summary>
		/// 数据表
		/// </summary>
		public DataTable DbtblOrders
		{
			get
			{
				return this.dbtblOrders;
			}
			// Stores the reference to the caller's table, not a copy, so later changes the caller
			// makes to that table show through this property.
			set
			{
				this.dbtblOrders = value;
			}
		}

		/// <summary>
		/// 全部的订单数
		/// </summary>
		public int AllOrderNmb
		{
			get
			{
				return this.allOrderNmb;
			}
			set
			{
				this.allOrderNmb = value;
			}
		}

		/// <summary>
		/// 未付款订单数
		/// </summary>
		public int NotPayOrderNmb
		{
			get
			{
				return this.notPayOrderNmb;
			}
			set
			{
				this.notPayOrderNmb = value;
			}
		}

		/// <summary>
		/// 待发货订单数
		/// </summary>
		public int YetPayOrderNmb
		{
			get
			{
				return this.yetPayOrderNmb;
			}
			set
			{
				this.yetPayOrderNmb = value;
			}
		}

		/// <summary>
		/// 发货中订单数
		/// </summary>
		public int SendingGoodsOrderNmb
		{
			get
			{
				return this.sendingGoodsOrderNmb;
			}
			set
			{
				this.sendingGoodsOrderNmb = value;
			}
		}

		/// <summary>
		/// 已发货订单数
		/// </summary>
		public int SendedGoodsOrderNmb
		{
			get
			{
				return this.sendedGoodsOrderNmb;
			}
			set
			{
				this.sendedGoodsOrderNmb = value;
			}
		}

		/// <summary>
		/// 交易完成订单数
		/// </summary>
		public int TradeFinishedOrderNmb
		{
			get
			{
				return this.tradeFinishedOrderNmb;
			}
			set
			{
				this.tradeFinishedOrderNmb = value;
			}
		}

		#region 订单退款退货的数量

		/// <summary>
		/// 退货申请中数量
		/// </summary>
		public int RequestedOrderNmb
		{
			get
			{
				return this.requestedOrderNmb;
			}
			set
			{
				this.requestedOrderNmb = value;
			}
		}

		/// <summary>
		/// 已退货数量
		/// </summary>
		public int RefundOrderNmb
		{
			get
			{
				return this.refundOrderNmb;
			}
			set
			{
				this.refundOrderNmb = value;
			}
		}
		#endregion

		#endregion

	}
}
