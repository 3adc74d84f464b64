/*
 * Builds T-SQL query text for user, manager and operation-log listings by appending fixed SELECT
 * fragments to a StringBuilder and adding WHERE clauses only for the filters a query object sets.
 * Each builder except BuildUsersInRoleQuery first passes the sort fields, and the search text
 * where used, through DataHelper.CleanSearchString and writes the cleaned values back onto the
 * query object, so callers see the changed values afterwards. Search text is never inlined: the
 * builders that match user names emit a @SearchText parameter and leave the wrapped pattern in
 * query.SearchText, so the caller must bind that property after the call. Sort columns go through
 * QuoteIdentifier, and DESC is added only when the sort order equals "desc", ignoring case.
 */
namespace Lanvoza.SystemServices.Data
{
    using System;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Holds only static builders; the private constructor prevents instances.
    /// </summary>
    public sealed class SqlGenerator
    {
        private SqlGenerator()
        {
        }

        /// <summary>
        /// Wraps a name in square brackets and doubles any closing bracket inside it, so a]b
        /// becomes [a]]b] and is still read as one identifier.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Returns the ids of users in one role, joining the full-user view to the role table on
        /// UserId and keeping only users shown in the member list; page supplies only the sort.
        /// Throws ArgumentNullException when page is null.
        /// </summary>
        public static string BuildUsersInRoleQuery(Pagination page, Guid roleId, UserAccountStatus accountStatus)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }
            StringBuilder builder = new StringBuilder();
            builder.Append(" SELECT U.hi_UserId From vw_Users_FullUser U, aspnet_UsersInRoles R ");
            builder.Append(" WHERE R.UserId = U.UserId ");
            // UserAccountStatus.All means no status filter; any other value is inlined as its
            // integer value.
            if (accountStatus != UserAccountStatus.All)
            {
                builder.AppendFormat(" AND U.hi_UserAccountStatus = {0}", (int)accountStatus);
            }
            builder.Append(" AND U.EnableDisplayInMemberList = 1");
            // The role Guid is inlined in quotes in its default string form.
            builder.AppendFormat(" AND R.RoleId = '{0}'", roleId.ToString());
            if (!string.IsNullOrEmpty(page.SortBy))
            {
                builder.AppendFormat(" ORDER BY U.{0}", QuoteIdentifier(DataHelper.CleanSearchString(page.SortBy)));
                // Sort field and order are cleaned here without being written back to page.
                if (string.Compare(DataHelper.CleanSearchString(page.SortOrder), "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    builder.Append(" DESC");
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// query is dereferenced without a null check.
        /// </summary>
        public static string BuildUserQuery(UserQuery query)
        {
            query.SearchText = DataHelper.CleanSearchString(query.SearchText);
            query.SortBy = DataHelper.CleanSearchString(query.SortBy);
            query.SortOrder = DataHelper.CleanSearchString(query.SortOrder);
            // Empty or null search text becomes % so LIKE matches every user name; otherwise the
            // text is wrapped, e.g. ann becomes %ann%, a contains match.
            if (string.IsNullOrEmpty(query.SearchText))
            {
                query.SearchText = "%";
            }
            else
            {
                query.SearchText = "%" + query.SearchText + "%";
            }
            StringBuilder builder = new StringBuilder();
            // READ UNCOMMITTED lets the select run without waiting on row locks, at the cost of
            // possibly reading uncommitted rows.
            builder.Append("SET Transaction Isolation Level Read UNCOMMITTED ");
            builder.Append(" SELECT P.hi_UserId From vw_Users_FullUser P ");
            builder.Append(" WHERE UserName LIKE @SearchText ");
            if (query.Status != UserAccountStatus.All)
            {
                builder.AppendFormat(" and hi_UserAccountStatus = {0} ", (int)query.Status);
            }
            if (!query.IncludeHiddenUsers)
            {
                builder.Append(" and EnableDisplayInMemberList = 1 ");
            }
            // A rank or id of zero or less means that filter is not applied.
            if (query.UserRank > 0)
            {
                builder.AppendFormat(" AND UserRank = {0}", query.UserRank);
            }
            if (query.ParentUserId > 0)
            {
                builder.AppendFormat(" AND ParentUserId = {0}", query.ParentUserId);
            }
            if (query.ReferralUserId > 0)
            {
                builder.AppendFormat(" AND ReferralUserId = {0}", query.ReferralUserId);
            }
            if (query.RoleId != Guid.Empty)
            {
                builder.AppendFormat(" and Exists(SELECT aUR.RoleId FROM aspnet_UsersInRoles aUR WHERE aUR.UserId = P.UserId AND aUR.RoleId = '{0}') ", query.RoleId.ToString());
            }
            if (query.HasJoinedDate)
            {
                // DateComparerString supplies the text placed between CreateDate and the quoted
                // date.
                builder.AppendFormat(" and CreateDate {0} '{1}' ", DataHelper.DateComparerString(query.JoinedDateComparer), DataHelper.GetSafeDateTimeFormat(query.JoinedDate));
            }
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0}", QuoteIdentifier(query.SortBy));
                // The order is lowered with the invariant culture, so DESC and Desc also count as
                // descending.
                if (query.SortOrder.ToLower(CultureInfo.InvariantCulture).CompareTo("desc") == 0)
                {
                    builder.Append(" DESC");
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Lists log ids inside an optional date window and for an optional user; WHERE 1 = 1 lets
        /// every optional filter start with AND. Throws ArgumentNullException for a null query, and
        /// query.Page must be set.
        /// </summary>
        public static string BuildLogsQuery(OperationLogQuery query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            query.Page.SortBy = DataHelper.CleanSearchString(query.Page.SortBy);
            query.Page.SortOrder = DataHelper.CleanSearchString(query.Page.SortOrder);
            StringBuilder builder = new StringBuilder();
            builder.Append("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
            builder.Append(" SELECT LogId FROM Lanvoza_Logs WHERE 1 = 1");
            // DateTime.MinValue, the default, means the bound is unset.
            if (query.FromDate > DateTime.MinValue)
            {
                // The date is formatted in a culture-independent form that the server reads the
                // same way.
                builder.AppendFormat(" AND AddedTime >= '{0}'", DataHelper.GetSafeDateTimeFormat(query.FromDate));
            }
            if (query.ToDate > DateTime.MinValue)
            {
                // The upper bound moves forward one day so a date-only ToDate covers its whole
                // day: midnight of day 5 yields AddedTime <= midnight of day 6.
                builder.AppendFormat(" AND AddedTime <= '{0}'", DataHelper.GetSafeDateTimeFormat(query.ToDate.AddDays(1.0)));
            }
            if (!string.IsNullOrEmpty(query.OperationUserName))
            {
                // Single quotes are doubled, so a'b is inlined as 'a''b'.
                builder.AppendFormat(" AND UserName = '{0}'", query.OperationUserName.Replace("'", "''"));
            }
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0}", QuoteIdentifier(query.Page.SortBy));
                if (string.Compare(query.Page.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    builder.Append(" DESC");
                }
            }
            return builder.ToString();
        }

        public static string BuildManagerQuery(ManagerQuery query)
        {
            query.SearchText = DataHelper.CleanSearchString(query.SearchText);
            query.SortBy = DataHelper.CleanSearchString(query.SortBy);
            query.SortOrder = DataHelper.CleanSearchString(query.SortOrder);
            StringBuilder builder = new StringBuilder();
            builder.Append("SET Transaction Isolation Level Read UNCOMMITTED ");
            builder.Append(" SELECT P.hi_UserId From vw_Users_FullUser P ");
            builder.Append(" where 1 = 1 ");
            if (query.Status != UserAccountStatus.All)
            {
                builder.AppendFormat(" and hi_UserAccountStatus = {0}", (int)query.Status);
            }
            // More than two means at least three memberships in aspnet_UsersInRoles.
            builder.Append(" AND (SELECT COUNT(*) FROM aspnet_UsersInRoles WHERE UserId = P.UserId) > 2");
            if (query.RoleId != Guid.Empty)
            {
                builder.AppendFormat(" and Exists(SELECT aUR.RoleId FROM aspnet_UsersInRoles aUR WHERE aUR.UserId = P.UserId AND aUR.RoleId = '{0}') ", query.RoleId.ToString());
            }
            if (!query.IncludeHiddenUsers)
            {
                builder.Append(" and EnableDisplayInMemberList = 1 ");
            }
            if (!string.IsNullOrEmpty(query.SearchText))
            {
                // The wrapped pattern is written back so the caller can bind it as @SearchText.
                query.SearchText = "%" + query.SearchText + "%";
                builder.Append(" and UserName LIKE @SearchText ");
            }
            if (query.HasJoinedDate)
            {
                builder.AppendFormat(" and CreateDate {0} '{1}' ", DataHelper.DateComparerString(query.JoinedDateComparer), DataHelper.GetSafeDateTimeFormat(query.JoinedDate));
            }
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0}", QuoteIdentifier(query.SortBy));
                if (string.Compare(query.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    builder.Append(" DESC");
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Uses the same filters as BuildManagerQuery, but lists only users not yet in query.RoleId
        /// and not in the SystemAdministrator role.
        /// </summary>
        public static string BuildUserInRoleManagerQuery(ManagerQuery query)
        {
            query.SearchText = DataHelper.CleanSearchString(query.SearchText);
            query.SortBy = DataHelper.CleanSearchString(query.SortBy);
            query.SortOrder = DataHelper.CleanSearchString(query.SortOrder);
            StringBuilder builder = new StringBuilder();
            builder.Append("SET Transaction Isolation Level Read UNCOMMITTED ");
            builder.Append(" SELECT P.hi_UserId From vw_Users_FullUser P ");
            builder.Append(" WHERE UserId NOT IN(SELECT UserId FROM aspnet_UsersInRoles WHERE RoleId = (SELECT RoleId FROM aspnet_Roles WHERE RoleName='SystemAdministrator'))");
            // This role exclusion is always added, even when RoleId is Guid.Empty.
            builder.AppendFormat(" and UserID NOT IN (SELECT UserId FROM aspnet_UsersInRoles WHERE RoleId ='{0}')", query.RoleId);
            if (query.Status != UserAccountStatus.All)
            {
                builder.AppendFormat(" and hi_UserAccountStatus = {0}", (int)query.Status);
            }
            builder.Append(" AND (SELECT COUNT(*) FROM aspnet_UsersInRoles WHERE UserId = P.UserId) > 2");
            if (!query.IncludeHiddenUsers)
            {
                builder.Append(" and EnableDisplayInMemberList = 1 ");
            }
            if (!string.IsNullOrEmpty(query.SearchText))
            {
                query.SearchText = "%" + query.SearchText + "%";
                builder.Append(" and UserName LIKE @SearchText ");
            }
            if (query.HasJoinedDate)
            {
                builder.AppendFormat(" and CreateDate {0} '{1}' ", DataHelper.DateComparerString(query.JoinedDateComparer), DataHelper.GetSafeDateTimeFormat(query.JoinedDate));
            }
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0}", QuoteIdentifier(query.SortBy));
                if (string.Compare(query.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    builder.Append(" DESC");
                }
            }
            return builder.ToString();
        }
    }
}
