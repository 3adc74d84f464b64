/*
 * Builds SELECT statements that return order ids: one limited to a single member's orders, one
 * over all non-temporary orders. Both public builders reject a null query and start with a fixed
 * WHERE clause. They then call AppendConditions and AppendOrderBy in that order, because every
 * filter is appended with a leading AND and ORDER BY must come last. The result is a plain string,
 * not a command with parameters, so numeric and enum values are formatted straight into the SQL
 * text.
 */
namespace Lanvoza.SalesManagement.Data
{
    using System;
    using System.Text;
    using Lanvoza.SalesManagement.Components;
    using Lanvoza.SystemServices;

    /// <summary>
    /// Builds the "raw" SQL (a list of order ids) the paging procedures run; text values are
    /// cleaned with DataHelper.CleanSearchString, dates written in the safe format, the sort column
    /// quoted and the direction limited to ASC/DESC.
    /// </summary>
    public sealed class SqlGenerator
    {
        /// <summary>
        /// The private constructor means callers use only the static builders and never create an
        /// instance.
        /// </summary>
        private SqlGenerator()
        {
        }

        /// <summary>
        /// 会员中心：某会员自己的订单
        /// </summary>
        public static string BuildMemberOrdersQuery(int userId, OrderQuery query)
        {
            if (null == query)
            {
                throw new ArgumentNullException("query");
            }
            StringBuilder builder = new StringBuilder();
            // userId is an int, so only a number is formatted into the SQL. The WHERE clause
            // started here is what lets AppendConditions begin each filter with AND.
            builder.AppendFormat("SELECT OrderId FROM Lanvoza_Orders WHERE UserId = {0}", userId);
            AppendConditions(builder, query);
            AppendOrderBy(builder, query);
            return builder.ToString();
        }

        /// <summary>
        /// 后台：按条件查询全部订单（未提交的临时订单不列出）
        /// </summary>
        public static string BuildOrdersQuery(OrderQuery query)
        {
            if (null == query)
            {
                throw new ArgumentNullException("query");
            }
            StringBuilder builder = new StringBuilder();
            // IsTemporary = 0 gives the opening WHERE that the AND filters extend.
            builder.Append("SELECT OrderId FROM Lanvoza_Orders WHERE IsTemporary = 0");
            AppendConditions(builder, query);
            AppendOrderBy(builder, query);
            return builder.ToString();
        }

        /// <summary>
        /// Each filter is added only when it is set: strings when non-null and non-empty, status
        /// enums when not All, and dates and ids when they have a value. If nothing is set, the
        /// query keeps only its fixed start.
        /// </summary>
        private static void AppendConditions(StringBuilder builder, OrderQuery query)
        {
            // OrderId must match exactly, while UserName and ShipTo below are substring matches
            // wrapped in %...%.
            if (!string.IsNullOrEmpty(query.OrderId))
            {
                builder.AppendFormat(" AND OrderId = '{0}'", DataHelper.CleanSearchString(query.OrderId));
            }
            if (!string.IsNullOrEmpty(query.UserName))
            {
                builder.AppendFormat(" AND Username LIKE '%{0}%'", DataHelper.CleanSearchString(query.UserName));
            }
            if (!string.IsNullOrEmpty(query.ShipTo))
            {
                builder.AppendFormat(" AND ShipTo LIKE '%{0}%'", DataHelper.CleanSearchString(query.ShipTo));
            }
            // Casting an enum to int writes its number. ShippingStatus aliases such as Shipped
            // share Delivered's number, so they filter the same rows.
            if (query.ActivityStatus != ActivityStatus.All)
            {
                builder.AppendFormat(" AND ActivityStatus = {0}", (int)query.ActivityStatus);
            }
            if (query.PaymentStatus != PaymentStatus.All)
            {
                builder.AppendFormat(" AND PaymentStatus = {0}", (int)query.PaymentStatus);
            }
            if (query.ShippingStatus != ShippingStatus.All)
            {
                builder.AppendFormat(" AND ShippingStatus = {0}", (int)query.ShippingStatus);
            }
            if (query.RefundStatus != RefundStatus.All)
            {
                builder.AppendFormat(" AND RefundStatus = {0}", (int)query.RefundStatus);
            }
            // Both date bounds are inclusive, using >= and <=.
            if (query.StartDate.HasValue)
            {
                builder.AppendFormat(" AND OrderDate >= '{0}'", DataHelper.GetSafeDateTimeFormat(query.StartDate.Value));
            }
            if (query.EndDate.HasValue)
            {
                builder.AppendFormat(" AND OrderDate <= '{0}'", DataHelper.GetSafeDateTimeFormat(query.EndDate.Value));
            }
            if (query.PaymentType.HasValue)
            {
                builder.AppendFormat(" AND PaymentTypeId = {0}", query.PaymentType.Value);
            }
            if (query.GroupBuyId.HasValue)
            {
                builder.AppendFormat(" AND GroupBuyId = {0}", query.GroupBuyId.Value);
            }
        }

        private static void AppendOrderBy(StringBuilder builder, OrderQuery query)
        {
            // A non-empty SortBy is trimmed, any ] in it is doubled, and it is put in brackets, so
            // "Order]Date" becomes [Order]]Date]. SortOrder is trimmed and compared with DESC
            // ignoring case; anything else, including null, gives ASC.
            if (query.Page != null && !string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY [{0}] {1}", query.Page.SortBy.Trim().Replace("]", "]]"),
                    string.Equals((query.Page.SortOrder ?? string.Empty).Trim(), "DESC", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC");
            }
            else
            {
                // With no Page or no SortBy, the newest orders come first.
                builder.Append(" ORDER BY OrderDate DESC");
            }
        }
    }
}
