/*
 * Carries the filters for a paged commission search; the constructor creates the Pagination, so
 * Page is never null unless a caller sets it that way.
 */
namespace Lanvoza.Customers.Components
{
    using System;
    using Lanvoza.SystemServices;

    /// <summary>
    /// 提成记录查询条件
    /// </summary>
    public class DeductRequestQuery
    {
        public DeductRequestQuery()
        {
            this.Page = new Pagination();
        }

        public Pagination Page { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public DeductRequestType DeductType { get; set; }
    }
}
