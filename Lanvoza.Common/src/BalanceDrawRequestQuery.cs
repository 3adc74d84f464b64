/*
 * Carries the filters for listing balance withdrawal requests: paging, the handling result to
 * match and an optional date range. FromDate and ToDate stay null until set, and DealResult holds
 * its enum's default value until assigned.
 */
using Lanvoza.SystemServices;


namespace Lanvoza.Common
{
	/// <summary>
	/// 余额提现请求查询
	/// </summary>
	public class BalanceDrawRequestQuery
	{
		/// <summary>
		/// Created with the query, so Page is non-null unless a caller assigns null.
		/// </summary>
		private Pagination page = new Pagination();
		/// <summary>
		/// 获取或设置分页信息
		/// </summary>
		public Pagination Page
		{
			get { return page; }
			set { page = value; }
		}
		private BalanceDrawRequestStatus dealResult;
		/// <summary>
		/// 获取或设置处理结果
		/// </summary>
		public BalanceDrawRequestStatus DealResult
		{
			get { return dealResult; }
			set { dealResult = value; }
		}

		private System.Nullable<System.DateTime> fromDate;
		/// <summary>
		/// 获取或设置开始时间
		/// </summary>
		public System.Nullable<System.DateTime> FromDate
		{
			get { return fromDate; }
			set { fromDate = value; }
		}
		private System.Nullable<System.DateTime> toDate;
		/// <summary>
		/// 获取或设置结束时间
		/// </summary>
		public System.Nullable<System.DateTime> ToDate
		{
			get { return toDate; }
			set { toDate = value; }
		}
	}
}
