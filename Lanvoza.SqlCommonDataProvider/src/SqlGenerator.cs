/*
 * Builds SQL text for product, member, manager, favorite, review, consultation, balance,
 * price-template and deduction searches, and returns it as a string for the caller to run. Each
 * Build method appends a fixed SELECT, then adds one condition for each filter the query object
 * sets, then an optional ORDER BY. Free text goes through the given DataHelperProvider's
 * CleanSearchString, and dates go through SQLHelper, before being placed in the text. Some scripts
 * leave named parameters (@CategoryId, @Path, @SearchText) that the caller binds, and the member
 * and manager builders write the @SearchText pattern back into the query object, so the caller
 * must read it after the call. The private helpers at the end bracket sort column names and map
 * sort direction and date comparison codes to SQL tokens.
 */
namespace Lanvoza.SqlCommonDataProvider
{
    using Lanvoza.SystemServices;
    using UserStatus = Lanvoza.SystemServices.UserAccountStatus;
    using ManagerQuery = Lanvoza.Common.ManagerQuery;
    using Lanvoza.CoreService.Data;
    using Lanvoza.Common;
    using System;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Sql脚本生成器
    /// </summary>
    public sealed class SqlGenerator
    {
        /// <summary>
        /// Every member is static, so the private constructor means no instance of the class is
        /// ever created.
        /// </summary>
        private SqlGenerator()
        {
        }

