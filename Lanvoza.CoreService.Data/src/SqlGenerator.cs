/*
 * Builds SQL SELECT text that returns only user ids or log ids, for users in a role, users,
 * agents, members and operation logs. Optional filters from the query object are appended after a
 * fixed base clause, with numbers and Guids formatted straight into the text, while the free-text
 * term is left as the @SearchText parameter for the caller to bind. Sort columns pass through
 * CleanSearchString and QuoteSortColumn before reaching ORDER BY. The user, agent and member
 * builders write cleaned and wildcard-wrapped values back into the query object, so the caller
 * must read SearchText from it after the call.
 */
namespace Lanvoza.CoreService.Data
{
    using System;
    using System.Data.SqlClient;
    using System.Globalization;
    using System.Text;
    using System.Text.RegularExpressions;

    using Lanvoza.SystemServices;

    public sealed class SqlGenerator
    {
        private SqlGenerator()
        {
        }

        /// <summary>
        /// Returns ids of users in the given role who are shown in the member list; a null page
        /// throws, and page supplies only the sort, not paging.
        /// </summary>
        public static string BuildUsersInRoleQuery(Pagination page, Guid roleId, UserAccountStatus accountStatus)
        {
            if (page == null)
            {
                throw new ArgumentNullException("page");
            }

            StringBuilder sql = new StringBuilder();

            // Comma join; the WHERE clause below supplies the join condition on UserId.
            sql.Append(" SELECT U.hi_UserId From vw_Users_FullUser U, aspnet_UsersInRoles R ");
            sql.Append(" WHERE R.UserId = U.UserId ");

            if (accountStatus != UserAccountStatus.All)
            {
                sql.AppendFormat(" AND U.hi_UserAccountStatus = {0}", (int)accountStatus);
            }
            sql.Append(" AND U.EnableDisplayInMemberList = 1");
            // A Guid formats as hex digits and dashes only, so it can be written between quotes
            // directly.
            sql.AppendFormat(" AND R.RoleId = '{0}'", roleId.ToString());

            if (!string.IsNullOrEmpty(page.SortBy))
            {
                sql.AppendFormat(" ORDER BY U.{0}", QuoteSortColumn(CleanSearchString(page.SortBy)));
                // Any SortOrder other than "desc", compared case-insensitively, including null,
                // leaves the default ascending order.
                if (string.Compare(CleanSearchString(page.SortOrder), "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    sql.Append(" DESC");
                }
            }

            return sql.ToString();
        }

        public static string BuildUserQuery(UserQuery query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            // These assignments change the caller's object; SortBy and SortOrder become null when
            // empty.
            query.SearchText = CleanSearchString(query.SearchText);
            query.SortBy = CleanSearchString(query.SortBy);
            query.SortOrder = CleanSearchString(query.SortOrder);

            StringBuilder sql = new StringBuilder();

            // Reads without shared locks, so rows from uncommitted transactions may appear in the
            // results.
            sql.Append("SET Transaction Isolation Level Read UNCOMMITTED ");

            sql.Append(" SELECT P.hi_UserId From vw_Users_FullUser P ");

            // The always-true condition lets every optional filter below start with "and".
            sql.Append(" where 1=1 ");

            if (query.Status != UserAccountStatus.All)
            {
                sql.AppendFormat(" and hi_UserAccountStatus = {0} ", SQLHelper.GetSafeSqlInt((int)query.Status));
            }

            if (!query.IncludeHiddenUsers)
            {
                sql.Append(" and EnableDisplayInMemberList = 1 ");
            }

            // Empty search text becomes "%", which matches any non-null value; otherwise "abc"
            // becomes "%abc%", a contains match. Running the builder twice on the same object
            // wraps the text again.
            if (string.IsNullOrEmpty(query.SearchText))
            {
                query.SearchText = "%";
            }
            else
            {
                query.SearchText = "%" + query.SearchText + "%";
            }
            // Three flags give eight cases; when none is set the search falls back to UserName
            // alone.
            if (query.SearchUsername && query.SearchEmail && query.SearchRealname)
            {
                sql.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText OR RealName LIKE @SearchText) ");
            }
            else if (query.SearchUsername && query.SearchEmail)
            {
                sql.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText ) ");
            }
            else if (query.SearchEmail && query.SearchRealname)
            {
                sql.Append(" and ( Email LIKE @SearchText OR RealName LIKE @SearchText ) ");
            }
            else if (query.SearchUsername && query.SearchRealname)
            {
                sql.Append(" and ( UserName LIKE @SearchText OR RealName LIKE @SearchText ) ");
            }
            else if (query.SearchUsername)
            {
                sql.Append(" and UserName LIKE @SearchText ");
            }
            else if (query.SearchEmail)
            {
                sql.Append(" and Email LIKE @SearchText ");
            }
            else if (query.SearchRealname)
            {
                sql.Append(" and RealName LIKE @SearchText ");
            }
            else
            {
                sql.Append(" and UserName LIKE @SearchText ");
            }

