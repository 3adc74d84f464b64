/*
 * Carries the filter for listing freeze records: paging settings plus an optional date range.
 */
using Lanvoza.SystemServices;


namespace Lanvoza.Common
{
	/// <summary>
	/// 冻结明细查询
	/// </summary>
	public class BalanceFreezeDetailsQuery
	{
		/// <summary>
		/// Page starts as a new Pagination, so it is non-null unless a caller assigns null.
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
		/// <summary>
		/// Both bounds are nullable, so either one may be left unset.
		/// </summary>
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