        /// <summary>
        /// 生成前台商品浏览搜索的查询脚本
        /// </summary>
        /// <param name="query">商品查询条件</param>
        /// <param name="dataHelper">数据库助手（防注入处理）</param>
        /// <returns>用于前台浏览搜索的语法</returns>
        public static string BuildProductBrowseQuery(ProductQuery query, DataHelperProvider dataHelper)
        {
            // Only query is checked for null; dataHelper is first used when a SKU, keyword or sort
            // column is present, and HiContext.Current is read for keyword length and count
            // limits. When CategoryId is set, the returned text contains @CategoryId and @Path,
            // which the caller must bind.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            // The site settings on this context supply SearchKeywordLength and
            // SearchKeywordQuantity, which cap each keyword's length and the number of keywords.
            HiContext context = HiContext.Current;
            StringBuilder spBuilder;
            int i;
            string keyword;

            spBuilder = new StringBuilder();
            // Deleted rows are excluded in every case, before any optional filter is added.
            spBuilder.Append("SELECT p.ProductId, p.ProductName, p.SKU, p.AddedDate, p.SalePrice, p.Stock, p.Recommended, p.Latest, p.Hotsale, p.SpecialOffer, p.VistiCounts, p.ReviewCounts FROM Lanvoza_Products p WHERE p.Deleted = 0");

            // This condition is always added, so a query with Upselling false returns only rows
            // where Upselling is 0, not rows of both kinds.
            spBuilder.AppendFormat(" AND p.Upselling = {0}", query.Upselling ? 1 : 0);
            if (!String.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
            {
                // The SKU must match exactly, with both sides lowercased; ToLower uses the
                // invariant culture, so the result does not depend on the server's culture.
                spBuilder.AppendFormat(" AND LOWER(p.SKU) = '{0}'", dataHelper.CleanSearchString(query.SKU).ToLower(CultureInfo.InvariantCulture));
            }

            if (query.BrandId.HasValue)
            {
                spBuilder.AppendFormat(" AND p.BrandId = {0}", query.BrandId.Value);
            }

            // ProductType.All adds no condition; any other value is compared as its integer value.
            if (query.ProductType != ProductType.All)
            {
                spBuilder.AppendFormat(" AND p.ProductType = {0}", (int)query.ProductType);
            }

            // AuctionType follows the same rule: All means no filter; otherwise the enum's integer
            // value is compared.
            if (query.AuctionType != AuctionType.All)
            {
                spBuilder.AppendFormat(" AND p.AuctionType = {0}", (int)query.AuctionType);
            }

            // The minimum and maximum prices are inclusive bounds, and each is added only when
            // set, so either end can be left open.
            if (query.MinSalePrice.HasValue)
            {
                spBuilder.AppendFormat(" AND p.SalePrice >= {0}", query.MinSalePrice.Value);
            }

            if (query.MaxSalePrice.HasValue)
            {
                spBuilder.AppendFormat(" AND p.SalePrice <= {0}", query.MaxSalePrice.Value);
            }

            if (query.Keywords != null && query.Keywords.Count > 0)
            {
                // Each keyword becomes its own parenthesized LIKE term, and the terms are joined
                // with OR. For example, keywords "Red" and "Shoe" give " AND
                // ((LOWER(p.ProductName) LIKE '%red%') OR (LOWER(p.ProductName) LIKE '%shoe%'))".
                spBuilder.Append(" AND ((");
                // The loop runs while i is at most SearchKeywordQuantity, so with a quantity of 2
                // and five keywords, indexes 0, 1 and 2 are used and three terms are written. The
                // separator test on the last used index then closes the group with "))".
                for (i = 0; i < query.Keywords.Count && i <= context.SiteSettings.SearchKeywordQuantity; i++)
                {
                    // A null keyword becomes empty, which gives LIKE '%%' and matches any non-null
                    // name.
                    keyword = query.Keywords[i] ?? string.Empty;
                    // Each keyword is cut to SearchKeywordLength characters before cleaning; with
                    // a limit of 10, "waterproofboots" becomes "waterproof".
                    keyword = (keyword.Length <= context.SiteSettings.SearchKeywordLength) ? keyword : keyword.Substring(0, context.SiteSettings.SearchKeywordLength);
                    keyword = dataHelper.CleanSearchString(keyword).ToLower(CultureInfo.InvariantCulture);
                    spBuilder.AppendFormat("LOWER(p.ProductName) LIKE '%{0}%'", keyword);
                    spBuilder.Append((i + 1 < query.Keywords.Count && i + 1 <= context.SiteSettings.SearchKeywordQuantity) ? ") OR (" : "))");
                }
            }

            if (query.CategoryId.HasValue)
            {
                // The category condition matches the category itself or any category whose Path
                // starts with the given @Path, so subcategories are included.
                spBuilder.Append(" AND (p.CategoryId = @CategoryId");
                spBuilder.Append(" OR ");
                spBuilder.Append(" p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");
                // The UNION adds products linked to the category through
                // Lanvoza_ProductExtendCategories, and UNION drops rows already returned by the
                // first SELECT. The filters added earlier apply only to the first SELECT; this
                // branch reads each column from Lanvoza_Products by ProductId.
                spBuilder.Append(" UNION ");
                spBuilder.Append(" SELECT pec.ProductId,");
                spBuilder.Append(" (SELECT ProductName FROM Lanvoza_Products WHERE ProductId = pec.ProductId) as ProductName,");
                spBuilder.Append(" (SELECT SKU FROM Lanvoza_Products WHERE ProductId = pec.ProductId) as SKU,");
                spBuilder.Append(" (SELECT AddedDate FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS AddedDate,");
                spBuilder.Append(" (SELECT SalePrice FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS SalePrice,");
                spBuilder.Append(" (SELECT Stock FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Stock,");
                spBuilder.Append(" (SELECT Recommended FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Recommended,");
                spBuilder.Append(" (SELECT Latest FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Latest,");
                spBuilder.Append(" (SELECT Hotsale FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Hotsale,");
                spBuilder.Append(" (SELECT SpecialOffer FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS SpecialOffer,");
                spBuilder.Append(" (SELECT VistiCounts FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS VistiCounts,");
                spBuilder.Append(" (SELECT ReviewCounts FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS ReviewCounts ");
                spBuilder.Append(" FROM Lanvoza_ProductExtendCategories pec");
                spBuilder.Append(" WHERE (pec.CategoryId = @CategoryId");
                spBuilder.Append(" OR ");
                spBuilder.Append(" pec.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");
                // In this branch, only the Deleted flag and the same Upselling value are checked,
                // through the ProductId IN subquery.
                spBuilder.AppendFormat(" AND pec.ProductId IN (SELECT ProductId FROM Lanvoza_Products WHERE Deleted = 0 AND Upselling = {0})", query.Upselling ? 1 : 0);
            }

            // No ORDER BY is added when SortBy is empty. Otherwise the cleaned column is bracketed
            // by QuoteSortColumn and given an explicit ASC or DESC.
            if (!String.IsNullOrEmpty(query.Page.SortBy))
            {
                // For example, SortBy "SalePrice" with SortOrder "desc" appends " ORDER BY
                // p.[SalePrice] DESC"; any SortOrder other than desc gives ASC.
                spBuilder.AppendFormat(" ORDER BY p.{0} {1}", SqlGenerator.QuoteSortColumn(dataHelper.CleanSearchString(query.Page.SortBy)), SqlGenerator.SortDirection(dataHelper.CleanSearchString(query.Page.SortOrder)));
            }

            return spBuilder.ToString();
        }

        /// <summary>
        /// 生成商品管理中的搜索脚本
        /// </summary>
        /// <param name="query">商品查询条件</param>
        /// <param name="dataHelper">数据库助手（防注入处理）</param>
        /// <returns>用于商品管理浏览搜索的语法</returns>
        public static string BuildProductOrderQuery(ProductQuery query, DataHelperProvider dataHelper)
        {
            // This has the same structure as BuildProductBrowseQuery, with these differences:
            // Upselling is fixed to 1, auction-only products are always excluded, the SKU is
            // matched as a substring, and there is no AuctionType filter from the query.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            HiContext context = HiContext.Current;
            StringBuilder spBuilder;
            int i;
            string keyword;

            //商品管理时，必须考虑 IsDeleted  的商品
            spBuilder = new StringBuilder();
            spBuilder.Append("SELECT p.ProductId, p.ProductName, p.SKU,p.AddedDate,p.SalePrice, p.Stock, p.Recommended, p.Latest, p.Hotsale, p.SpecialOffer, p.VistiCounts, p.ReviewCounts FROM Lanvoza_Products p WHERE p.Deleted = 0");
            // The condition is a literal: Upselling is always 1 here, whatever query.Upselling
            // holds.
            spBuilder.AppendFormat(" AND p.Upselling = 1", new object[0]);
            // Rows whose AuctionType equals the integer value of AuctionType.AuctionOnly are left
            // out.
            spBuilder.AppendFormat(" AND p.AuctionType != {0}", (int)AuctionType.AuctionOnly);
            if (!String.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
            {
                // The SKU is cut to SearchKeywordLength and then cleaned and lowercased, like a
                // keyword, and is matched anywhere in the lowercased SKU. For example, "ab1"
                // matches "XAB123".
                keyword = query.SKU;
                keyword = (keyword.Length <= context.SiteSettings.SearchKeywordLength) ? keyword : keyword.Substring(0, context.SiteSettings.SearchKeywordLength);
                keyword = dataHelper.CleanSearchString(keyword).ToLower(CultureInfo.InvariantCulture);
                spBuilder.AppendFormat(" AND LOWER(p.SKU) LIKE '%{0}%'", keyword);
            }

            if (query.BrandId.HasValue)
            {
                spBuilder.AppendFormat(" AND p.BrandId = {0}", query.BrandId.Value);
            }

            if (query.ProductType != ProductType.All)
            {
                spBuilder.AppendFormat(" AND p.ProductType = {0}", (int)query.ProductType);
            }

            if (query.MinSalePrice.HasValue)
            {
                spBuilder.AppendFormat(" AND p.SalePrice >= {0}", query.MinSalePrice.Value);
            }

            if (query.MaxSalePrice.HasValue)
            {
                spBuilder.AppendFormat(" AND p.SalePrice <= {0}", query.MaxSalePrice.Value);
            }

            // The keyword terms are built exactly as in the browse query: truncated, cleaned,
            // lowercased, ORed, and capped at SearchKeywordQuantity + 1 terms.
            if (query.Keywords != null && query.Keywords.Count > 0)
            {
                spBuilder.Append(" AND ((");
                for (i = 0; i < query.Keywords.Count && i <= context.SiteSettings.SearchKeywordQuantity; i++)
                {
                    keyword = query.Keywords[i] ?? string.Empty;
                    keyword = (keyword.Length <= context.SiteSettings.SearchKeywordLength) ? keyword : keyword.Substring(0, context.SiteSettings.SearchKeywordLength);
                    keyword = dataHelper.CleanSearchString(keyword).ToLower(CultureInfo.InvariantCulture);
                    spBuilder.AppendFormat("LOWER(p.ProductName) LIKE '%{0}%'", keyword);
                    spBuilder.Append((i + 1 < query.Keywords.Count && i + 1 <= context.SiteSettings.SearchKeywordQuantity) ? ") OR (" : "))");
                }
            }
            // The same category-and-subcategory condition and UNION branch as the browse query;
            // @CategoryId and @Path must be bound by the caller.
            if (query.CategoryId.HasValue)
            {
                spBuilder.Append(" AND (p.CategoryId = @CategoryId");
                spBuilder.Append(" OR ");
                spBuilder.Append(" p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");
                spBuilder.Append(" UNION ");
                spBuilder.Append(" SELECT pec.ProductId,");
                spBuilder.Append(" (SELECT ProductName FROM Lanvoza_Products WHERE ProductId = pec.ProductId) as ProductName,");
                spBuilder.Append(" (SELECT SKU FROM Lanvoza_Products WHERE ProductId = pec.ProductId) as SKU,");
                spBuilder.Append(" (SELECT AddedDate FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS AddedDate,");
                spBuilder.Append(" (SELECT SalePrice FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS SalePrice,");
                spBuilder.Append(" (SELECT Stock FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Stock,");
                spBuilder.Append(" (SELECT Recommended FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Recommended,");
                spBuilder.Append(" (SELECT Latest FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Latest,");
                spBuilder.Append(" (SELECT Hotsale FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Hotsale,");
                spBuilder.Append(" (SELECT SpecialOffer FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS SpecialOffer,");
                spBuilder.Append(" (SELECT VistiCounts FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS VistiCounts,");
                spBuilder.Append(" (SELECT ReviewCounts FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS ReviewCounts ");
                spBuilder.Append(" FROM Lanvoza_ProductExtendCategories pec");
                spBuilder.Append(" WHERE (pec.CategoryId = @CategoryId");
                spBuilder.Append(" OR ");
                // This branch ends with only the category condition, so unlike the browse query it
                // adds no Deleted or Upselling check on the extended-category rows.
                spBuilder.Append(" pec.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");
            }

            // The sort is handled the same way as in the browse query: a bracketed column under
            // the p alias with an explicit ASC or DESC.
            if (!String.IsNullOrEmpty(query.Page.SortBy))
            {
                spBuilder.AppendFormat(" ORDER BY p.{0} {1}", SqlGenerator.QuoteSortColumn(dataHelper.CleanSearchString(query.Page.SortBy)), SqlGenerator.SortDirection(dataHelper.CleanSearchString(query.Page.SortOrder)));
            }

            return spBuilder.ToString();
        }

        /// <summary>
        /// 生成前台用户搜索的查询脚本
        /// </summary>
        /// <param name="query">用户查询条件</param>
        /// <param name="dataHelper">数据库助手（防注入处理）</param>
        /// <returns>用于前台用户搜索的语法</returns>
        public static string BuildMemberQuery(MemberQuery query, DataHelperProvider dataHelper)
        {
            // Both arguments are required. The method rewrites SearchText, SortBy and SortOrder on
            // the query object, so after the call query.SearchText holds the LIKE pattern that the
            // caller binds to @SearchText.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            // Cleaning is done before any use, and the cleaned values are stored back on the
            // query.
            query.SearchText = dataHelper.CleanSearchString(query.SearchText);
            query.SortBy = dataHelper.CleanSearchString(query.SortBy);
            query.SortOrder = dataHelper.CleanSearchString(query.SortOrder);
            StringBuilder builder = new StringBuilder();
            // The isolation-level statement runs in the same batch, and the leading space on the
            // next fragment keeps it apart from the SELECT.
            builder.Append("SET Transaction Isolation Level Read UNCOMMITTED ");
            builder.Append(" SELECT P.hi_UserId From vw_Users_FullUserMember P ");
            // "where 1 = 1" lets every later condition start with AND, whichever ones are added.
            builder.Append(" where 1 = 1 ");

            // UserStatus.All adds no status filter; other statuses are compared as their integer
            // value.
            if (query.Status != UserStatus.All)
            {
                builder.AppendFormat(" and hi_UserAccountStatus = {0}", (int)query.Status);
            }

            // A positive ParentUserId limits results to that parent's users. Zero or a negative
            // value instead limits results to users whose ParentUserId is NULL or not positive.
            if (query.ParentUserId > 0)
            {
                builder.AppendFormat(" AND ParentUserId = {0}", query.ParentUserId);
            }
            else
            {
                builder.Append(" AND (ParentUserId IS NULL OR ParentUserId <= 0)");
            }

            // A rank filter is added only for a positive MemberRankId.
            if (query.MemberRankId > 0)
            {
                builder.AppendFormat(" AND (UserRank = {0})", query.MemberRankId);
            }

            // An empty search becomes "%", which matches every non-null value; otherwise the text
            // is wrapped, so "ann" becomes "%ann%".
            if (string.IsNullOrEmpty(query.SearchText))
            {
                query.SearchText = "%";
            }
            else
            {
                query.SearchText = "%" + query.SearchText + "%";
            }

            // The checks go from three flags to pairs to single flags, so the first matching
            // combination decides which columns are searched. For example, SearchEmail and
            // SearchRealname without SearchUsername fall through to the Email-or-RealName branch.
            if (query.SearchUsername && query.SearchEmail && query.SearchRealname)
            {
                builder.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText OR RealName LIKE @SearchText) ");
            }
            else if (query.SearchUsername && query.SearchEmail)
            {
                builder.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText ) ");
            }
            else if (query.SearchEmail && query.SearchRealname)
            {
                builder.Append(" and ( Email LIKE @SearchText OR RealName LIKE @SearchText ) ");
            }
            else if (query.SearchUsername && query.SearchRealname)
            {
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
                // When no search flag is set, UserName is searched by default.
                builder.Append(" and UserName LIKE @SearchText ");
            }

            // JoinedDateComparer picks <, = or > through DateComparerString, and the date is
            // passed through SQLHelper's two helpers before being quoted.
            if (query.HasJoinedDate)
            {
                builder.AppendFormat(" and CreateDate {0} '{1}' ", SqlGenerator.DateComparerString(query.JoinedDateComparer), SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.JoinedDate)));
            }