            // Guid.Empty means no role filter.
            if (query.RoleId != Guid.Empty)
            {
                sql.AppendFormat(" and Exists(SELECT aUR.RoleId FROM aspnet_UsersInRoles aUR WHERE aUR.UserId = P.UserId AND aUR.RoleId = '{0}') ", query.RoleId.ToString());
            }

            if (query.HasJoinedDate)
            {
                // The date is clamped to the SqlDateTime range and written in sortable form;
                // JoinedDateComparer -1, 0 and 1 give "<", "=" and ">", so "=" compares the exact
                // stored time, not the day.
                sql.AppendFormat(" and CreateDate {0} '{1}' ", DateComparerString(query.JoinedDateComparer), SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.JoinedDate)));
            }

            if (!string.IsNullOrEmpty(query.SortBy))
            {
                sql.AppendFormat(" ORDER BY {0}", QuoteSortColumn(query.SortBy));
                if (string.Compare(query.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    sql.Append(" DESC");
                }
            }

            return sql.ToString();
        }


        /// <summary>
        /// Same shape as BuildUserQuery but over the agent view, adding an optional rank filter and
        /// with no role or hidden-user filter.
        /// </summary>
        public static string BuildUserAgentQuery(AgentQuery query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            query.SearchText = CleanSearchString(query.SearchText);
            query.SortBy = CleanSearchString(query.SortBy);
            query.SortOrder = CleanSearchString(query.SortOrder);

            StringBuilder sql = new StringBuilder();

            sql.Append("SET Transaction Isolation Level Read UNCOMMITTED ");

            sql.Append(" SELECT P.hi_UserId From vw_Users_FullUserAgent P ");
            sql.Append(" where 1 = 1 ");

            if (query.Status != UserAccountStatus.All)
            {
                sql.AppendFormat(" and hi_UserAccountStatus = {0}", (int)query.Status);
            }

            // A rank id of zero or less means any rank.
            if (query.AgentialRankId > 0)
            {
                sql.AppendFormat(" AND AgentRank = {0}", query.AgentialRankId);
            }

            if (string.IsNullOrEmpty(query.SearchText))
            {
                query.SearchText = "%";
            }
            else
            {
                query.SearchText = "%" + query.SearchText + "%";
            }
            if (query.SearchUsername && query.SearchEmail && query.SearchRealname)
            {
                sql.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText OR RealName LIKE @SearchText) ");
            }
            else if (query.SearchUsername && query.SearchEmail)
            {
                sql.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText ) ");
            }
            else if (query.SearchEmail && query.SearchRealname)
            {
                sql.Append(" and ( Email LIKE @SearchText OR RealName LIKE @SearchText ) ");
            }
            else if (query.SearchUsername && query.SearchRealname)
            {
                sql.Append(" and ( UserName LIKE @SearchText OR RealName LIKE @SearchText ) ");
            }
            else if (query.SearchUsername)
            {
                sql.Append(" and UserName LIKE @SearchText ");
            }
            else if (query.SearchEmail)
            {
                sql.Append(" and Email LIKE @SearchText ");
            }
            else if (query.SearchRealname)
            {
                sql.Append(" and RealName LIKE @SearchText ");
            }
            else
            {
                sql.Append(" and UserName LIKE @SearchText ");
            }

            if (query.HasJoinedDate)
            {
                sql.AppendFormat(" and CreateDate {0} '{1}' ", DateComparerString(query.JoinedDateComparer), SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.JoinedDate)));
            }

            if (!string.IsNullOrEmpty(query.SortBy))
            {
                sql.AppendFormat(" ORDER BY {0}", QuoteSortColumn(query.SortBy));
                if (string.Compare(query.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    sql.Append(" DESC");
                }
            }

            return sql.ToString();
        }

        /// <summary>
        /// Member variant over the member view, with optional parent, referral and rank filters.
        /// </summary>
        public static string BuildUserMemberQuery(MemberQuery query)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            query.SearchText = CleanSearchString(query.SearchText);
            query.SortBy = CleanSearchString(query.SortBy);
            query.SortOrder = CleanSearchString(query.SortOrder);

            StringBuilder sql = new StringBuilder();

            sql.Append("SET Transaction Isolation Level Read UNCOMMITTED ");

            sql.Append(" SELECT P.hi_UserId From vw_Users_FullUserMember P ");
            sql.Append(" where 1 = 1 ");

            if (query.Status != UserAccountStatus.All)
            {
                sql.AppendFormat(" and hi_UserAccountStatus = {0}", (int)query.Status);
            }

            // Zero counts as a real parent id here, so only a negative ParentUserId turns this
            // filter off, unlike the referral and rank ids below.
            if (query.ParentUserId >= 0)
            {
                sql.AppendFormat(" AND ParentUserId = {0}", query.ParentUserId);
            }

            if (query.ReferralUserId > 0)
            {
                sql.AppendFormat(" AND ReferralUserId = {0}", query.ReferralUserId);
            }

            if (query.MemberRankId > 0)
            {
                sql.AppendFormat(" AND UserRank = {0}", query.MemberRankId);
            }

            if (string.IsNullOrEmpty(query.SearchText))
            {
                query.SearchText = "%";
            }
            else
            {
                query.SearchText = "%" + query.SearchText + "%";
            }
            if (query.SearchUsername && query.SearchEmail && query.SearchRealname)
            {
                sql.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText OR RealName LIKE @SearchText) ");
            }
            else if (query.SearchUsername && query.SearchEmail)
            {
                sql.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText ) ");
            }
            else if (query.SearchEmail && query.SearchRealname)
            {
                sql.Append(" and ( Email LIKE @SearchText OR RealName LIKE @SearchText ) ");
            }
            else if (query.SearchUsername && query.SearchRealname)
            {
                sql.Append(" and ( UserName LIKE @SearchText OR RealName LIKE @SearchText ) ");
            }
            else if (query.SearchUsername)
            {
                sql.Append(" and UserName LIKE @SearchText ");
            }
            else if (query.SearchEmail)
            {
                sql.Append(" and Email LIKE @SearchText ");
            }
            else if (query.SearchRealname)
            {
                sql.Append(" and RealName LIKE @SearchText ");
            }
            else
            {
                sql.Append(" and UserName LIKE @SearchText ");
            }

            if (query.HasJoinedDate)
            {
                sql.AppendFormat(" and CreateDate {0} '{1}' ", DateComparerString(query.JoinedDateComparer), SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.JoinedDate)));
            }

            if (!string.IsNullOrEmpty(query.SortBy))
            {
                sql.AppendFormat(" ORDER BY {0}", QuoteSortColumn(query.SortBy));
                if (string.Compare(query.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    sql.Append(" DESC");
                }
            }

            return sql.ToString();
        }

        /// <summary>
        /// 根据查询对象构建操作日志查询SQL语句
        /// </summary>
        /// <param name="query">操作日志实体对象</param>
        /// <returns>string类型的查询语句</returns>
        public static string BuildLogsQuery(OperationLogQuery query)
        {
            // query.Page must also be non-null; its sort fields are cleaned in place on the
            // caller's object.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            query.Page.SortBy = CleanSearchString(query.Page.SortBy);
            query.Page.SortOrder = CleanSearchString(query.Page.SortOrder);

            StringBuilder sql = new StringBuilder();
            sql.Append("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
            sql.Append(" SELECT LogId FROM Lanvoza_Logs WHERE 1 = 1");

            // DateTime.MinValue on either bound means that bound is unset.
            if (query.FromDate > System.DateTime.MinValue)
            {
                // The dates are written in the sortable yyyy-MM-ddTHH:mm:ss pattern, which SQL
                // Server parses the same way whatever the thread culture.
                sql.AppendFormat(" AND AddedTime >= '{0}'", query.FromDate.ToString("s", CultureInfo.InvariantCulture));
            }

            if (query.ToDate > System.DateTime.MinValue)
            {
                // One day is added so that a ToDate given as a day's midnight covers that whole
                // day; because the test is <=, a row stamped exactly at the following midnight is
                // included too.
                sql.AppendFormat(" AND AddedTime <= '{0}'", query.ToDate.AddDays(1).ToString("s", CultureInfo.InvariantCulture));
            }

            if (!string.IsNullOrEmpty(query.OperationUserName))
            {
                // Single quotes are doubled so the name stays inside the literal; the name does
                // not pass through CleanSearchString, so % and _ in it still act as wildcards.
                sql.AppendFormat(" AND UserName LIKE '%{0}%'", query.OperationUserName.Replace("'", "''"));
            }

            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                sql.AppendFormat(" ORDER BY {0}", QuoteSortColumn(query.Page.SortBy));
                if (string.Compare(query.Page.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    sql.Append(" DESC");
                }
            }

            return sql.ToString();
        }

        /// <summary>
        /// Maps -1, 0 and 1 to "&lt;", "=" and "&gt;"; any other value falls back to "=".
        /// </summary>
        public static string DateComparerString(int dateComparer)
        {
            switch (dateComparer)
            {
                case -1:
                    return "<";
                case 0:
                    return "=";
                case 1:
                    return ">";
                default:
                    return "=";
            }
        }

        /// <summary>
        /// Null or empty gives null. Otherwise * becomes %, markup tags are stripped, each "--",
        /// ";", single quote and double quote becomes a space, and runs of spaces collapse to one;
        /// for example "a*b;c" with no tags becomes "a%b c".
        /// </summary>
        public static string CleanSearchString(string searchString)
        {
            if (string.IsNullOrEmpty(searchString))
            {
                return null;
            }

            searchString = searchString.Replace("*", "%");
            searchString = Globals.StripHtmlXmlTags(searchString);
            searchString = Regex.Replace(searchString, @"--|;|'|""", " ", RegexOptions.Compiled | RegexOptions.Multiline);
            searchString = Regex.Replace(searchString, " {1,}", " ", RegexOptions.Compiled | RegexOptions.Multiline | RegexOptions.IgnoreCase);
            return searchString;
        }

        /// <summary>
        /// Each dot-separated part is trimmed and bracket-quoted by
        /// SqlCommandBuilder.QuoteIdentifier, which also doubles any closing bracket, so
        /// "P.UserName" becomes "[P].[UserName]" and the value can only name identifiers. A null
        /// column throws, which callers avoid by checking for empty first.
        /// </summary>
        private static string QuoteSortColumn(string column)
        {
            string[] parts = column.Trim().Split('.');
            using (SqlCommandBuilder builder = new SqlCommandBuilder())
            {
                for (int i = 0; i < parts.Length; i++)
                {
                    parts[i] = builder.QuoteIdentifier(parts[i].Trim());
                }
            }

            return string.Join(".", parts);
        }
    }
}
