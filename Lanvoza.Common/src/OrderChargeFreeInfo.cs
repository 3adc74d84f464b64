using System;

namespace Lanvoza.Common
{
	/// <summary>
	/// 获赠优惠
	/// </summary>
	[Serializable]
	public class OrderChargeFreeInfo
	{
		#region 定义成员

		/// <summary>
		/// Marked Serializable, so any field added here must also be of a serializable type.
		/// </summary>
		private string orderId;
		private int activityId;
		private string activityName;
		private decimal amount;
		/// <summary>
		/// OrderInfo has flags with the same names. There they make AdjustedFreight,
		/// AdjustedPayCharge and OptionPrice return 0.
		/// </summary>
		private bool eightFree;
		private bool procedureFeeFree;
		private bool orderOptionFree;
		private decimal feeFreeValue; 
		#endregion

		#region 属性获取设置
		/// <summary>
		/// 订单编号
		/// </summary>
		public string OrderId
		{
			get {return this.orderId;}
			set { this.orderId = value;}
		}

		/// <summary>
		/// 活动编号
		/// </summary>
		public int ActivityId
		{
			get { return this.activityId; }
			set { this.activityId = value; }
		}

		/// <summary>
		/// 活动名称
		/// </summary>
		public string ActivityName
		{
			get { return this.activityName; }
			set { this.activityName = value; }
		}

		/// <summary>
		/// 金额
		/// </summary>
		public decimal Amount
		{
			get { return this.amount; }
			set { this.amount = value; }
		}

		/// <summary>
		/// 免配送费标示
		/// </summary>
		public bool EightFree
		{
			get { return this.eightFree; }
			set { this.eightFree = value; }
		}

		/// <summary>
		/// 免支付手续费标示
		/// </summary>
		public bool ProcedureFeeFree
		{
			get { return this.procedureFeeFree; }
			set { this.procedureFeeFree = value; }
		}

		/// <summary>
		/// 免包装标示
		/// </summary>
		public bool OrderOptionFree
		{
			get { return this.orderOptionFree; }
			set { this.orderOptionFree = value; }
		}

		/// <summary>
		/// 免费额值
		/// </summary>
		public decimal FeeFreeValue
		{
			get { return this.feeFreeValue; }
			set { this.feeFreeValue = value; }
		}
		#endregion

		#region 构造函数
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="orderId">订单编号</param>
		/// <param name="activityId">活动编号</param>
		/// <param name="activityName">活动名称</param>
		/// <param name="amount">金额</param>
		/// <param name="eightFree">免配送费标示</param>
		/// <param name="procedureFeeFree">免支付手续费标示</param>
		public OrderChargeFreeInfo(string orderId, int activityId, string activityName, decimal amount, bool eightFree, bool procedureFeeFree)
		{
			// This constructor does not set OrderOptionFree or FeeFreeValue; they stay false and 0
			// unless set afterwards.
			this.OrderId = orderId;
			this.ActivityId = activityId;
			this.ActivityName = activityName;
			this.Amount = amount;
			this.EightFree = eightFree;
			this.ProcedureFeeFree = procedureFeeFree;
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		public OrderChargeFreeInfo()
		{ }
		#endregion
	}
}