            // Only "desc" in any letter case adds DESC; any other SortOrder leaves the ORDER BY
            // without a direction, which SQL Server treats as ascending. Unlike SortDirection, no
            // trimming is done here.
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0}", SqlGenerator.QuoteSortColumn(query.SortBy));
                if (string.Compare(query.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    builder.Append(" DESC");
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// 生成后台用户搜索的查询脚本
        /// </summary>
        /// <param name="query">用户查询条件</param>
        /// <param name="dataHelper">数据库助手（防注入处理）</param>
        /// <returns>用于后用户搜索的语法</returns>
        public static string BuildManagerQuery(ManagerQuery query, DataHelperProvider dataHelper)
        {
            // This follows BuildMemberQuery, with the same cleaning, write-back of the @SearchText
            // pattern and column-choice rules. The differences are that it reads
            // vw_Users_FullUser, requires a role count and can filter on a role and on hidden
            // users.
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
            // Only users with more than two rows in aspnet_UsersInRoles are returned, so a user
            // needs at least three role links.
            builder.Append(" AND (SELECT COUNT(*) FROM aspnet_UsersInRoles WHERE UserId = P.UserId) > 2");
            if (query.RoleId != Guid.Empty)
            {
                // Guid.ToString gives the hyphenated 32-digit form, which is quoted and compared
                // with RoleId. Guid.Empty adds no role filter.
                builder.AppendFormat(" and Exists(SELECT aUR.RoleId FROM aspnet_UsersInRoles aUR WHERE aUR.UserId = P.UserId AND aUR.RoleId = '{0}') ", query.RoleId.ToString());
            }

            // Unless hidden users are asked for, only users with EnableDisplayInMemberList = 1 are
            // returned.
            if (!query.IncludeHiddenUsers)
            {
                builder.Append(" and EnableDisplayInMemberList = 1 ");
            }

            // The same pattern rule as the member query: empty gives "%", and other text is
            // wrapped in %.
            if (string.IsNullOrEmpty(query.SearchText))
            {
                query.SearchText = "%";
            }
            else
            {
                query.SearchText = "%" + query.SearchText + "%";
            }

            // The flag combinations are checked in the same order as in BuildMemberQuery, and
            // UserName is the default when no flag is set.
            if (query.SearchUsername && query.SearchEmail && query.SearchRealname)
            {
                builder.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText OR RealName LIKE @SearchText) ");
            }
            else if (query.SearchUsername && query.SearchEmail)
            {
                builder.Append(" and ( UserName LIKE @SearchText OR Email LIKE @SearchText ) ");
            }
            else if (query.SearchEmail && query.SearchRealname)
            {
                builder.Append(" and ( Email LIKE @SearchText OR RealName LIKE @SearchText ) ");
            }
            else if (query.SearchUsername && query.SearchRealname)
            {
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

            // The join-date condition is built the same way as in the member query.
            if (query.HasJoinedDate)
            {
                builder.AppendFormat(" and CreateDate {0} '{1}' ", SqlGenerator.DateComparerString(query.JoinedDateComparer), SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.JoinedDate)));
            }

            // As in the member query, only a case-insensitive "desc" adds DESC.
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0}", SqlGenerator.QuoteSortColumn(query.SortBy));
                if (string.Compare(query.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    builder.Append(" DESC");
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// 生成收藏夹搜索的查询脚本
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="tags">收藏夹标签</param>
        /// <param name="dataHelper">数据库助手（防注入处理）</param>
        /// <returns>用于收藏夹搜索的语法</returns>
        public static string BuildFavoriteQuery(int userId, string tags, DataHelperProvider dataHelper)
        {
            // dataHelper is used without a null check, so a null dataHelper throws here. The tag
            // text is cleaned and then matched anywhere in Tags.
            tags = dataHelper.CleanSearchString(tags);
            StringBuilder builder = new StringBuilder();
            // userId is an int, so it is written as a plain number.
            builder.AppendFormat(" SELECT FavoriteId From Lanvoza_Favorite Where UserId = {0} ", userId);
            builder.AppendFormat(" And Tags Like '%{0}%'", tags);
            return builder.ToString();
        }

        /// <summary>
        /// 生成商品价格查询的查询脚本
        /// </summary>
        /// <param name="query">商品查询条件</param>
        /// <param name="dataHelper">数据库助手（防注入处理）</param>
        /// <returns>用于商品价格搜索的语法</returns>
        public static string BuildProductLookuplistPricesQuery(ProductQuery query, DataHelperProvider dataHelper)
        {
            // Returns one row per product and option item, with the option's price and
            // description. Unlike the browse query, brand, price and category filters apply only
            // to positive values, and the maximum price filter applies only below 999999999.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            HiContext context = HiContext.Current;
            StringBuilder spBuilder;
            int i;
            string keyword;

            spBuilder = new StringBuilder();
            // DISTINCT together with the joins through options and option items keeps only
            // product/option rows that have a matching item in both tables.
            spBuilder.Append("SELECT DISTINCT p.ProductId, p.ProductName, p.SKU, pll.CLListId, pll.CLLItemId, pll.SalePrice, pll.ParticipateInDiscount, pll.Description FROM Lanvoza_Products p")
            .Append(" INNER JOIN Lanvoza_ProductOptions pll ON p.ProductId = pll.ProductId")
            .Append(" INNER JOIN Lanvoza_Options cll ON cll.CLListId = pll.CLListId")
            .Append(" INNER JOIN Lanvoza_OptionItems clli ON clli.CLLItemId = pll.CLLItemId AND clli.CLListId = cll.CLListId");

            spBuilder.Append(" WHERE p.Deleted = 0");
            spBuilder.AppendFormat(" AND p.Upselling = {0}", query.Upselling ? 1 : 0);
            if (!String.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
            {
                keyword = query.SKU;
                keyword = (keyword.Length <= context.SiteSettings.SearchKeywordLength) ? keyword : keyword.Substring(0, context.SiteSettings.SearchKeywordLength);
                keyword = dataHelper.CleanSearchString(keyword).ToLower(CultureInfo.InvariantCulture);
                spBuilder.AppendFormat(" AND LOWER(p.SKU) LIKE '%{0}%'", keyword);
            }

            // A lifted comparison on a null BrandId is false, so the > 0 test alone already skips
            // null; a set value of 0 or less adds no filter either.
            if (query.BrandId > 0 && query.BrandId.HasValue)
            {
                spBuilder.AppendFormat(" AND p.BrandId = {0}", query.BrandId);
            }

            if (query.ProductType != ProductType.All)
            {
                spBuilder.AppendFormat(" AND p.ProductType = {0}", (int)query.ProductType);
            }

            // A minimum of 0 adds no condition, so the lower bound is open when it is zero or
            // unset.
            if (query.MinSalePrice > 0 && query.MinSalePrice.HasValue)
            {
                spBuilder.AppendFormat(" AND p.SalePrice >= {0}", query.MinSalePrice);
            }

            // A maximum of 999999999 or more adds no condition, so only smaller values limit the
            // price.
            if (query.MaxSalePrice < 999999999 && query.MaxSalePrice.HasValue)
            {
                spBuilder.AppendFormat(" AND p.SalePrice <= {0}", query.MaxSalePrice);
            }

            if (query.Keywords != null && query.Keywords.Count > 0)
            {
                spBuilder.Append(" AND ((");
                for (i = 0; i < query.Keywords.Count && i <= context.SiteSettings.SearchKeywordQuantity; i++)
                {
                    keyword = query.Keywords[i] ?? string.Empty;
                    keyword = (keyword.Length <= context.SiteSettings.SearchKeywordLength) ? keyword : keyword.Substring(0, context.SiteSettings.SearchKeywordLength);
                    keyword = dataHelper.CleanSearchString(keyword).ToLower(CultureInfo.InvariantCulture);
                    spBuilder.AppendFormat("LOWER(p.ProductName) LIKE '%{0}%'", keyword);
                    spBuilder.Append((i + 1 < query.Keywords.Count && i + 1 <= context.SiteSettings.SearchKeywordQuantity) ? ") OR (" : "))");
                }
            }

            // The category condition and UNION are added only for a positive CategoryId;
            // @CategoryId and @Path must be bound by the caller.
            if (query.CategoryId > 0 && query.CategoryId.HasValue)
            {
                spBuilder.Append(" AND (p.CategoryId = @CategoryId");
                spBuilder.Append(" OR ");
                spBuilder.Append("p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");

                spBuilder.Append(" UNION ");

                // This branch reaches products through Lanvoza_ProductExtendCategories and joins
                // the same option tables. It repeats none of the Deleted, Upselling, SKU, brand or
                // keyword conditions.
                spBuilder.Append("SELECT DISTINCT pec.ProductId, p.ProductName, p.SKU, pll.CLListId, pll.CLLItemId, pll.SalePrice, pll.ParticipateInDiscount, pll.Description FROM Lanvoza_ProductExtendCategories pec")
                .Append(" INNER JOIN Lanvoza_ProductOptions pll ON pec.ProductId = pll.ProductId")
                .Append(" INNER JOIN Lanvoza_Options cll ON cll.CLListId = pll.CLListId")
                .Append(" INNER JOIN Lanvoza_OptionItems clli ON clli.CLLItemId = pll.CLLItemId AND clli.CLListId = cll.CLListId");

                spBuilder.Append(" WHERE (pec.CategoryId = @CategoryId");

                spBuilder.Append(" OR ");
                spBuilder.Append("pec.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");
            }

            // Sorting follows the other product queries: a bracketed column under p with ASC or
            // DESC.
            if (!String.IsNullOrEmpty(query.Page.SortBy))
            {
                spBuilder.AppendFormat(" ORDER BY p.{0} {1}", SqlGenerator.QuoteSortColumn(dataHelper.CleanSearchString(query.Page.SortBy)), SqlGenerator.SortDirection(dataHelper.CleanSearchString(query.Page.SortOrder)));
            }

            return spBuilder.ToString();
        }

        /// <summary>
        /// 生成前台商品评论回复列表的查询脚本
        /// </summary>
        /// <param name="query">会话查询条件</param>
        /// <param name="dataHelper">数据库助手（防注入处理）</param>
        /// <returns>用于会话搜索的语法</returns>
        public static string BuildReviewsAndReplysQuery(ProductReviewsAndReplysQuery query, DataHelperProvider dataHelper)
        {
            // dataHelper is checked for null, but nothing is cleaned, because the only values
            // written into the text are the product id and a fixed review type number.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder builder = new StringBuilder();
            builder.Append(" SELECT ReviewId FROM Lanvoza_ProductReviews ");
            // ProductId is always filtered, even when it is 0.
            builder.AppendFormat(" WHERE ProductId = {0} ", query.ProductId);
            // Each of the four specific ReviewType values maps to ReviewType 1 to 4 in order; any
            // other value, such as a value meaning all, adds no type filter.
            if (query.ReviewType == ReviewType.OnlyReviews)
            {
                builder.Append(" AND ReviewType=1 ");
            }
            else if (query.ReviewType == ReviewType.OnlyReplys)
            {
                builder.Append(" AND ReviewType=2 ");
            }
            else if (query.ReviewType == ReviewType.OnlyAuctionReviews)
            {
                builder.Append(" AND ReviewType=3 ");
            }
            else if (query.ReviewType == ReviewType.OnlyAuctionReplys)
            {
                builder.Append(" AND ReviewType=4 ");
            }
            // No ORDER BY is added, so row order is left to the database.
            return builder.ToString();
        }

        /// <summary>
        /// 生成商品咨询的查询脚本
        /// </summary>
        /// <param name="query">会话查询条件</param>
        /// <param name="dataHelper">数据库助手（防注入处理）</param>
        /// <returns>用于会话搜索的语法</returns>
        public static string BuildConsultationsAndReplysQuery(ProductConsultationsAndReplysQuery query, DataHelperProvider dataHelper)
        {
            // Both the product and the user filter are optional here, so a query with neither
            // returns consultations for all products and users.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder builder = new StringBuilder();
            builder.Append(" SELECT ConsultationId FROM Lanvoza_ProductConsultations ");
            // "WHERE 1 = 1" lets each optional condition start with AND.
            builder.Append(" WHERE 1 = 1");
            // A filter is added only for positive ids; 0 means no filter on that column.
            if (query.ProductId > 0)
            {
                builder.AppendFormat(" AND ProductId = {0} ", query.ProductId);
            }

            if (query.UserId > 0)
            {
                builder.AppendFormat(" AND UserId = {0} ", query.UserId);
            }

            // A consultation counts as unanswered when ReplyText is NULL. Any other Type value
            // adds no reply filter.
            if (query.Type == ConsultationReplyType.OnlyShowNeedReply)
            {
                builder.Append(" AND ReplyText IS NULL");
            }
            else if (query.Type == ConsultationReplyType.OnlyReplyed)
            {
                builder.Append(" AND ReplyText IS NOT NULL");
            }

            // The newest replies come first. Rows with a NULL replydate are placed by SQL Server's
            // rule, which puts NULL last in descending order.
            builder.Append(" ORDER BY replydate DESC");
            return builder.ToString();
        }

        /// <summary>
        /// 生成余额明细搜索的查询脚本
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="query">余额明细查询条件</param>
        /// <param name="dataHelper">数据库助手（防注入处理）</param>
        /// <returns>用于余额明细的语法</returns>
        public static string BuildBalanceDetailsQuery(int userId, BalanceDetailsQuery query, DataHelperProvider dataHelper)
        {
            // Both arguments are required. userId always limits the rows, and the dates, trade
            // type and fixed order are the only other parts.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder builder = new StringBuilder();
            // The statement needs a space after it; the next fragment begins with one, so the
            // batch reads as two statements.
            builder.Append("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
            builder.Append(" SELECT B.JournalNumber FROM Lanvoza_BalanceDetails B  WHERE 1 = 1");
            builder.AppendFormat(" AND B.UserId = {0}", userId);
            // FromDate and ToDate are inclusive bounds on TradeDate, each applied only when set
            // and converted through SQLHelper before quoting.
            if (query.FromDate != null)
            {
                builder.AppendFormat(" AND TradeDate >= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.FromDate.Value)));
            }

            if (query.ToDate != null)
            {
                builder.AppendFormat(" AND TradeDate <= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.ToDate.Value)));
            }

            // TradeTypes.All adds no filter; other values are compared as their integer value.
            if (query.TradeType != TradeTypes.All)
            {
                builder.AppendFormat(" AND TradeType = {0}", (int)query.TradeType);
            }

            // Ordering is fixed to newest first, and there is no sort option from the query.
            builder.Append(" ORDER BY TradeDate DESC");

            return builder.ToString();
        }

        /// <summary>
        /// 生成余额提现申请查询脚本
        /// </summary>
        /// <param name="query">余额提现申请查询条件</param>
        /// <param name="userId">用户Id</param>
        /// <param name="dataHelper">数据库助手（防注入处理）</param>
        /// <returns>用于余额提现申请查询的语法</returns>
        public static string BuildBalanceDrawRequestQuery(int userId, BalanceDrawRequestQuery query, DataHelperProvider dataHelper)
        {
            // This has the same shape as BuildBalanceDetailsQuery, but filters on Applicant and
            // RequestTime and on request status.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder builder = new StringBuilder();
            builder.Append("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
            builder.Append(" SELECT B.JournalNumber FROM Lanvoza_BalanceDrawRequest B");
            // The user is matched on Applicant, so only requests made by that user are returned.
            builder.AppendFormat(" WHERE B.Applicant = {0}", userId);
            if (query.FromDate != null)
            {
                builder.AppendFormat(" AND RequestTime >= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.FromDate.Value)));
            }

            if (query.ToDate != null)
            {
                builder.AppendFormat(" AND RequestTime <= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.ToDate.Value)));
            }

            // BalanceDrawRequestStatus.All adds no status filter.
            if (query.DealResult != BalanceDrawRequestStatus.All)
            {
                builder.AppendFormat(" AND RequestStatus = {0}", (int)query.DealResult);
            }

            builder.Append(" ORDER BY RequestTime DESC");

            return builder.ToString();
        }

        /// <summary>
        /// 生成余额冻结明细搜索的查询脚本
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <param name="query">余额冻结明细查询条件</param>
        /// <param name="dataHelper">数据库助手（防注入处理）</param>
        /// <returns>用于余额冻结明细查询的语法</returns>
        public static string BuildBalanceFreezeDetailsQuery(int userId, BalanceFreezeDetailsQuery query, DataHelperProvider dataHelper)
        {
            // The page sort fields are cleaned and written back to the query, but the script
            // always orders by FreezeTime descending.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            // The cleaned values are stored on query.Page, so the caller sees the cleaned text
            // after the call.
            query.Page.SortBy = dataHelper.CleanSearchString(query.Page.SortBy);
            query.Page.SortOrder = dataHelper.CleanSearchString(query.Page.SortOrder);
            StringBuilder builder = new StringBuilder();
            builder.Append("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
            builder.Append(" SELECT B.JournalNumber FROM Lanvoza_BalanceFreezeDetails B  WHERE 1 = 1");
            builder.AppendFormat(" AND B.UserId = {0}", userId);
            if (query.FromDate != null)
            {
                builder.AppendFormat(" AND FreezeTime >= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.FromDate.Value)));
            }

            if (query.ToDate != null)
            {
                builder.AppendFormat(" AND FreezeTime <= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.ToDate.Value)));
            }

            // Newest freezes come first, and there is no other ordering.
            builder.Append(" ORDER BY FreezeTime DESC");

            return builder.ToString();
        }

        /// <summary>
        /// 生成价格模板查询脚本
        /// </summary>
        /// <param name="query">价格模板查询条件</param>
        /// <param name="dataHelper">数据库助手（防注入处理）</param>
        /// <returns>用于价格模板查询的语法</returns>
        public static string BuildPriceTempletQuery(PriceTempletQuery query, DataHelperProvider dataHelper)
        {
            // Both arguments are required. The sort fields and template name are cleaned and
            // stored back on the query before use.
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
            query.TempletName = dataHelper.CleanSearchString(query.TempletName);
            StringBuilder builder = new StringBuilder();
            builder.Append(" SELECT TempletId from Lanvoza_PriceTemplets P Where 1 = 1");
            // IsMemberCreated with a CreatorUserId filters to that creator's member-created
            // templates. IsMemberCreated without a creator adds no condition at all, so templates
            // of both kinds are returned.
            if (query.IsMemberCreated)
            {
                if (query.CreatorUserId.HasValue)
                {
                    builder.AppendFormat("AND P.IsMemberCreated = {0} ", query.IsMemberCreated ? 1 : 0);
                    builder.AppendFormat("AND P.CreatorUserId = {0}", query.CreatorUserId);
                }
            }
            else
            {
                // When IsMemberCreated is false, only templates with IsMemberCreated = 0 are
                // returned.
                builder.AppendFormat("AND P.IsMemberCreated = {0} ", query.IsMemberCreated ? 1 : 0);
            }

            // The cleaned name is matched anywhere in P.Name; an empty name adds no filter.
            if (!string.IsNullOrEmpty(query.TempletName))
            {
                builder.AppendFormat(" AND P.Name Like '%{0}%'", query.TempletName);
            }

            // Only a case-insensitive "desc" adds DESC after the bracketed column.
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                builder.AppendFormat(" ORDER BY {0}", SqlGenerator.QuoteSortColumn(query.Page.SortBy));
                if (string.Compare(query.Page.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    builder.Append(" DESC");
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// 生成扣补款查询脚本
        /// </summary>
        /// <param name="query">扣补款查询条件</param>
        /// <param name="userId">用户Id</param>
        /// <param name="dataHelper">数据库助手（防注入处理）</param>
        /// <returns>用于扣补款查询的语法</returns>
        public static string BuildDeductRequestQuery(int userId, DeductRequestQuery query, DataHelperProvider dataHelper)
        {
            // This has the same shape as the balance queries: the user id, optional inclusive
            // dates on DeductDate, an optional type and a fixed newest-first order.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder builder = new StringBuilder();
            builder.Append("SET TRANSACTION ISOLATION LEVEL READ UNCOMMITTED");
            builder.Append(" SELECT DeductId FROM Lanvoza_DeductRequest");
            // UserId is always filtered, and the dates are added after it with AND.
            builder.AppendFormat(" WHERE UserId = {0}", userId);
            if (query.FromDate != null)
            {
                builder.AppendFormat(" AND DeductDate >= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.FromDate.Value)));
            }

            if (query.ToDate != null)
            {
                builder.AppendFormat(" AND DeductDate <= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.ToDate.Value)));
            }

            // DeductRequestType.All adds no type filter; other values are compared as their
            // integer value.
            if (query.DeductType != DeductRequestType.All)
            {
                builder.AppendFormat(" AND DeductType = {0}", (int)query.DeductType);
            }

            builder.Append(" ORDER BY DeductDate DESC");

            return builder.ToString();
        }

        /// <summary>
        /// Maps a comparison code to an SQL operator: -1 gives "&lt;", 0 gives "=" and 1 gives
        /// "&gt;"; any other number, such as 2, falls through to "=".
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
            }

            return "=";
        }

        /// <summary>
        /// Each dot-separated part is trimmed, loses a leading "[" and a trailing "]", has every
        /// remaining "]" doubled, and is wrapped in brackets. For example, "dbo.Name" becomes
        /// "[dbo].[Name]", "[UserName]" stays "[UserName]" and "a]b" becomes "[a]]b]". A null
        /// sortBy throws on Split, so callers only pass non-empty values.
        /// </summary>
        private static string QuoteSortColumn(string sortBy)
        {
            string[] parts = sortBy.Split('.');
            for (int n = 0; n < parts.Length; n++)
            {
                parts[n] = "[" + parts[n].Trim().TrimStart('[').TrimEnd(']').Replace("]", "]]") + "]";
            }

            return string.Join(".", parts);
        }

        /// <summary>
        /// A null or blank order gives "ASC". Surrounding spaces are ignored and letter case does
        /// not matter, so " Desc " gives "DESC".
        /// </summary>
        private static string SortDirection(string sortOrder)
        {
            return string.Compare((sortOrder ?? string.Empty).Trim(), "desc", true, CultureInfo.InvariantCulture) == 0 ? "DESC" : "ASC";
        }
    }
}
