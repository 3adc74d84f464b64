/*
 * Carries the filters for listing deduction requests: a paging object created with the query, an
 * optional date range and the deduction type to match. FromDate and ToDate stay null until set,
 * and DeductType starts at its enum's default value.
 */
using Lanvoza.SystemServices;
namespace Lanvoza.Common
{
	public class DeductRequestQuery
	{
		private Pagination page = new Pagination();
		/// <summary>
		/// 分页对象
		/// </summary>
		public Pagination Page
		{
			get { return page; }
			set { page = value; }
		}
		private System.Nullable<System.DateTime> fromDate;
		public System.Nullable<System.DateTime> FromDate
		{
			get { return fromDate; }
			set { fromDate = value; }
		}
		private System.Nullable<System.DateTime> toDate;
		public System.Nullable<System.DateTime> ToDate
		{
			get { return toDate; }
			set { toDate = value; }
		}
		private DeductRequestType deductType;
		public DeductRequestType DeductType
		{
			get { return deductType; }
			set { deductType = value; }
		}
		
	}
}
