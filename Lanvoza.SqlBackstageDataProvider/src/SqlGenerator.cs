/*
 * Builds the SQL text for back-office list pages and returns it as a string for the caller to run.
 * Most public static methods take a query object and a DataHelperProvider, append optional filters
 * one by one after a fixed WHERE start, and add an optional ORDER BY. Free-text search values that
 * go between quotes are first passed through EscapeSqlLiteral, and the product searches also clean
 * them with CleanSearchString. Sort columns go through QuoteSortColumn, and sort orders go through
 * SortDirection or a case-insensitive "desc" test. Some results still contain @CategoryId, @Path
 * or @SearchText, and the user queries write cleaned values back into the query object so the
 * caller can bind @SearchText from it after the call.
 */
using System;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using UserStatus = Lanvoza.SystemServices.UserAccountStatus;
using ManagerQuery = Lanvoza.Common.ManagerQuery;
using Lanvoza.CoreService.Data;

namespace Lanvoza.SqlBackstageDataProvider
{
    /// <summary>
    /// Has only static members and a private constructor, so callers use the Build methods directly
    /// and never create an instance.
    /// </summary>
    public sealed class SqlGenerator
    {
        private SqlGenerator()
        {
        }

        #region 商品

        public static string BuildUnclassifiedProductBrowseQuery(ProductQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            // Site settings provide the two limits used by the keyword loop below: how many
            // keywords are read and how many characters each may keep.
            HiContext context = HiContext.Current;
            StringBuilder builder = new StringBuilder();

            builder.Append("SELECT p.ProductId, p.ProductName, p.SKU,p.AddedDate,p.SalePrice, p.Stock, p.Recommended, p.Latest, p.Hotsale, p.SpecialOffer, p.VistiCounts, p.ReviewCounts FROM Lanvoza_Products p");

            // With 1 = 1 in place, every later filter can start with AND, whether or not an
            // earlier filter was written.
            builder.Append(" WHERE 1 = 1");

            if (query.Keywords != null && query.Keywords.Count > 0)
            {
                // Opens two parentheses. The outer one groups all keyword tests and the inner one
                // wraps the first test. The loop closes both with "))" after the last test it
                // writes.
                builder.Append(" AND ((");
                // The bound uses <=, so indexes 0 through SearchKeywordQuantity are read. With a
                // quantity of 3 and six keywords, four LIKE tests are written and the last two
                // keywords are ignored.
                for (int i = 0; i < query.Keywords.Count && i <= context.SiteSettings.SearchKeywordQuantity; i++)
                {
                    // Each keyword is cleaned and lower-cased with the invariant culture. The
                    // column side uses LOWER() too, so the match ignores case on both sides.
                    string key = dataHelper.CleanSearchString(query.Keywords[i]).ToLower(CultureInfo.InvariantCulture);

                    // Keywords longer than SearchKeywordLength keep only their leading characters.
                    // With a limit of 20, a 30-character keyword is cut to its first 20.
                    key = key.Length > context.SiteSettings.SearchKeywordLength ? key.Substring(0, context.SiteSettings.SearchKeywordLength) : key;

                    // Single quotes are doubled before the keyword goes inside the quoted pattern.
                    // The % on each side makes it a substring match anywhere in the product name.
                    builder.AppendFormat("LOWER(p.ProductName) LIKE '%{0}%'", EscapeSqlLiteral(key));

                    // The separator test checks the loop bound for the next index, so only the
                    // last test written gets "))" instead of ") OR (". Trace with keywords red and
                    // shoe and a quantity of 5: AND ((LOWER(p.ProductName) LIKE '%red%') OR
                    // (LOWER(p.ProductName) LIKE '%shoe%')).
                    builder.Append(i + 1 < query.Keywords.Count && i + 1 <= context.SiteSettings.SearchKeywordQuantity ? ") OR (" : "))");
                }
            }

            // 如果分类Id大于0，则具体到某个分类下
            if (query.CategoryId.HasValue && query.CategoryId.Value > 0)
            {
                // Matches the category itself, or any category whose Path starts with the bound
                // @Path value, since LIKE @Path + '%' is a prefix test. Both parameters have to be
                // supplied by the command that runs this text.
                builder.Append(" AND (p.CategoryId = @CategoryId");
                builder.Append(" OR ");
                builder.Append(" p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");
            }
            else
            {
                //搜索所有未分类的商品
                builder.Append(" AND (p.CategoryId = 0 OR p.CategoryId IS NULL)");
            }

            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                // The sort column is cleaned, wrapped in brackets and given the p alias.
                // SortDirection turns any order other than desc into ASC. With no SortBy, no ORDER
                // BY is written at all.
                builder.AppendFormat(" ORDER BY p.{0} {1}", QuoteSortColumn(dataHelper.CleanSearchString(query.Page.SortBy)), SortDirection(query.Page.SortOrder));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Lists non-deleted products whose Upselling flag equals query.Upselling. Both values can
        /// never be returned together. With a CategoryId, products linked through
        /// Lanvoza_ProductExtendCategories are added by UNION.
        /// </summary>
        public static string BuildProductBrowseQuery(ProductQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            HiContext context = HiContext.Current;
            StringBuilder builder = new StringBuilder();

            builder.Append("SELECT p.ProductId, p.ProductName, p.SKU, p.AddedDate, p.SalePrice, p.Stock, p.Recommended, p.Latest, p.Hotsale, p.SpecialOffer, p.VistiCounts, p.ReviewCounts");
            builder.Append(" FROM Lanvoza_Products p");
            builder.Append(" WHERE p.Deleted = 0");
            builder.AppendFormat(" AND p.Upselling = {0}", (query.Upselling ? 1 : 0));

            // The SKU filter is handled like a keyword: cleaned, lower-cased and cut to
            // SearchKeywordLength. It is then matched as a substring of LOWER(p.SKU).
            if (!string.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
            {
                string key = dataHelper.CleanSearchString(query.SKU).ToLower(CultureInfo.InvariantCulture);

                key = key.Length > context.SiteSettings.SearchKeywordLength ? key.Substring(0, context.SiteSettings.SearchKeywordLength) : key;

                builder.AppendFormat(" AND LOWER(p.SKU) LIKE '%{0}%'", EscapeSqlLiteral(key));
            }

            // Any BrandId that has a value is used, 0 included. Brand, product type, auction type
            // and the price bounds are written unquoted from typed values. ProductType.All and
            // AuctionType.All add no condition.
            if (query.BrandId.HasValue)
            {
                builder.AppendFormat(" AND p.BrandId = {0}", query.BrandId.Value);
            }

            // 商品类型
            if (query.ProductType != ProductType.All)
            {
                builder.AppendFormat(" AND p.ProductType = {0}", (int)query.ProductType);

            }

            // 是否为拍卖或限时抢
            if (query.AuctionType != AuctionType.All)
            {
                builder.AppendFormat(" AND p.AuctionType = {0}", (int)query.AuctionType);
            }

            // Either price bound may be given alone. With both, the price must fall in the closed
            // range: Min 10 and Max 50 keeps prices from 10 through 50 inclusive.
            if (query.MinSalePrice.HasValue)
            {
                builder.AppendFormat(" AND p.SalePrice >= {0}", query.MinSalePrice.Value);
            }

            if (query.MaxSalePrice.HasValue)
            {
                builder.AppendFormat(" AND p.SalePrice <= {0}", query.MaxSalePrice.Value);
            }

            // Builds the same keyword OR-group as BuildUnclassifiedProductBrowseQuery, with the
            // same <= bound that lets up to SearchKeywordQuantity + 1 keywords through.
            if (query.Keywords != null && query.Keywords.Count > 0)
            {
                builder.Append(" AND ((");

                for (int i = 0; i < query.Keywords.Count && i <= context.SiteSettings.SearchKeywordQuantity; i++)
                {
                    string key = dataHelper.CleanSearchString(query.Keywords[i]).ToLower(CultureInfo.InvariantCulture);

                    key = key.Length > context.SiteSettings.SearchKeywordLength ? key.Substring(0, context.SiteSettings.SearchKeywordLength) : key;

                    builder.AppendFormat("LOWER(p.ProductName) LIKE '%{0}%'", EscapeSqlLiteral(key));

                    builder.Append(i + 1 < query.Keywords.Count && i + 1 <= context.SiteSettings.SearchKeywordQuantity ? ") OR (" : "))");
                }
            }

            // Any CategoryId value, including 0, adds the category test and the UNION.
            // BuildUnclassifiedProductBrowseQuery, by contrast, needs a positive id.
            if (query.CategoryId.HasValue)
            {
                builder.Append(" AND (p.CategoryId = @CategoryId");
                builder.Append(" OR ");
                builder.Append(" p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");
                // Every filter appended before UNION belongs to the first SELECT only. The second
                // SELECT has its own WHERE with just the category test. UNION also drops rows that
                // are identical in every column.
                builder.Append(" UNION ");
                // Each column is read by a correlated subquery on ProductId. This gives the second
                // SELECT the same twelve columns, in the same order, as the first, which UNION
                // requires.
                builder.Append(" SELECT pec.ProductId,");
                builder.Append(" (SELECT ProductName FROM Lanvoza_Products WHERE ProductId = pec.ProductId) as ProductName,");
                builder.Append(" (SELECT SKU FROM Lanvoza_Products WHERE ProductId = pec.ProductId) as SKU,");
                builder.Append(" (SELECT AddedDate FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS AddedDate,");
                builder.Append(" (SELECT SalePrice FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS SalePrice,");
                builder.Append(" (SELECT Stock FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Stock,");
                builder.Append(" (SELECT Recommended FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Recommended,");
                builder.Append(" (SELECT Latest FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Latest,");
                builder.Append(" (SELECT Hotsale FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Hotsale,");
                builder.Append(" (SELECT SpecialOffer FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS SpecialOffer,");
                builder.Append(" (SELECT VistiCounts FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS VistiCounts,");
                builder.Append(" (SELECT ReviewCounts FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS ReviewCounts ");
                builder.Append(" FROM Lanvoza_ProductExtendCategories pec");
                builder.Append(" WHERE (pec.CategoryId = @CategoryId");
                builder.Append(" OR ");
                builder.Append(" pec.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");

            }

            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY p.{0} {1}", QuoteSortColumn(dataHelper.CleanSearchString(query.Page.SortBy)), SortDirection(query.Page.SortOrder));
            }

            return builder.ToString();
        }

        #endregion

        #region 用户

        public static string BuildManagerQuery(ManagerQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            // The cleaned values are stored back on the query object, so the empty test below and
            // the later @SearchText binding both see the cleaned text.
            query.SearchText = dataHelper.CleanSearchString(query.SearchText);
            query.SortBy = dataHelper.CleanSearchString(query.SortBy);
            query.SortOrder = dataHelper.CleanSearchString(query.SortOrder);

            StringBuilder builder = new StringBuilder();

            // The batch starts by setting READ UNCOMMITTED, so the SELECT that follows can read
            // rows that other transactions have not yet committed.
            builder.Append("SET Transaction Isolation Level Read UNCOMMITTED ");
            builder.Append(" SELECT P.hi_UserId From vw_Users_FullUser P ");
            builder.Append(" where 1 = 1 ");

            // UserStatus.All adds no status test. Any other status is compared as its integer
            // value.
            if (query.Status != UserStatus.All)
            {
                builder.AppendFormat(" and hi_UserAccountStatus = {0}", (int)query.Status);
            }

            // Keeps only users with more than two rows in aspnet_UsersInRoles. A user with exactly
            // two role rows is left out.
            builder.Append(" AND (SELECT COUNT(*) FROM aspnet_UsersInRoles WHERE UserId = P.UserId) > 2");

            // Guid.Empty means no role filter. Otherwise the Guid's string form is quoted, and the
            // user must have a role row with that RoleId.
            if (query.RoleId != Guid.Empty)
            {
                builder.AppendFormat(" and Exists(SELECT aUR.RoleId FROM aspnet_UsersInRoles aUR WHERE aUR.UserId = P.UserId AND aUR.RoleId = '{0}') ", query.RoleId.ToString());
            }

            // Unless hidden users are asked for, only rows with EnableDisplayInMemberList = 1 are
            // kept.
            if (!query.IncludeHiddenUsers)
            {
                builder.Append(" and EnableDisplayInMemberList = 1 ");
            }

            // An empty search becomes the single pattern %, which LIKE matches against any
            // non-null value, so the text test filters out only NULL columns. Otherwise ann
            // becomes %ann% for a substring match.
            if (string.IsNullOrEmpty(query.SearchText))
            {
                query.SearchText = "%";
            }
            else
            {
                query.SearchText = "%" + query.SearchText + "%";
            }
            // The branches are tried from three flags down to one, and the first combination that
            // fits wins. With no flag set, the search falls back to UserName, the same as
            // SearchUsername alone. Every branch uses the one @SearchText parameter.
            if (query.SearchUsername && query.SearchEmail && query.SearchRealname)
            { // 搜索用户名，邮箱和真实名字
                builder.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText OR RealName LIKE @SearchText) ");
            }
            else if (query.SearchUsername && query.SearchEmail)
            { // 搜索用户名和邮箱
                builder.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText ) ");
            }
            else if (query.SearchEmail && query.SearchRealname)
            { // 搜索邮箱和真实名字
                builder.Append(" and ( Email LIKE @SearchText OR RealName LIKE @SearchText ) ");
            }
            else if (query.SearchUsername && query.SearchRealname)
            { // 搜索用户名和真实名字
                builder.Append(" and ( UserName LIKE @SearchText OR RealName LIKE @SearchText ) ");
            }
            else if (query.SearchUsername)
            {
                builder.Append(" and UserName LIKE @SearchText ");
            }
            else if (query.SearchEmail)
            {
                builder.Append(" and Email LIKE @SearchText ");
            }
            else if (query.SearchRealname)
            {
                builder.Append(" and RealName LIKE @SearchText ");
            }
            else
            {
                builder.Append(" and UserName LIKE @SearchText ");
            }
            // DateComparerString chooses <, = or > against CreateDate. The date passes through
            // SQLHelper's date and format helpers before it is quoted.
            if (query.HasJoinedDate)
            {
                builder.AppendFormat(" and CreateDate {0} '{1}' ", DateComparerString(query.JoinedDateComparer), SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.JoinedDate)));
            }
            // ORDER BY uses the bracketed column with no table alias. DESC is added only when
            // SortOrder equals desc, ignoring case; any other value leaves the default ascending
            // order.
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0}", QuoteSortColumn(query.SortBy));
                if (string.Compare(query.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    builder.Append(" DESC");
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Has the same shape as BuildManagerQuery but has no filter that requires query.RoleId.
        /// Instead it removes users who already hold that role and users in the role named
        /// SystemAdministrator. It rewrites SearchText, SortBy and SortOrder on the query object in
        /// the same way before building.
        /// </summary>
        public static string BuildUserInRoleManagerQuery(ManagerQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            query.SearchText = dataHelper.CleanSearchString(query.SearchText);
            query.SortBy = dataHelper.CleanSearchString(query.SortBy);
            query.SortOrder = dataHelper.CleanSearchString(query.SortOrder);

            StringBuilder builder = new StringBuilder();

            builder.Append("SET Transaction Isolation Level Read UNCOMMITTED ");
            builder.Append(" SELECT P.hi_UserId From vw_Users_FullUser P ");
            builder.Append(" where 1 = 1 ");

            if (query.Status != UserStatus.All)
            {
                builder.AppendFormat(" and hi_UserAccountStatus = {0}", (int)query.Status);
            }

            // Applies the same more-than-two role rows rule as BuildManagerQuery.
            builder.Append(" AND (SELECT COUNT(*) FROM aspnet_UsersInRoles WHERE UserId = P.UserId) > 2");

            if (!query.IncludeHiddenUsers)
            {
                builder.Append(" and EnableDisplayInMemberList = 1 ");
            }
            // The administrator role is found by name through aspnet_Roles, so this exclusion
            // follows whatever RoleId that name has in the database.
            builder.Append(" and UserId NOT IN(SELECT UserId FROM aspnet_UsersInRoles WHERE RoleId = (SELECT RoleId FROM aspnet_Roles WHERE RoleName='SystemAdministrator'))");
            // RoleId is written here in every case, including Guid.Empty, as a quoted Guid string.
            builder.AppendFormat(" and UserID NOT IN (SELECT UserId FROM aspnet_UsersInRoles WHERE RoleId ='{0}')", query.RoleId);
            if (string.IsNullOrEmpty(query.SearchText))
            {
                query.SearchText = "%";
            }
            else
            {
                query.SearchText = "%" + query.SearchText + "%";
            }
            // Field selection follows the same order and the same UserName fallback as
            // BuildManagerQuery.
            if (query.SearchUsername && query.SearchEmail && query.SearchRealname)
            { // 搜索用户名，邮箱和真实名字
                builder.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText OR RealName LIKE @SearchText) ");
            }
            else if (query.SearchUsername && query.SearchEmail)
            { // 搜索用户名和邮箱
                builder.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText ) ");
            }
            else if (query.SearchEmail && query.SearchRealname)
            { // 搜索邮箱和真实名字
                builder.Append(" and ( Email LIKE @SearchText OR RealName LIKE @SearchText ) ");
            }
            else if (query.SearchUsername && query.SearchRealname)
            { // 搜索用户名和真实名字
                builder.Append(" and ( UserName LIKE @SearchText OR RealName LIKE @SearchText ) ");
            }
            else if (query.SearchUsername)
            {
                builder.Append(" and UserName LIKE @SearchText ");
            }
            else if (query.SearchEmail)
            {
                builder.Append(" and Email LIKE @SearchText ");
            }
            else if (query.SearchRealname)
            {
                builder.Append(" and RealName LIKE @SearchText ");
            }
            else
            {
                builder.Append(" and UserName LIKE @SearchText ");
            }
            if (query.HasJoinedDate)
            {
                builder.AppendFormat(" and CreateDate {0} '{1}' ", DateComparerString(query.JoinedDateComparer), SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.JoinedDate)));
            }
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0}", QuoteSortColumn(query.SortBy));
                if (string.Compare(query.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    builder.Append(" DESC");
                }
            }

            return builder.ToString();
        }

        public static string BuildAgentQuery(AgentQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            query.SearchText = dataHelper.CleanSearchString(query.SearchText);
            query.SortBy = dataHelper.CleanSearchString(query.SortBy);
            query.SortOrder = dataHelper.CleanSearchString(query.SortOrder);

            StringBuilder builder = new StringBuilder();

            builder.Append("SET Transaction Isolation Level Read UNCOMMITTED ");
            builder.Append(" SELECT P.hi_UserId From vw_Users_FullUserAgent P ");
            builder.Append(" where 1 = 1 ");

            if (query.Status != UserStatus.All)
            {
                builder.AppendFormat(" and hi_UserAccountStatus = {0}", (int)query.Status);
            }
            // A positive AgentialRankId selects that one rank. Zero or a negative value falls back
            // to AgentRank > 0, which keeps any row with a positive rank.
            if (query.AgentialRankId > 0)
            {
                builder.AppendFormat(" AND AgentRank = {0}", query.AgentialRankId);
            }
            else
            {
                builder.Append(" AND AgentRank > 0");
            }
            // Empty text becomes %; otherwise the cleaned text is wrapped in % and stored back for
            // binding @SearchText.
            if (string.IsNullOrEmpty(query.SearchText))
            {
                query.SearchText = "%";
            }
            else
            {
                query.SearchText = "%" + query.SearchText + "%";
            }
            if (query.SearchUsername && query.SearchEmail && query.SearchRealname)
            { // 搜索用户名，邮箱和真实名字
                builder.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText OR RealName LIKE @SearchText) ");
            }
            else if (query.SearchUsername && query.SearchEmail)
            { // 搜索用户名和邮箱
                builder.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText ) ");
            }
            else if (query.SearchEmail && query.SearchRealname)
            { // 搜索邮箱和真实名字
                builder.Append(" and ( Email LIKE @SearchText OR RealName LIKE @SearchText ) ");
            }
            else if (query.SearchUsername && query.SearchRealname)
            { // 搜索用户名和真实名字
                builder.Append(" and ( UserName LIKE @SearchText OR RealName LIKE @SearchText ) ");
            }
            else if (query.SearchUsername)
            {
                builder.Append(" and UserName LIKE @SearchText ");
            }
            else if (query.SearchEmail)
            {
                builder.Append(" and Email LIKE @SearchText ");
            }
            else if (query.SearchRealname)
            {
                builder.Append(" and RealName LIKE @SearchText ");
            }
            else
            {
                builder.Append(" and UserName LIKE @SearchText ");
            }
            // Applies the join-date test the same way as in the manager queries, with the same
            // comparer mapping.
            if (query.HasJoinedDate)
            {
                builder.AppendFormat(" and CreateDate {0} '{1}' ", DateComparerString(query.JoinedDateComparer), SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.JoinedDate)));
            }
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0}", QuoteSortColumn(query.SortBy));
                if (string.Compare(query.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    builder.Append(" DESC");
                }
            }

            return builder.ToString();
        }

        #endregion
        /// <summary>
        /// 供其他后台页面通过用户名查找用户的SQL
        /// </summary>
        public static string BuildUserQuery(string keywords, DataHelperProvider dataHelper)
        {
            // Only dataHelper is checked here, because keywords may be null or empty; in that case
            // both halves of the UNION return every user id.
            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder builder = new StringBuilder();

            // The READ UNCOMMITTED setting runs in the same batch, ahead of both SELECTs.
            builder.Append("SET Transaction Isolation Level Read UNCOMMITTED ");
            builder.Append("Select up.UserId FROM vw_Users_FullUserAgent up ");
            // keywords is not passed through CleanSearchString. It is only wrapped in % and
            // quote-escaped, so ann becomes the pattern '%ann%'.
            if (!string.IsNullOrEmpty(keywords))
            {
                // The wrapped value is stored back in keywords, so the second half of the UNION
                // uses the same pattern without wrapping it again.
                keywords = "%" + keywords + "%";
                builder.AppendFormat(" Where up.UserName LIKE '{0}'", EscapeSqlLiteral(keywords));
            }
            // UNION merges agent and member user ids and drops any id that appears in both views.
            builder.Append(" UNION Select up.UserId FROM vw_Users_FullUserMember up ");
            if (!string.IsNullOrEmpty(keywords))
            {
                builder.AppendFormat(" Where up.UserName LIKE '{0}'", EscapeSqlLiteral(keywords));
            }

            return builder.ToString();
        }

        /// <summary>
        /// 构造客户一览表查询语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildCustomerLookupListQuery(CustomerLookupListQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            // The sort values are cleaned and stored back on query.Page before they are used
            // below.
            query.Page.SortBy = dataHelper.CleanSearchString(query.Page.SortBy);
            query.Page.SortOrder = dataHelper.CleanSearchString(query.Page.SortOrder);

            StringBuilder builder = new StringBuilder();

            // No space follows this setting; the SELECT text below starts with a space, which
            // keeps the two statements apart.
            builder.Append("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
            builder.Append(" SELECT O.CLListId FROM Lanvoza_Options O WHERE 1 = 1");

            // A CategoryId of 0 or less adds no category filter.
            if (query.CategoryId > 0)
            {
                builder.AppendFormat(" AND CategoryId = {0}", query.CategoryId);
            }

            // The list name is quote-escaped but not cleaned, then matched as a substring of Name.
            if (!string.IsNullOrEmpty(query.LookupListName))
            {
                builder.AppendFormat(" AND Name LIKE '%{0}%'", EscapeSqlLiteral(query.LookupListName));
            }

            // The bracketed column has no alias, and DESC is written only for desc in any letter
            // case.
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0}", QuoteSortColumn(query.Page.SortBy));
                if (string.Compare(query.Page.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    builder.Append(" DESC");
                }
            }

            return builder.ToString();
        }
        /// <summary>
        /// 构造客户绑定的商品查询语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildProductLookuplistPricesQuery(ProductQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            HiContext context = HiContext.Current;
            StringBuilder builder = new StringBuilder();

            // The inner joins keep only products that have a ProductOptions row whose option list
            // and option item both exist, and whose item belongs to that list (clli.CLListId =
            // cll.CLListId). DISTINCT collapses rows that come out identical.
            builder.Append("SELECT DISTINCT p.ProductId, p.ProductName, p.SKU, pll.CLListId, pll.CLLItemId, pll.SalePrice, pll.ParticipateInDiscount, pll.Description FROM Lanvoza_Products p")
                .Append(" INNER JOIN Lanvoza_ProductOptions pll ON p.ProductId = pll.ProductId")
                .Append(" INNER JOIN Lanvoza_Options cll ON cll.CLListId = pll.CLListId")
                .Append(" INNER JOIN Lanvoza_OptionItems clli ON clli.CLLItemId = pll.CLLItemId AND clli.CLListId = cll.CLListId");

            builder.Append(" WHERE p.Deleted = 0");
            // Upselling is written as 1 or 0, so each call lists only one of the two groups.
            builder.AppendFormat(" AND p.Upselling = {0}", (query.Upselling ? 1 : 0));

            if (!string.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
            {
                string key = dataHelper.CleanSearchString(query.SKU).ToLower(CultureInfo.InvariantCulture);

                key = key.Length > context.SiteSettings.SearchKeywordLength ? key.Substring(0, context.SiteSettings.SearchKeywordLength) : key;

                builder.AppendFormat(" AND LOWER(p.SKU) LIKE '%{0}%'", EscapeSqlLiteral(key));
            }

            // A comparison on a null nullable value is false, so BrandId > 0 already skips a
            // missing brand. Unlike BuildProductBrowseQuery, a brand id of 0 or less adds no
            // filter here.
            if (query.BrandId > 0 && query.BrandId.HasValue)
            {
                builder.AppendFormat(" AND p.BrandId = {0}", query.BrandId);
            }

            // 商品类型
            if (query.ProductType != ProductType.All)
            {
                builder.AppendFormat(" AND p.ProductType = {0}", (int)query.ProductType);

            }

            // 是否为拍卖或限时抢
            if (query.AuctionType != AuctionType.All)
            {
                builder.AppendFormat(" AND p.AuctionType = {0}", (int)query.AuctionType);
            }

            // Price bounds are added only when they restrict something. A minimum of 0 or less and
            // a maximum of 999999999 or more add no condition. For example, Min 0 and Max 500
            // writes only SalePrice <= 500.
            if (query.MinSalePrice > 0 && query.MinSalePrice.HasValue)
            {
                builder.AppendFormat(" AND p.SalePrice >= {0}", query.MinSalePrice);
            }

            if (query.MaxSalePrice < 999999999 && query.MaxSalePrice.HasValue)
            {
                builder.AppendFormat(" AND p.SalePrice <= {0}", query.MaxSalePrice);
            }

            // Builds the same keyword OR-group as the other product queries, matched against the
            // product name.
            if (query.Keywords != null && query.Keywords.Count > 0)
            {
                builder.Append(" AND ((");

                for (int i = 0; i < query.Keywords.Count && i <= context.SiteSettings.SearchKeywordQuantity; i++)
                {
                    string key = dataHelper.CleanSearchString(query.Keywords[i]).ToLower(CultureInfo.InvariantCulture);

                    key = key.Length > context.SiteSettings.SearchKeywordLength ? key.Substring(0, context.SiteSettings.SearchKeywordLength) : key;

                    builder.AppendFormat("LOWER(p.ProductName) LIKE '%{0}%'", EscapeSqlLiteral(key));

                    builder.Append(i + 1 < query.Keywords.Count && i + 1 <= context.SiteSettings.SearchKeywordQuantity ? ") OR (" : "))");
                }
            }

            // 如果分类Id大于0，则具体到某个分类下
            if (query.CategoryId > 0 && query.CategoryId.HasValue)
            {
                // Only a positive CategoryId adds the category test and the UNION. @CategoryId and
                // @Path must then be bound.
                builder.Append(" AND (p.CategoryId = @CategoryId");
                builder.Append(" OR ");
                builder.Append("p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");
                // The second SELECT repeats the three option joins, starting from the
                // extension-category table. It reads ProductName and SKU by correlated subquery,
                // giving the same eight columns in the same order as the first SELECT.
                builder.Append(" UNION ");
                builder.Append(" SELECT pec.ProductId,");
                builder.Append(" (SELECT ProductName FROM Lanvoza_Products WHERE ProductId = pec.ProductId) as ProductName,");
                builder.Append(" (SELECT SKU FROM Lanvoza_Products WHERE ProductId = pec.ProductId) as SKU,");
                builder.Append(" pll.CLListId AS CLListId,");
                builder.Append(" pll.CLLItemId AS CLLItemId,");
                builder.Append(" pll.SalePrice AS SalePrice,");
                builder.Append(" pll.ParticipateInDiscount as ParticipateInDiscount,");
                builder.Append(" pll.Description AS Description");
                builder.Append(" FROM Lanvoza_ProductExtendCategories pec")
                    .Append(" INNER JOIN Lanvoza_ProductOptions pll ON pec.ProductId = pll.ProductId")
                    .Append(" INNER JOIN Lanvoza_Options cll ON cll.CLListId = pll.CLListId")
                    .Append(" INNER JOIN Lanvoza_OptionItems clli ON clli.CLLItemId = pll.CLLItemId AND clli.CLListId = cll.CLListId");
                // This WHERE belongs only to the second SELECT, so it repeats the category test
                // against pec.CategoryId.
                builder.Append(" WHERE (pec.CategoryId = @CategoryId");
                builder.Append(" OR ");
                builder.Append(" pec.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");
            }

            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY p.{0} {1}", QuoteSortColumn(dataHelper.CleanSearchString(query.Page.SortBy)), SortDirection(query.Page.SortOrder));
            }

            return builder.ToString();
        }
        /// <summary>
        /// 构造充值卡查询语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildGiftCardQuery(GiftCardQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            // The sort values are cleaned and written back on query.Page before the ORDER BY uses
            // them.
            query.Page.SortBy = dataHelper.CleanSearchString(query.Page.SortBy);
            query.Page.SortOrder = dataHelper.CleanSearchString(query.Page.SortOrder);

            StringBuilder builder = new StringBuilder();

            builder.Append(" SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
            // The inner join keeps only cards whose GiftId exists in Lanvoza_Gifts.
            builder.Append(" SELECT r.CardId from Lanvoza_Gifts_RechargeableCard r INNER JOIN Lanvoza_Gifts g ON g.GiftId = r.GiftId WHere 1 = 1");
            // A GiftId of 0 lists cards for every gift.
            if (query.GiftId != 0)
            {
                builder.AppendFormat(" AND  r.GiftId={0}", query.GiftId);
            }
            // WarehousingTime is a lower bound and DueTime an upper bound, and each can be set
            // alone. With both set, a card must have been stored on or after the first and be due
            // on or before the second.
            if (query.WarehousingTime != null)
            {
                builder.AppendFormat(" AND r.WarehousingTime >= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.WarehousingTime.Value)));
            }
            if (query.DueTime != null)
            {
                builder.AppendFormat(" AND r.DueTime <= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.DueTime.Value)));
            }
            // The bracketed column has no alias, and DESC follows only for desc in any letter
            // case.
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0}", QuoteSortColumn(query.Page.SortBy));
                if (string.Compare(query.Page.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    builder.Append(" DESC");
                }
            }

            return builder.ToString();
        }
        /// <summary>
        /// 构造虚拟库存查询语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildDigitInventory(DigitInventoryQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            query.Page.SortBy = dataHelper.CleanSearchString(query.Page.SortBy);
            query.Page.SortOrder = dataHelper.CleanSearchString(query.Page.SortOrder);

            StringBuilder builder = new StringBuilder();

            builder.Append(" SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
            // Uses the same pattern as the gift card query, over Lanvoza_RechargeableCards joined
            // to Lanvoza_Products. ProductId takes the place of GiftId, and a ProductId of 0 lists
            // cards for all products.
            builder.Append(" SELECT p.CardId from Lanvoza_RechargeableCards p INNER JOIN Lanvoza_Products g ON g.ProductId = p.ProductId WHere 1 = 1");
            if (query.ProductId != 0)
            {
                builder.AppendFormat(" AND  p.ProductId={0}", query.ProductId);
            }
            // The storage and due dates form an inclusive window, and each bound is optional.
            if (query.WarehousingTime != null)
            {
                builder.AppendFormat(" AND p.WarehousingTime >= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.WarehousingTime.Value)));
            }
            if (query.DueTime != null)
            {
                builder.AppendFormat(" AND p.DueTime <= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.DueTime.Value)));
            }
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0}", QuoteSortColumn(query.Page.SortBy));
                if (string.Compare(query.Page.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    builder.Append(" DESC");
                }
            }

            return builder.ToString();
        }
        /// <summary>
        /// 构造促销活动查询语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildPromoteSale(PromoteSalesQuery query, bool isOver, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder builder = new StringBuilder();

            builder.Append(" SELECT ActivityId FROM Lanvoza_PromoteSales WHERE 1 = 1");
            // The name filter is always written. A null Name escapes to null, which AppendFormat
            // writes as an empty string, giving LIKE '%%', which matches any non-null name.
            builder.AppendFormat(" AND Name LIKE '%{0}%'", EscapeSqlLiteral(query.Name));
            // PromoteType.All adds no type filter; other types are compared as integers.
            if (query.PromoteSalesType != PromoteType.All)
            {
                builder.AppendFormat(" AND PromoteType={0}", (int)query.PromoteSalesType);
            }
            // isOver splits activities at the current UTC time. Ended activities have ClosingTime
            // before now and the rest have ClosingTime at or after now, so at any one instant an
            // activity falls in exactly one of the two lists.
            if (isOver)
            {
                builder.AppendFormat(" AND ClosingTime < '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(System.DateTime.UtcNow)));
            }
            else
            {
                builder.AppendFormat(" AND ClosingTime >= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(System.DateTime.UtcNow)));
            }

            // There is no table alias here, so the bracketed column refers to
            // Lanvoza_PromoteSales.
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0} {1}", QuoteSortColumn(dataHelper.CleanSearchString(query.Page.SortBy)), SortDirection(query.Page.SortOrder));
            }

            return builder.ToString();
        }
        /// <summary>
        /// 构造促销活动商品查询语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildPromoteProduct(PromoteSalesProductQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder builder = new StringBuilder();

            builder.Append(" SELECT ProductId FROM Lanvoza_Products WHERE 1 = 1");
            // ProductName is matched as a substring, and AuctionType is written unquoted from the
            // query object. No Deleted or Upselling test is applied.
            builder.AppendFormat(" AND ProductName LIKE '%{0}%' AND AuctionType = {1}", EscapeSqlLiteral(query.ProductName), query.AuctionType);
            // CategoryId matches only that one category, without the @Path subtree test the
            // product browse queries use.
            if (query.CategoryId != null)
            {
                builder.AppendFormat(" AND CategoryId={0}", query.CategoryId.Value);
            }

            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0} {1}", QuoteSortColumn(dataHelper.CleanSearchString(query.Page.SortBy)), SortDirection(query.Page.SortOrder));
            }
            return builder.ToString();
        }
        /// <summary>
        /// 构造优惠券查询语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="couponType"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildCoupon(CouponsQuery query, CouponType couponType, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder builder = new StringBuilder();

            builder.Append(" SELECT CouponId FROM Lanvoza_Coupons WHERE 1 = 1");
            // A null Name gives LIKE '%%', as in BuildPromoteSale.
            builder.AppendFormat(" AND Name LIKE '%{0}%'", EscapeSqlLiteral(query.Name));
            // The discount range is added only when both bounds are present; a minimum or maximum
            // on its own adds nothing. With 5 and 20, DiscountValue must lie between 5 and 20
            // inclusive.
            if (query.MaxDiscountValue != null)
            {
                if (query.MinDiscountValue != null)
                {
                    builder.AppendFormat(" AND DiscountValue >= {0} AND DiscountValue <= {1}", query.MinDiscountValue, query.MaxDiscountValue);
                }
            }
            // Coupons not yet issued have no rows in Lanvoza_CouponItems, while those in progress
            // have at least one. Both must still be open at the current UTC time.
            if (couponType == CouponType.Perceived)//即将发放的
            {
                builder.AppendFormat(" AND ClosingTime > '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(System.DateTime.UtcNow)));
                builder.Append(" AND CouponId NOT IN (SELECT CouponId FROM Lanvoza_CouponItems)");
            }
            else if (couponType == CouponType.InProgress)//正在发放的
            {
                builder.AppendFormat(" AND ClosingTime > '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(System.DateTime.UtcNow)));
                builder.Append(" AND CouponId IN (SELECT CouponId FROM Lanvoza_CouponItems)");
            }
            else if (couponType == CouponType.Over)//过期优惠券
            {
                // Expired coupons use <= now, while the two open kinds use > now, so a coupon that
                // closes exactly now counts as expired. A CouponType other than these three adds
                // no time or issue test.
                builder.AppendFormat("  AND ClosingTime <= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(System.DateTime.UtcNow)));
            }
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0} {1}", QuoteSortColumn(dataHelper.CleanSearchString(query.Page.SortBy)), SortDirection(query.Page.SortOrder));
            }
            return builder.ToString();
        }

        public static string BuildVotesQuery(VoteQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder builder = new StringBuilder();
            // VoteName is matched as a substring. A null VoteName gives LIKE '%%'.
            builder.AppendFormat(" SELECT VoteId FROM Lanvoza_Votes WHERE VoteName LIKE '%{0}%'", EscapeSqlLiteral(query.VoteName));
            // The sort column is cleaned and bracketed, and SortDirection gives ASC unless the
            // order is desc.
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0} {1}", QuoteSortColumn(dataHelper.CleanSearchString(query.Page.SortBy)), SortDirection(query.Page.SortOrder));
            }
            return builder.ToString();
        }
        /// <summary>
        /// 构造商品销售统计查询语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildProductSaleQuery(SaleStatisticsQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder builder = new StringBuilder();

            // The sales and profit totals add the option-list amounts, with ISNULL reading a
            // missing PLL value as 0. For example, rows with sale totals 100 and 50 and PLL values
            // NULL and 20 give 170.
            builder.Append("SELECT ProductId, SUM(ProductSaleCounts) AS ProductSaleCounts, SUM(ProductSaleTotals)+SUM(isnull(PLLSaleTotals,0)) AS ProductSaleTotals,");
            builder.Append("  SUM(ProductProfitsTotals)+SUM(isnull(PLLProfitsTotals,0))AS ProductProfitsTotals,");
            // The visit count is read per grouped ProductId by a correlated subquery on
            // Lanvoza_Products.
            builder.Append(" (SELECT VistiCounts FROM Lanvoza_Products WHERE ProductId = PS.ProductId) AS VistiCounts");
            builder.AppendFormat(" FROM vw_Products_Sales PS WHERE ProductName LIKE '%{0}%'", EscapeSqlLiteral(query.QueryKey));
            // An order counts only if it has a status-change row whose code equals the text of
            // OrderStatus.TRADE_CLOSED.
            builder.Append(" AND OrderId IN (SELECT  OrderId FROM Lanvoza_OrderStatusChanges OS WHERE  EXISTS ");
            builder.AppendFormat(" (SELECT StatusCode FROM Lanvoza_OrderStatusChanges WHERE OS.OrderId = OrderId AND StatusCode = '{0}' AND StatusCode <> '{1}'))", OrderStatus.TRADE_CLOSED.ToString(), OrderStatus.BUYER_REFUND.ToString());

            // The date bounds are checked against Lanvoza_Orders.OrderDate, each in its own
            // OrderId IN subquery, and either can be set alone.
            if (query.StartDate != null)
            {
                builder.AppendFormat(" AND OrderId IN (SELECT OrderId FROM Lanvoza_Orders WHERE OrderDate >= '{0}')", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.StartDate.Value)));
            }
            if (query.EndDate != null)
            {
                builder.AppendFormat(" AND OrderId IN (SELECT OrderId FROM Lanvoza_Orders WHERE OrderDate <= '{0}')", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.EndDate.Value)));
            }

            // HAVING keeps only products whose VistiCounts in Lanvoza_Products is not 0, so
            // grouped products with zero visits are dropped.
            builder.Append(" GROUP BY ProductId HAVING ProductId IN");
            builder.Append(" (SELECT ProductId FROM Lanvoza_Products WHERE VistiCounts <> 0)");
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0} {1}", QuoteSortColumn(dataHelper.CleanSearchString(query.Page.SortBy)), SortDirection(query.Page.SortOrder));
            }

            return builder.ToString();
        }
        /// <summary>
        /// 根据区域查询前台用户
        /// </summary>
        /// <param name="page"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildRegionsUserQuery(Pagination page, DataHelperProvider dataHelper)
        {
            if (page == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder builder = new StringBuilder();

            // The first SELECT sums users per region. A row of vw_Allregion_Users counts for
            // region r when it is r itself or its path starts with r's path followed by r's id and
            // a comma. Only regions with a non-null AreaId are listed.
            builder.Append(" SELECT r.RegionId, r.RegionName, SUM(au.UserCount) AS Usercounts,");
            // AllUserCounts is the same on every row: the row count of the agent view plus the row
            // count of the member view.
            builder.Append(" (SELECT (SELECT count(*) FROM vw_Users_FullUserAgent) + (SELECT count(*) FROM vw_Users_FullUserMember)) AS AllUserCounts ");
            builder.Append(" FROM vw_Allregion_Users au, Lanvoza_Regions r ");
            // STR pads the number with spaces, and LTRIM with RTRIM removes them. A region with
            // path '1,' and id 12 gives the pattern '1,12,%', which matches descendants whose path
            // starts that way.
            builder.Append(" WHERE (r.AreaId IS NOT NULL) AND ((au.path LIKE r.path + LTRIM(RTRIM(STR(r.RegionId))) + ',%') OR au.RegionId = r.RegionId)");
            builder.Append(" group by r.RegionId, r.RegionName ");
            // The second SELECT adds users with no region under the fixed id 0 and name '0'. UNION
            // merges it with the per-region rows.
            builder.Append(" UNION SELECT 0, '0', sum(au.Usercount) AS Usercounts,");
            builder.Append(" (SELECT (SELECT count(*) FROM vw_Users_FullUserAgent) + (SELECT count(*) FROM vw_Users_FullUserMember)) AS AllUserCounts ");
            builder.Append(" FROM vw_Allregion_Users au, Lanvoza_Regions r  ");
            builder.Append(" WHERE au.regionid IS NULL group by r.RegionId, r.RegionName");
            // The sort column applies to the whole UNION result, without an alias.
            if (!string.IsNullOrEmpty(page.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0} {1}", QuoteSortColumn(dataHelper.CleanSearchString(page.SortBy)), SortDirection(page.SortOrder));
            }
            return builder.ToString();
        }
        /// <summary>
        /// 构造用户排行统计查询语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildUserOrderQuery(SaleStatisticsQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder builder = new StringBuilder();

            // Per user, this counts orders and sums Amount plus adjusted discount, freight and pay
            // charge and OptionPrice, with each NULL read as 0. For example, Amount 100 and
            // AdjustedFreight 10 with the rest NULL add 110.
            builder.Append(" SELECT UserId, COUNT(OrderId) AS UserOrderCounts, SUM(Amount + ISNULL(AdjustedDiscount,0) + ISNULL(AdjustedFreight,0) + ISNULL(AdjustedPayCharge,0) + ISNULL(OptionPrice,0)) AS UserOrderTotals");
            // Users are chosen by a quote-escaped substring of UserName in vw_Users_FullUser.
            builder.AppendFormat(" FROM vw_Orders_Price WHERE UserId IN (SELECT hi_UserId FROM vw_Users_FullUser WHERE UserName LIKE '%{0}%')", EscapeSqlLiteral(query.QueryKey));
            // Applies the same TRADE_CLOSED status-change rule as BuildProductSaleQuery.
            builder.Append(" AND OrderId IN (SELECT  OrderId FROM Lanvoza_OrderStatusChanges OS WHERE  EXISTS ");
            builder.AppendFormat(" (SELECT StatusCode FROM Lanvoza_OrderStatusChanges WHERE OS.OrderId = OrderId AND StatusCode = '{0}' AND StatusCode <> '{1}'))", OrderStatus.TRADE_CLOSED.ToString(), OrderStatus.BUYER_REFUND.ToString());

            // Optional date bounds on Lanvoza_Orders.OrderDate, each in its own subquery.
            if (query.StartDate != null)
            {
                builder.AppendFormat(" AND OrderId IN (SELECT  OrderId FROM Lanvoza_Orders WHERE OrderDate >= '{0}')", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.StartDate.Value)));
            }
            if (query.EndDate != null)
            {
                builder.AppendFormat(" AND OrderId IN (SELECT  OrderId FROM Lanvoza_Orders WHERE OrderDate <= '{0}')", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.EndDate.Value)));
            }

            // Grouping by UserId gives one row per buyer, with COUNT and SUM taken over that
            // buyer's matching orders.
            builder.Append(" GROUP BY UserId");
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0} {1}", QuoteSortColumn(dataHelper.CleanSearchString(query.Page.SortBy)), SortDirection(query.Page.SortOrder));
            }

            return builder.ToString();
        }
        /// <summary>
        /// 构造订单查询语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildOrdersQuery(OrdersQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder builder = new StringBuilder();

            builder.AppendFormat("SELECT OrderId FROM Lanvoza_Orders WHERE 1 = 1 ");
            // IsTemporary picks temporary or regular orders, so every result belongs to exactly
            // one of the two kinds.
            if (query.IsTemporary)
            {
                builder.Append(" AND IsTemporary =1 ");
            }
            else
            {
                builder.Append(" AND IsTemporary =0 ");
            }
            // When an OrderId is given, it matches that order exactly and the whole else branch is
            // skipped. ShipTo, UserName, status, type and dates are then ignored; only the
            // IsTemporary test and sorting still apply.
            if (query.OrderId != String.Empty && query.OrderId != null)
            {
                builder.AppendFormat(" AND OrderId = '{0}'", EscapeSqlLiteral(query.OrderId));
            }
            else
            {
                // ShipTo and UserName are quote-escaped and matched as substrings.
                if (!string.IsNullOrEmpty(query.ShipTo))
                {
                    builder.AppendFormat(" AND ShipTo LIKE '%{0}%'", EscapeSqlLiteral(query.ShipTo));
                }
                if (!string.IsNullOrEmpty(query.UserName))
                {
                    builder.AppendFormat(" AND Username LIKE '%{0}%' ", EscapeSqlLiteral(query.UserName));
                }
                // The status compared is the latest change, taken as the TOP 1 row with the
                // highest JournalNumber. For an order with journal numbers 1 and 2, the code
                // written at 2 is compared. OrderStatus.AllStatus, or a temporary-order list, adds
                // no status test.
                if (query.OrderStatus != OrderStatus.AllStatus && !query.IsTemporary)
                {
                    builder.Append(" AND OrderId IN (SELECT  OrderId FROM Lanvoza_OrderStatusChanges OS WHERE");
                    builder.AppendFormat(" (SELECT TOP 1 StatusCode FROM Lanvoza_OrderStatusChanges WHERE OS.OrderId = OrderId ORDER BY JournalNumber DESC) = '{0}')", query.OrderStatus.ToString());
                }
                // OrderType.All adds no type filter; other types are compared as integers.
                if (query.OrderType != OrderType.All)
                {
                    builder.AppendFormat(" AND OrderType = {0}", (int)query.OrderType);
                }
                // Start and end dates bound OrderDate inclusively, and each is optional.
                if (query.StartDate != null)
                {
                    builder.AppendFormat(" AND OrderDate >= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.StartDate.Value)));
                }
                if (query.EndDate != null)
                {
                    builder.AppendFormat(" AND OrderDate <= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.EndDate.Value)));
                }
            }
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0} {1}", QuoteSortColumn(dataHelper.CleanSearchString(query.Page.SortBy)), SortDirection(query.Page.SortOrder));
            }

            return builder.ToString();
        }
        /// <summary>
        /// 构造商品评论查询语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildReviewsQuery(ProductQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            HiContext context = HiContext.Current;
            StringBuilder builder = new StringBuilder();

            // Uses the same product filters as BuildProductBrowseQuery but selects only ProductId,
            // with no Deleted or Upselling test and no ORDER BY.
            builder.Append("SELECT p.ProductId FROM Lanvoza_Products p WHERE 1 = 1");

            if (!string.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
            {
                string key = dataHelper.CleanSearchString(query.SKU).ToLower(CultureInfo.InvariantCulture);

                key = key.Length > context.SiteSettings.SearchKeywordLength ? key.Substring(0, context.SiteSettings.SearchKeywordLength) : key;

                builder.AppendFormat(" AND LOWER(p.SKU) LIKE '%{0}%'", EscapeSqlLiteral(key));
            }

            if (query.BrandId.HasValue)
            {
                builder.AppendFormat(" AND p.BrandId = {0}", query.BrandId.Value);
            }

            // 商品类型
            if (query.ProductType != ProductType.All)
            {
                builder.AppendFormat(" AND p.ProductType = {0}", (int)query.ProductType);

            }

            // 是否为拍卖或限时抢
            if (query.AuctionType != AuctionType.All)
            {
                builder.AppendFormat(" AND p.AuctionType = {0}", (int)query.AuctionType);
            }

            if (query.MinSalePrice.HasValue)
            {
                builder.AppendFormat(" AND p.SalePrice >= {0}", query.MinSalePrice.Value);
            }

            if (query.MaxSalePrice.HasValue)
            {
                builder.AppendFormat(" AND p.SalePrice <= {0}", query.MaxSalePrice.Value);
            }

            // Builds the same keyword OR-group as the other product queries, with the same count
            // and length limits.
            if (query.Keywords != null && query.Keywords.Count > 0)
            {
                builder.Append(" AND ((");

                for (int i = 0; i < query.Keywords.Count && i <= context.SiteSettings.SearchKeywordQuantity; i++)
                {
                    string key = dataHelper.CleanSearchString(query.Keywords[i]).ToLower(CultureInfo.InvariantCulture);

                    key = key.Length > context.SiteSettings.SearchKeywordLength ? key.Substring(0, context.SiteSettings.SearchKeywordLength) : key;

                    builder.AppendFormat("LOWER(p.ProductName) LIKE '%{0}%'", EscapeSqlLiteral(key));

                    builder.Append(i + 1 < query.Keywords.Count && i + 1 <= context.SiteSettings.SearchKeywordQuantity ? ") OR (" : "))");
                }
            }

            // Any CategoryId value adds the subtree test and a UNION with extension-category
            // product ids. Both SELECTs return the single ProductId column, and UNION drops ids
            // found in both. @CategoryId and @Path must be bound.
            if (query.CategoryId.HasValue)
            {
                builder.Append(" AND (p.CategoryId = @CategoryId");
                builder.Append(" OR ");
                builder.Append(" p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");

                builder.Append(" UNION ");
                builder.Append(" SELECT pec.ProductId");
                builder.Append(" FROM Lanvoza_ProductExtendCategories pec");
                builder.Append(" WHERE (pec.CategoryId = @CategoryId");
                builder.Append(" OR ");
                builder.Append(" pec.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");

            }

            return builder.ToString();
        }
        /// <summary>
        /// 构造商品咨询查询语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildConsultationQuery(ProductConsultationsQuery query, DataHelperProvider dataHelper)
        {
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder builder = new StringBuilder();
            // Returns one ProductId per product that has at least one consultation with a non-null
            // ReplyText and still exists in Lanvoza_Products. GROUP BY makes each id appear once.
            builder.Append(" SELECT ProductId FROM Lanvoza_ProductConsultations ");
            builder.Append(" WHERE ProductId IN (SELECT Productid FROM Lanvoza_Products)");
            builder.Append(" AND ReplyText IS NOT NULL");
            builder.Append(" GROUP BY ProductId");
            return builder.ToString();
        }
        /// <summary>
        /// Maps -1, 0 and 1 to &lt;, = and &gt;; any other value, such as 5, falls back to =. The
        /// user queries place the result between CreateDate and the quoted date, so 1 keeps users
        /// created after that date.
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
        /// Doubles every single quote so the value can sit inside a quoted SQL literal: O'Brien
        /// becomes O''Brien. Null stays null, and AppendFormat writes that as nothing. % and _ are
        /// left unchanged, so they still act as LIKE wildcards.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Trims the name, doubles any ], and wraps the result in brackets so it is read as one
        /// identifier. Name becomes [Name] and a]b becomes [a]]b]. Null or blank input gives [].
        /// </summary>
        private static string QuoteSortColumn(string column)
        {
            return "[" + (column ?? string.Empty).Trim().Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Returns DESC only for desc in any letter case after trimming, so ' Desc ' gives DESC.
        /// Null, empty, asc or any other text gives ASC.
        /// </summary>
        private static string SortDirection(string sortOrder)
        {
            return string.Compare((sortOrder ?? string.Empty).Trim(), "desc", true, CultureInfo.InvariantCulture) == 0 ? "DESC" : "ASC";
        }
    }
}
