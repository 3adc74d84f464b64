/*
 * Turns filter objects into SQL text that selects matching ids or email addresses. The provider
 * runs this text directly, nests it inside IN (...) clauses, or hands it to a paging stored
 * procedure. Search text passes through DataHelper.CleanSearchString before it is embedded. Sort
 * columns are bracket-quoted, and the sort direction is reduced to ASC or DESC.
 */
namespace Lanvoza.StoreManagement.Data
{
    using Lanvoza.StoreManagement.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Text;

    /// <summary>
    /// Builds the "raw" SQL used for querying
    /// </summary>
    public sealed class SqlGenerator
    {
        /// <summary>
        /// Matches votes whose name contains the cleaned text anywhere. ORDER BY is added only when
        /// a sort column is given, so an empty SortBy leaves the row order unspecified.
        /// </summary>
        public static string BuildVotesQuery(VoteQuery query)
        {
            if (null == query)
            {
                throw new ArgumentNullException("query");
            }

            StringBuilder builder = new StringBuilder();
            builder.AppendFormat(" SELECT VoteId FROM Lanvoza_Votes WHERE VoteName LIKE '%{0}%'", DataHelper.CleanSearchString(query.VoteName));
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0} {1}", QuoteIdentifier(query.Page.SortBy), SortDirection(query.Page.SortOrder));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Trims the column name, doubles any closing bracket and wraps the result in brackets. For
        /// example, "Vote]Name" becomes "[Vote]]Name]", so the name cannot end the bracketed
        /// identifier early.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Trim().Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Only DESC, ignoring case and surrounding spaces, gives descending. Null or any other
        /// text falls back to ASC: " desc " gives DESC and "down" gives ASC.
        /// </summary>
        private static string SortDirection(string sortOrder)
        {
            return (sortOrder != null && string.Equals(sortOrder.Trim(), "DESC", StringComparison.OrdinalIgnoreCase)) ? "DESC" : "ASC";
        }

        public static string BuildAdvPositionQuery(AdvPositionQuery query)
        {
            if (null == query)
            {
                throw new ArgumentNullException("query");
            }

            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("SELECT AdvPositionId FROM Lanvoza_AdvPositions WHERE AdvPositionName LIKE '%{0}%'", DataHelper.CleanSearchString(query.AdvPositionName));

            // AdminGift (0) means any display mode, so no ShowType condition is added.
            if (query.AdvPositionType != AdvPositionType.AdminGift)
            {
                builder.AppendFormat(" AND ShowType={0}", (int)query.AdvPositionType);
            }

            return builder.ToString();
        }

        public static string BuildUserQuery(UserQuery query)
        {
            if (null == query)
            {
                throw new ArgumentNullException("query");
            }

            // The cleaned text is written back into the query object, so the caller sees the
            // altered SearchText afterwards.
            query.SearchText = DataHelper.CleanSearchString(query.SearchText);
            StringBuilder builder = new StringBuilder();
            builder.Append("SET Transaction Isolation Level Read UNCOMMITTED ");
            // Users with a NULL rank or rank 0 are excluded in every case; the optional name and
            // rank conditions are ANDed onto this.
            builder.Append(" SELECT Email From vw_Users_FullUser P where UserRank is not null AND UserRank <> 0");
            if (!string.IsNullOrEmpty(query.SearchText))
            {
                builder.AppendFormat(" and UserName = '{0}' ", query.SearchText);
            }
            if (query.UserRank.HasValue)
            {
                builder.AppendFormat(" and UserRank = {0}", query.UserRank);
            }
            return builder.ToString();
        }
    }
}
