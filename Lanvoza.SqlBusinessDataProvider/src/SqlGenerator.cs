/*
 * Builds the SQL text for the business data provider's searches: product browsing and searching,
 * price templates, agents and members, favorites, orders, points, reviews, card products, topic
 * lists and sales rankings. Every builder is static and returns a plain string, filling a
 * StringBuilder with a fixed SELECT and then appending one AND clause per filter the query object
 * enables. Some values are written straight into the text, while others are left as named
 * parameters (@CategoryId, @Path, @SearchText, @TempletId, @AgentRank, @DiscountRate, @RateBase)
 * that the caller must bind when it runs the statement. Most builders clean their free-text inputs
 * through the DataHelperProvider passed in. Several of them also read HiContext.Current, for site
 * search limits or for the current user.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.CoreService.Data;

namespace Lanvoza.SqlBusinessDataProvider
{
    /// <summary>
    /// 生成SQL语句的类
    /// </summary>
    public sealed class SqlGenerator
    {
        /// <summary>
        /// The private constructor means no instance is ever created; every builder is static and
        /// is called on the class itself.
        /// </summary>
        private SqlGenerator() { }

        /// <summary>
        /// 生成商品浏览查询的语句
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>查询语句</returns>
        public static string BuildProductBrowseExpandSearch(ProductBrowseQuery query, DataHelperProvider dataHelper)
        {
            // Returns the twelve-column product listing for the given filters. Only Deleted = 0
            // and the Upselling flag are always present; each optional filter adds its own AND
            // clause. dataHelper is used only when SKU, ValueStr, Keywords or SortBy are set.
            // query.Page is read at the end whatever the filters, so it must be set. Apart from
            // the sort, no clause uses a parameter, so the string can run without binding
            // anything.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            // The context is read once and its SiteSettings give SearchKeywordLength, which caps
            // the SKU and each keyword, and SearchKeywordQuantity, which limits how many keywords
            // the loop below takes.
            HiContext context = HiContext.Current;
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT p.ProductId, p.ProductName, p.SKU, p.AddedDate,p.SalePrice, p.Stock, p.Recommended, p.Latest, p.Hotsale, p.SpecialOffer, p.VistiCounts, p.ReviewCounts");
            sql.Append(" FROM Lanvoza_Products p");
            // Deleted = 0 is always the first condition, so every later fragment can safely start
            // with " AND ".
            sql.Append(" WHERE p.Deleted = 0");
            // This builder takes the Upselling flag from the query. A false flag writes 0, so it
            // can list items that are not on sale. Most other builders here fix the flag at 1.
            sql.AppendFormat(" AND p.Upselling = {0}", query.Upselling ? 1 : 0);

            // The SKU is cleaned, lowercased with the invariant culture and cut to
            // SearchKeywordLength before it is used as a substring match. For example, with a
            // length of 5, "ABC-12345" becomes "abc-1" and the clause is LOWER(p.SKU) LIKE
            // '%abc-1%'.
            if (!string.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
            {
                string sku = dataHelper.CleanSearchString(query.SKU).ToLower(CultureInfo.InvariantCulture);
                sku = (sku.Length > context.SiteSettings.SearchKeywordLength ? sku.Substring(0, context.SiteSettings.SearchKeywordLength) : sku);
                sql.AppendFormat(" AND LOWER(p.SKU) LIKE '%{0}%'", sku);
            }
            // A null BrandId adds no brand filter. Here a value of 0 is compared literally
            // (BrandId = 0). BuildProductBrowseQuerySearch reads 0 as "any brand".
            if (query.BrandId != null)
            {
                sql.AppendFormat(" AND p.BrandId = {0}", query.BrandId.Value);
            }
            // ProductType.All turns the filter off. Any other member is written as its integer
            // value.
            if (query.ProductType != ProductType.All)
            {
                sql.AppendFormat(" AND p.ProductType = {0}", (int)query.ProductType);
            }
            // Both price bounds are inclusive and set independently. The decimals are formatted
            // with the current culture by AppendFormat. For example, a minimum of 10 and a maximum
            // of 50 give "SalePrice >= 10 AND p.SalePrice <= 50".
            if (query.MinSalePrice != null)
            {
                sql.AppendFormat(" AND p.SalePrice >= {0}", query.MinSalePrice.Value);
            }
            if (query.MaxSalePrice != null)
            {
                sql.AppendFormat(" AND p.SalePrice <= {0}", query.MaxSalePrice.Value);
            }

            // This filter matches only this exact category and not its subcategories. Use the
            // Categories list below for several ids, or the path-based search in
            // BuildProductBrowseQuerySearch for a subtree.
            if (query.CategoryId != null)
            {
                    sql.AppendFormat(" AND p.CategoryId ={0}", query.CategoryId.Value);
            }
            //搜索指定属性的商品

            if (!string.IsNullOrEmpty(query.ValueStr))
            {
                // The whole ValueStr is cleaned and matched as a single attribute value against
                // any attribute. BuildProductBrowseQuerySearch instead reads "id:value|" pairs
                // from the same property.
                string value = dataHelper.CleanSearchString(query.ValueStr);
                sql.AppendFormat(" AND p.ProductId IN (SELECT ProductId FROM Lanvoza_ProductAttributes Where ValueStr ='{0}')", value);
            }

            //搜索商品关键字
            if (query.Keywords != null && query.Keywords.Count > 0)
            {
                // The keyword group opens with two parentheses, and each keyword closes one and
                // opens the next. For keywords "red" and "shoe" the result is " AND
                // ((LOWER(p.ProductName) LIKE '%red%') OR (LOWER(p.ProductName) LIKE '%shoe%'))",
                // so a product matches if its name contains any one keyword.
                sql.Append(" AND ((");
                // The bound uses <=, so up to SearchKeywordQuantity + 1 keywords are used. With a
                // quantity of 2 and five keywords, only indices 0, 1 and 2 are written, and the
                // rest are dropped without notice.
                for (int x = 0; x < query.Keywords.Count
                    && x <= context.SiteSettings.SearchKeywordQuantity; x++)
                {
                    // Each keyword goes through the same steps as the SKU: it is cleaned,
                    // lowercased with the invariant culture and cut to SearchKeywordLength, then
                    // matched as a substring of the product name.
                    string keyword = dataHelper.CleanSearchString(query.Keywords[x]).ToLower(CultureInfo.InvariantCulture);
                    keyword = (keyword.Length > context.SiteSettings.SearchKeywordLength ? keyword.Substring(0, context.SiteSettings.SearchKeywordLength) : keyword);
                    sql.AppendFormat("LOWER(p.ProductName) LIKE '%{0}%'", keyword);
                    // The test that picks the separator repeats the loop condition for x + 1. The
                    // separator ") OR (" is written only when another pass will follow, and the
                    // last pass writes "))", so the parentheses always balance however many
                    // keywords are cut off.
                    sql.Append(x + 1 < query.Keywords.Count && x + 1 <= context.SiteSettings.SearchKeywordQuantity ? ") OR (" : "))");
                }
            }

            //分类ID的筛选
            if (!string.IsNullOrEmpty(query.Categories) && Regex.IsMatch(query.Categories, @"^\(\s*\d+(\s*,\s*\d+)*\s*\)$"))
            {
                // The regex accepts only a bracketed, comma-separated list of integers with
                // optional spaces, such as "(3, 7,12)", so the text can go straight after IN.
                // Anything else, for example "3,7" with no brackets, is skipped and no
                // category-list filter is added.
                sql.AppendFormat(" AND p.CategoryId IN {0}", query.Categories);
            }

            // An empty SortBy leaves the rows unordered. Otherwise the cleaned column name gets
            // the "p." prefix and the cleaned SortOrder is written after it as given. An empty
            // SortOrder leaves the SQL default, ascending.
            if (!String.IsNullOrEmpty(query.Page.SortBy))
            {
                sql.AppendFormat(" ORDER BY p.{0} {1}", dataHelper.CleanSearchString(query.Page.SortBy), dataHelper.CleanSearchString(query.Page.SortOrder));
            }
            return sql.ToString();
        }

        //搜索指定属性的商品
        public static string BuildProductBrowseQuerySearch(ProductBrowseQuery query, DataHelperProvider dataHelper)
        {
            // Builds the front-end search with the same twelve columns, always limited to items on
            // sale. It adds attribute-pair filters, flag filters (hot, special, recommended,
            // latest) and a category filter that covers the whole subtree through @Path. When a
            // category is given and ValueStr is empty, a UNION adds products linked through
            // extended categories. In that case the caller must bind @CategoryId and @Path.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            HiContext context = HiContext.Current;
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT p.ProductId, p.ProductName, p.SKU, p.AddedDate, p.SalePrice, p.Stock, p.Recommended, p.Latest, p.Hotsale, p.SpecialOffer, p.VistiCounts, p.ReviewCounts");
            sql.Append(" FROM Lanvoza_Products p");
            // Upselling is fixed at 1 here, whatever query.Upselling says.
            sql.Append(" WHERE p.Deleted = 0 AND p.Upselling = 1");

            // Unlike the expanded search, the SKU here must match exactly after lowercasing, and
            // it is not cut to SearchKeywordLength.
            if (!string.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
            {
                string sku = dataHelper.CleanSearchString(query.SKU).ToLower(CultureInfo.InvariantCulture);
                sql.AppendFormat(" AND LOWER(p.SKU) = '{0}'", sku);
            }

            if (query.BrandId != null)
            {
                // A BrandId of 0 is read as "any brand", which keeps only products whose BrandId
                // is set. A positive id is matched exactly.
                if (query.BrandId.Value == 0)
                    sql.Append(" AND p.BrandId IS NOT NULL");//查询出所有有品牌的商品
                else
                    sql.AppendFormat(" AND p.BrandId = {0}", query.BrandId.Value);
            }

            if (query.ProductType != ProductType.All)
            {
                sql.AppendFormat(" AND p.ProductType = {0}", (int)query.ProductType);
            }

            if (query.MinSalePrice != null)
            {
                sql.AppendFormat(" AND p.SalePrice >= {0}", query.MinSalePrice.Value);
            }
            if (query.MaxSalePrice != null)
            {
                sql.AppendFormat(" AND p.SalePrice <= {0}", query.MaxSalePrice.Value);
            }

            //搜索指定属性的商品

            if (!string.IsNullOrEmpty(query.ValueStr))
            {
                // ValueStr is read as "attributeId:value" segments, each followed by '|'. For
                // "12:Red|15:Large|" the split gives three parts, and the last, empty one is
                // skipped by the loop bound. Without the trailing '|', the final pair would be
                // ignored, and a single pair with no '|' at all adds nothing.
                string[] strs = query.ValueStr.Split('|');
                if (strs.Length > 1)
                {
                    int attributeId = 0;
                    for (int j = 0; j < strs.Length - 1; j++)
                    {
                        // Every segment the loop reads must contain a colon. Otherwise IndexOf
                        // returns -1 and Substring throws ArgumentOutOfRangeException. The id text
                        // before the colon goes through Globals.SafeInt with a fallback of 0.
                        attributeId = Globals.SafeInt(strs[j].Substring(0, strs[j].IndexOf(":")), 0);
                        string _value = strs[j].Substring(strs[j].IndexOf(":") + 1).Trim();
                        // A pair is skipped when its id is not above zero or its trimmed value is
                        // empty. Every pair that is kept adds its own IN subquery, so a product
                        // must carry all the listed attribute values, not just one of them.
                        if (attributeId > 0 && !string.IsNullOrEmpty(_value))
                        {
                            sql.AppendFormat(" AND p.ProductId IN ( SELECT ProductId FROM Lanvoza_ProductAttributes WHERE Attributeid='{0}' And ValueStr='{1}') ", attributeId, dataHelper.CleanSearchString(_value));
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(query.ProductSearchType))
            {
                // ProductSearchType uses the same trailing-'|' form as ValueStr, for example
                // "Hotsale|Latest|". The last part is skipped, and each earlier part is trimmed
                // and compared with an enum member's name. The comparison is ordinal and
                // case-sensitive, so "hotsale" matches nothing.
                string[] productSearchType = query.ProductSearchType.Split('|');
                if (productSearchType.Length > 1)
                {
                    // j records whether the IN subquery has been opened yet. The first matching
                    // flag opens it, and later flags add " OR ..." inside the same WHERE.
                    int j = 0;
                    string productType = string.Empty;
                    for (int i = 0; i < productSearchType.Length - 1; i++)
                    {
                        string strProductType = productSearchType[i].Trim();
                        if (!string.IsNullOrEmpty(strProductType))
                        {
                            if (strProductType == ProductSearchType.Hotsale.ToString())
                            {
                                if (j == 0)
                                {
                                    // The opening fragment leaves its bracket open on purpose. For
                                    // "Hotsale|Latest|" the built text is " AND p.ProductId IN (
                                    // SELECT ProductId FROM Lanvoza_Products WHERE Hotsale='1'  OR
                                    // Latest='1' ) ", so a product passes if any one of the chosen
                                    // flags is set.
                                    productType = string.Format(" AND p.ProductId IN ( SELECT ProductId FROM Lanvoza_Products WHERE Hotsale='{0}' ", "1");
                                    j = 1;
                                }
                                else
                                {
                                    productType += string.Format(" OR Hotsale='{0}' ", "1");
                                }
                            }
                            if (strProductType == ProductSearchType.SpecialOffer.ToString())
                            {
                                if (j == 0)
                                {
                                    productType = string.Format(" AND p.ProductId IN ( SELECT ProductId FROM Lanvoza_Products WHERE SpecialOffer='{0}' ", "1");
                                    j = 1;
                                }
                                else
                                {
                                    productType += string.Format(" OR SpecialOffer='{0}' ", "1");
                                }
                            }
                            if (strProductType == ProductSearchType.Recommended.ToString())
                            {
                                if (j == 0)
                                {
                                    productType = string.Format(" AND p.ProductId IN ( SELECT ProductId FROM Lanvoza_Products WHERE Recommended='{0}' ", "1");
                                    j = 1;
                                }
                                else
                                {
                                    productType += string.Format(" OR Recommended='{0}' ", "1");
                                }
                            }
                            if (strProductType == ProductSearchType.Latest.ToString())
                            {
                                if (j == 0)
                                {
                                    productType = string.Format(" AND p.ProductId IN ( SELECT ProductId FROM Lanvoza_Products WHERE Latest='{0}' ", "1");
                                    j = 1;
                                }
                                else
                                {
                                    productType += string.Format(" OR Latest='{0}'", "1");
                                }
                            }
                        }
                    }
                    // The bracket is closed only when some flag opened the subquery. If no part
                    // matched an enum name, productType stays empty and appending it changes
                    // nothing.
                    if (!string.IsNullOrEmpty(productType))
                    {
                        productType += " ) ";
                    }
                    sql.Append(productType);
                }
            }

            //搜索商品关键字
            if (query.Keywords != null && query.Keywords.Count > 0)
            {
                // This keyword block works as in the expanded search. Up to SearchKeywordQuantity
                // + 1 keywords are cut to SearchKeywordLength and OR-ed against the product name.
                sql.Append(" AND ((");
                for (int x = 0; x < query.Keywords.Count
                    && x <= context.SiteSettings.SearchKeywordQuantity; x++)
                {
                    string keyword = dataHelper.CleanSearchString(query.Keywords[x]).ToLower(CultureInfo.InvariantCulture);
                    keyword = (keyword.Length > context.SiteSettings.SearchKeywordLength ? keyword.Substring(0, context.SiteSettings.SearchKeywordLength) : keyword);
                    sql.AppendFormat("LOWER(p.ProductName) LIKE '%{0}%'", keyword);
                    sql.Append(x + 1 < query.Keywords.Count && x + 1 <= context.SiteSettings.SearchKeywordQuantity ? ") OR (" : "))");
                }
            }
            //分类ID的筛选
            if (query.CategoryId != null)
            {
                // The category block runs only when the id is above zero. Null, zero or a negative
                // id adds no category filter and no UNION.
                if (query.CategoryId.Value > 0)
                {
                    // A product's main category must be the given id, or any category whose Path
                    // starts with @Path. The caller binds @CategoryId and @Path when it runs the
                    // statement.
                    sql.Append(" AND (p.CategoryId = @CategoryId");
                    sql.Append(" OR ");
                    sql.Append(" p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");

                    // The extended-category UNION is added only when ValueStr is empty. With
                    // attribute pairs in use, the results come only from main categories.
                    if (string.IsNullOrEmpty(query.ValueStr))
                    {
                        sql.Append(" UNION ");
                        // The second branch starts from Lanvoza_ProductExtendCategories and gets
                        // each column through a correlated subquery on Lanvoza_Products. Its
                        // twelve columns match the first SELECT in order, which the UNION needs.
                        // Adding a column to one branch means adding it at the same position in
                        // the other.
                        sql.Append(" SELECT pec.ProductId,");
                        sql.Append(" (SELECT ProductName FROM Lanvoza_Products WHERE ProductId = pec.ProductId) as ProductName,");
                        sql.Append(" (SELECT SKU FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS SKU,");
                        sql.Append(" (SELECT AddedDate FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS AddedDate,");
                        sql.Append(" (SELECT SalePrice FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS SalePrice,");
                        sql.Append(" (SELECT Stock FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Stock,");
                        sql.Append(" (SELECT Recommended FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Recommended,");
                        sql.Append(" (SELECT Latest FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Latest,");
                        sql.Append(" (SELECT Hotsale FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS Hotsale,");
                        sql.Append(" (SELECT SpecialOffer FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS SpecialOffer,");
                        sql.Append(" (SELECT VistiCounts FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS VistiCounts,");
                        sql.Append(" (SELECT ReviewCounts FROM Lanvoza_Products WHERE ProductId = pec.ProductId) AS ReviewCounts ");
                        sql.Append(" FROM Lanvoza_ProductExtendCategories pec");
                        // This branch uses the same @CategoryId and @Path test as the first
                        // branch, applied to the extended-category link instead of the product's
                        // main category.
                        sql.Append(" WHERE (pec.CategoryId = @CategoryId");
                        sql.Append(" OR ");
                        sql.Append(" pec.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");
                        // This keeps the second branch to products that are not deleted and are on
                        // sale, the same rule the first branch applies to p.
                        sql.Append(" AND pec.ProductId IN (SELECT ProductId FROM Lanvoza_Products WHERE Deleted = 0 AND Upselling = 1)");

                        // The SKU, brand, type, price, flag and keyword filters below repeat the
                        // first branch, rewritten against per-row subqueries on pec.ProductId. Any
                        // change to a filter above has to be made here too, or the two halves of
                        // the UNION will disagree.
                        if (!string.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
                        {
                            string sku = dataHelper.CleanSearchString(query.SKU).ToLower(CultureInfo.InvariantCulture);
                            sql.AppendFormat(" AND LOWER((SELECT SKU FROM Lanvoza_Products WHERE ProductId = pec.ProductId)) = '{0}'", sku);
                        }

                        if (query.BrandId != null)
                        {
                            if (query.BrandId.Value == 0)
                                sql.Append(" AND (SELECT BrandId FROM Lanvoza_Products WHERE ProductId = pec.ProductId) IS NOT NULL");//查询出所有有品牌的商品
                            else
                                sql.AppendFormat(" AND (SELECT BrandId FROM Lanvoza_Products WHERE ProductId = pec.ProductId) = {0}", query.BrandId.Value);
                        }

                        if (query.ProductType != ProductType.All)
                        {
                            sql.AppendFormat(" AND (SELECT ProductType FROM Lanvoza_Products WHERE ProductId = pec.ProductId) = {0}", (int)query.ProductType);
                        }

                        if (query.MinSalePrice != null)
                        {
                            sql.AppendFormat(" AND (SELECT SalePrice FROM Lanvoza_Products WHERE ProductId = pec.ProductId) >= {0}", query.MinSalePrice.Value);
                        }
                        if (query.MaxSalePrice != null)
                        {
                            sql.AppendFormat(" AND (SELECT SalePrice FROM Lanvoza_Products WHERE ProductId = pec.ProductId) <= {0}", query.MaxSalePrice.Value);
                        }

                        
                        // This uses the same "Flag|Flag|" parsing as above. The IN subquery is
                        // tied to pec.ProductId, and any one chosen flag is enough.
                        if (!string.IsNullOrEmpty(query.ProductSearchType))
                        {
                            string[] productSearchType = query.ProductSearchType.Split('|');
                            if (productSearchType.Length > 1)
                            {
                                int j = 0;
                                string productType = string.Empty;
                                for (int i = 0; i < productSearchType.Length - 1; i++)
                                {
                                    string strProductType = productSearchType[i].Trim();
                                    if (!string.IsNullOrEmpty(strProductType))
                                    {
                                        if (strProductType == ProductSearchType.Hotsale.ToString())
                                        {
                                            if (j == 0)
                                            {
                                                productType = string.Format(" AND pec.ProductId IN ( SELECT ProductId FROM Lanvoza_Products WHERE Hotsale='{0}' ", "1");
                                                j = 1;
                                            }
                                            else
                                            {
                                                productType += string.Format(" OR Hotsale='{0}' ", "1");
                                            }
                                        }
                                        if (strProductType == ProductSearchType.SpecialOffer.ToString())
                                        {
                                            if (j == 0)
                                            {
                                                productType = string.Format(" AND pec.ProductId IN ( SELECT ProductId FROM Lanvoza_Products WHERE SpecialOffer='{0}' ", "1");
                                                j = 1;
                                            }
                                            else
                                            {
                                                productType += string.Format(" OR SpecialOffer='{0}' ", "1");
                                            }
                                        }
                                        if (strProductType == ProductSearchType.Recommended.ToString())
                                        {
                                            if (j == 0)
                                            {
                                                productType = string.Format(" AND pec.ProductId IN ( SELECT ProductId FROM Lanvoza_Products WHERE Recommended='{0}' ", "1");
                                                j = 1;
                                            }
                                            else
                                            {
                                                productType += string.Format(" OR Recommended='{0}' ", "1");
                                            }
                                        }
                                        if (strProductType == ProductSearchType.Latest.ToString())
                                        {
                                            if (j == 0)
                                            {
                                                productType = string.Format(" AND pec.ProductId IN ( SELECT ProductId FROM Lanvoza_Products WHERE Latest='{0}' ", "1");
                                                j = 1;
                                            }
                                            else
                                            {
                                                productType += string.Format(" OR Latest='{0}'", "1");
                                            }
                                        }
                                    }
                                }
                                if (!string.IsNullOrEmpty(productType))
                                {
                                    productType += " ) ";
                                }
                                sql.Append(productType);
                            }
                        }
                        // The keyword group is built as in the first branch. The name comes from a
                        // subquery, with the same limits on count and length.
                        if (query.Keywords != null && query.Keywords.Count > 0)
                        {
                            sql.Append(" AND ((");
                            for (int x = 0; x < query.Keywords.Count
                                && x <= context.SiteSettings.SearchKeywordQuantity; x++)
                            {
                                string keyword = dataHelper.CleanSearchString(query.Keywords[x]).ToLower(CultureInfo.InvariantCulture);
                                keyword = (keyword.Length > context.SiteSettings.SearchKeywordLength ? keyword.Substring(0, context.SiteSettings.SearchKeywordLength) : keyword);
                                sql.AppendFormat("LOWER((SELECT ProductName FROM Lanvoza_Products WHERE ProductId = pec.ProductId)) LIKE '%{0}%'", keyword);
                                sql.Append(x + 1 < query.Keywords.Count && x + 1 <= context.SiteSettings.SearchKeywordQuantity ? ") OR (" : "))");
                            }
                        }
                    }
                }
            }

            // ORDER BY is appended last, so when the UNION was added it comes after the second
            // branch rather than inside the first.
            if (!String.IsNullOrEmpty(query.Page.SortBy))
            {
                sql.AppendFormat(" ORDER BY p.{0} {1}", dataHelper.CleanSearchString(query.Page.SortBy), dataHelper.CleanSearchString(query.Page.SortOrder));
            }
            return sql.ToString();
        }

        public static string BuildProductBrowseQuery(ProductBrowseQuery query, DataHelperProvider dataHelper)
        {
            // Returns only ProductId values for products on sale of the requested AuctionType. It
            // adds price bounds, keyword matching and flag filters, but no SKU, brand or category
            // filters.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            HiContext context = HiContext.Current;
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT p.ProductId FROM Lanvoza_Products p");
            sql.Append(" WHERE p.Deleted = 0 AND p.Upselling = 1");
            // AuctionType is always filtered and is written as its integer value.
            sql.AppendFormat(" AND p.AuctionType = {0}", (int)query.AuctionType);
            // For Auction and News types, rows whose StartTime is later than the current UTC time
            // are left out. The time is passed through SQLHelper's safe date conversion and
            // formatting before it is quoted.
            if (query.AuctionType == AuctionType.Auction || query.AuctionType == AuctionType.News)
            {
                //过滤即将开始的拍卖/专题
                sql.AppendFormat(" AND StartTime <= '{0}'", SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow)));
            }
            // The price bounds are inclusive and independent, and are formatted with the current
            // culture.
            if (query.MinSalePrice != null)
            {
                sql.AppendFormat(" AND p.SalePrice >= {0}", query.MinSalePrice.Value);
            }
            if (query.MaxSalePrice != null)
            {
                sql.AppendFormat(" AND p.SalePrice <= {0}", query.MaxSalePrice.Value);
            }

            // This keyword group works as in the other builders, with up to SearchKeywordQuantity
            // + 1 keywords OR-ed against the product name.
            if (query.Keywords != null && query.Keywords.Count > 0)
            {
                sql.Append(" AND ((");
                for (int x = 0; x < query.Keywords.Count
                    && x <= context.SiteSettings.SearchKeywordQuantity; x++)
                {
                    string keyword = dataHelper.CleanSearchString(query.Keywords[x]).ToLower(CultureInfo.InvariantCulture);
                    keyword = (keyword.Length > context.SiteSettings.SearchKeywordLength ? keyword.Substring(0, context.SiteSettings.SearchKeywordLength) : keyword);
                    sql.AppendFormat("LOWER(p.ProductName) LIKE '%{0}%'", keyword);
                    sql.Append(x + 1 < query.Keywords.Count && x + 1 <= context.SiteSettings.SearchKeywordQuantity ? ") OR (" : "))");
                }
            }

            // The flags are parsed from the "Flag|Flag|" form, with the last part skipped. They
            // are OR-ed inside one IN subquery that opens on the first match and closes only if
            // something matched.
            if (!string.IsNullOrEmpty(query.ProductSearchType))
            {
                string[] productSearchType = query.ProductSearchType.Split('|');
                if (productSearchType.Length > 1)
                {
                    int j = 0;
                    string productType = string.Empty;
                    for (int i = 0; i < productSearchType.Length - 1; i++)
                    {
                        string strProductType = productSearchType[i].Trim();
                        if (!string.IsNullOrEmpty(strProductType))
                        {
                            if (strProductType == ProductSearchType.Hotsale.ToString())
                            {
                                if (j == 0)
                                {
                                    productType = string.Format(" AND p.ProductId IN ( SELECT ProductId FROM Lanvoza_Products WHERE Hotsale='{0}' ", "1");
                                    j = 1;
                                }
                                else
                                {
                                    productType += string.Format(" OR Hotsale='{0}' ", "1");
                                }
                            }
                            if (strProductType == ProductSearchType.SpecialOffer.ToString())
                            {
                                if (j == 0)
                                {
                                    productType = string.Format(" AND p.ProductId IN ( SELECT ProductId FROM Lanvoza_Products WHERE SpecialOffer='{0}' ", "1");
                                    j = 1;
                                }
                                else
                                {
                                    productType += string.Format(" OR SpecialOffer='{0}' ", "1");
                                }
                            }
                            if (strProductType == ProductSearchType.Recommended.ToString())
                            {
                                if (j == 0)
                                {
                                    productType = string.Format(" AND p.ProductId IN ( SELECT ProductId FROM Lanvoza_Products WHERE Recommended='{0}' ", "1");
                                    j = 1;
                                }
                                else
                                {
                                    productType += string.Format(" OR Recommended='{0}' ", "1");
                                }
                            }
                            if (strProductType == ProductSearchType.Latest.ToString())
                            {
                                if (j == 0)
                                {
                                    productType = string.Format(" AND p.ProductId IN ( SELECT ProductId FROM Lanvoza_Products WHERE Latest='{0}' ", "1");
                                    j = 1;
                                }
                                else
                                {
                                    productType += string.Format(" OR Latest='{0}'", "1");
                                }
                            }
                        }
                    }
                    if (!string.IsNullOrEmpty(productType))
                    {
                        productType += " ) ";
                    }
                    sql.Append(productType);
                }
            }

            // The sort is applied as in the other product builders: the cleaned column with the
            // "p." prefix, followed by the cleaned SortOrder.
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                sql.AppendFormat(" ORDER BY p.{0} {1}", dataHelper.CleanSearchString(query.Page.SortBy), dataHelper.CleanSearchString(query.Page.SortOrder));
            }
            return sql.ToString();
        }

        public static string BuildProductBrowseQueryRelatedAuto(ProductBrowseQuery query, DataHelperProvider dataHelper, int maxNum)
        {
            // Returns ProductIds on sale for a category, used to pick products related to it
            // automatically. It covers the category's subtree through @Path and the products
            // linked through extended categories.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            HiContext context = HiContext.Current;
            StringBuilder sql = new StringBuilder();
            // A maxNum of 0 returns every match. Any other value is written after TOP, so 8 gives
            // "SELECT TOP 8 p.ProductId ...".
            if (maxNum == 0)
            {
                sql.Append("SELECT p.ProductId FROM Lanvoza_Products p WHERE p.Upselling = 1 ");
            }
            else
            {
                sql.Append("SELECT TOP " + maxNum.ToString() + " p.ProductId FROM Lanvoza_Products p WHERE p.Upselling = 1");
            }
            if (query.CategoryId != null)
            {
                // A positive CategoryId is written into the text directly, while the subtree test
                // still uses the @Path parameter, which the caller must bind.
                if (query.CategoryId.Value > 0)
                {
                    // The brackets balance across the fragments. For id 3 the result is " AND
                    // ((p.CategoryId = 3 OR p.CategoryId IN (...)) OR p.ProductId IN ( SELECT
                    // pec.ProductId ... WHERE (pec.CategoryId = 3 OR pec.CategoryId IN (...))))".
                    // The final "))))" closes the IN subquery, the pec condition, the IN list and
                    // the outer group.
                    sql.AppendFormat(" AND ((p.CategoryId = {0}", query.CategoryId);
                    sql.Append(" OR ");
                    sql.Append(" p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");

                    // Extended categories are merged through an IN subquery rather than a UNION. A
                    // single SELECT keeps TOP and ORDER BY applying to the combined result.
                    sql.Append(" OR p.ProductId IN (");

                    sql.Append(" SELECT pec.ProductId ");
                    sql.Append(" FROM Lanvoza_ProductExtendCategories pec");
                    sql.AppendFormat(" WHERE (pec.CategoryId = {0}", query.CategoryId);
                    sql.Append(" OR ");
                    sql.Append(" pec.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))))");
                }
            }

            // With a sort column set, the listing is ordered by that column with the "p." prefix
            // and the given direction. Otherwise the order is left to the database.
            if (!String.IsNullOrEmpty(query.Page.SortBy))
            {
                sql.AppendFormat(" ORDER BY p.{0} {1}", dataHelper.CleanSearchString(query.Page.SortBy), dataHelper.CleanSearchString(query.Page.SortOrder));
            }

            return sql.ToString();
        }



        /// <summary>
        /// 生成价格模版的查询语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildPriceTempletQuery(PriceTempletQuery query, DataHelperProvider dataHelper)
        {
            // Returns the TempletIds of price templates that match the query. Both arguments are
            // required. The filters are the member-created flag, the creator and a name substring.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            // The cleaned values are written back into the query object. The caller's Page and
            // TempletName therefore keep the cleaned text after this call returns.
            query.Page.SortBy = dataHelper.CleanSearchString(query.Page.SortBy);
            query.Page.SortOrder = dataHelper.CleanSearchString(query.Page.SortOrder);
            query.TempletName = dataHelper.CleanSearchString(query.TempletName);

            StringBuilder sql = new StringBuilder();
            // "1 = 1" is a placeholder that is always true, so every optional condition can be
            // appended with AND.
            sql.Append(" SELECT TempletId from Lanvoza_PriceTemplets P Where 1 = 1");
            // A false IsMemberCreated adds no condition at all, so templates of both kinds are
            // returned. When it is true, a CreatorUserId narrows the result to that creator's
            // templates.
            if (query.IsMemberCreated)
            {
                if (query.CreatorUserId.HasValue)
                {
                    sql.AppendFormat("AND P.IsMemberCreated = {0} ", query.IsMemberCreated ? 1 : 0);
                    sql.AppendFormat("AND P.CreatorUserId = {0}", query.CreatorUserId);
                }
                else
                {
                    sql.AppendFormat(" AND P.IsMemberCreated = {0} ", query.IsMemberCreated ? 1 : 0);
                }

            }
            // The name is matched as a substring. An empty name adds no filter.
            if (!string.IsNullOrEmpty(query.TempletName))
            {
                sql.AppendFormat(" AND P.Name Like '%{0}%'", query.TempletName);
            }

            // The column is written without the "p." prefix. DESC is added only when SortOrder
            // equals "desc" ignoring case; any other value, including "asc" or an empty string,
            // leaves the default ascending order.
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                sql.AppendFormat(" ORDER BY {0}", query.Page.SortBy);
                if (string.Compare(query.Page.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    sql.Append(" DESC");
                }
            }

            return sql.ToString();
        }

        /// <summary>
        /// 生成分销商查询的语句
        /// </summary>
        /// <param name="templetId"></param>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildAgentQuery(int templetId, AgentQuery query, DataHelperProvider dataHelper)
        {
            // Returns the user ids from vw_Users_FullUser for agents under one price template,
            // filtered by status, rank, search text and join date. The statement uses @SearchText
            // but does not bind it. This method rewrites query.SearchText into the LIKE pattern,
            // so the caller must bind @SearchText from query.SearchText after calling it.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            // The search text and sort values are cleaned in place on the caller's query object.
            query.SearchText = dataHelper.CleanSearchString(query.SearchText);
            query.SortBy = dataHelper.CleanSearchString(query.SortBy);
            query.SortOrder = dataHelper.CleanSearchString(query.SortOrder);

            StringBuilder sql = new StringBuilder();
            // The isolation-level statement runs as part of the same batch, so the SELECT after it
            // reads without waiting on locks and can see uncommitted changes.
            sql.Append("SET Transaction Isolation Level Read UNCOMMITTED ");

            sql.Append(" SELECT P.hi_UserId From vw_Users_FullUser P ");
            sql.Append(" where 1 = 1 ");
            // The template id is always filtered and has no "all" value.
            sql.AppendFormat(" AND TempletId = {0}", templetId);
            if (query.Status != UserAccountStatus.All)
            {
                sql.AppendFormat(" and hi_UserAccountStatus = {0}", (int)query.Status);
            }
            // A positive AgentialRankId selects that one rank. Otherwise any row with AgentRank
            // above zero counts, which means any agent.
            if (query.AgentialRankId > 0)
            {
                sql.AppendFormat(" AND AgentRank = {0}", query.AgentialRankId);
            }
            else
            {
                sql.Append(" AND AgentRank > 0");
            }
            // The text is wrapped for a substring match: "li" becomes "%li%", and empty becomes
            // "%", which matches any non-null value. The wrapping happens on every call, so
            // calling twice with the same object gives "%%li%%".
            if (string.IsNullOrEmpty(query.SearchText))
                query.SearchText = "%";
            else
                query.SearchText = "%" + query.SearchText + "%";
            // Each combination of the three flags picks which columns are OR-ed against
            // @SearchText. When none is set, the match falls back to UserName alone.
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
            // The join-date operator comes from DateComparerString: -1 gives "<", 1 gives ">", and
            // anything else gives "=". For example, comparer 1 gives "CreateDate > '<formatted
            // date>'".
            if (query.HasJoinedDate)
            {
                sql.AppendFormat(" and CreateDate {0} '{1}' ", DateComparerString(query.JoinedDateComparer), SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.JoinedDate)));
            }

            // Sorting works as in the price-template query: the cleaned column with no alias, and
            // DESC only for a case-insensitive "desc".
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                sql.AppendFormat(" ORDER BY {0}", query.SortBy);
                if (string.Compare(query.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    sql.Append(" DESC");
                }
            }
            return sql.ToString();
        }
        /// <summary>
        /// 生成会员查询的语句
        /// </summary>
        /// <param name="templetId"></param>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildMemberQuery(int templetId, MemberQuery query, DataHelperProvider dataHelper)
        {
            // Returns ordinary member ids under one price template. It follows the same pattern
            // and the same @SearchText contract as BuildAgentQuery: query.SearchText is rewritten
            // and must be bound afterwards. It also filters by parent user and leaves out agents.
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

            StringBuilder sql = new StringBuilder();
            sql.Append("SET Transaction Isolation Level Read UNCOMMITTED ");
            sql.Append(" SELECT P.hi_UserId From vw_Users_FullUser P ");
            sql.Append(" where 1 = 1 ");
            sql.AppendFormat(" AND TempletId = {0}", templetId);
            if (query.Status != UserAccountStatus.All)
            {
                sql.AppendFormat(" and hi_UserAccountStatus = {0}", (int)query.Status);
            }
            // A positive ParentUserId returns that user's members. Otherwise only members with no
            // parent are returned, that is, ParentUserId null or not above zero.
            if (query.ParentUserId > 0)
            {
                sql.AppendFormat(" AND ParentUserId = {0}", query.ParentUserId);
            }
            else
            {
                sql.Append(" AND (ParentUserId IS NULL OR ParentUserId <= 0)");
            }
            // Agents are always left out, since AgentRank must be null or 0. A positive
            // MemberRankId selects that one rank; otherwise any rank above zero counts.
            if (query.MemberRankId > 0)
            {
                sql.AppendFormat(" AND (UserRank = {0} AND (AgentRank IS NULL OR AgentRank = 0))", query.MemberRankId);
            }
            else
            {
                sql.Append(" AND (UserRank > 0 AND (AgentRank IS NULL OR AgentRank = 0))");
            }

            // The text is wrapped in % for a substring match, or becomes "%" when empty, and is
            // written back into query.SearchText for binding.
            if (string.IsNullOrEmpty(query.SearchText))
                query.SearchText = "%";
            else
                query.SearchText = "%" + query.SearchText + "%";

            // The flag combinations work as in BuildAgentQuery. When none is set, only UserName is
            // searched.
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
            // The join-date filter uses DateComparerString's operator and SQLHelper's safe date
            // formatting.
            if (query.HasJoinedDate)
            {
                sql.AppendFormat(" and CreateDate {0} '{1}' ", DateComparerString(query.JoinedDateComparer), SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(query.JoinedDate)));
            }

            // DESC is added only for a case-insensitive "desc"; any other SortOrder leaves
            // ascending.
            if (!string.IsNullOrEmpty(query.SortBy))
            {
                sql.AppendFormat(" ORDER BY {0}", query.SortBy);
                if (string.Compare(query.SortOrder, "desc", true, CultureInfo.InvariantCulture) == 0)
                {
                    sql.Append(" DESC");
                }
            }
            return sql.ToString();
        }
        /// <summary>
        /// 生成查询价格列表的语句
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>查询语句</returns>
        public static string BuildProductLookuplistPricesQuery(ProductQuery query, DataHelperProvider dataHelper)
        {
            // Returns one row per product option item, with that option's price, discount flag and
            // description. When a category is given, a UNION adds products linked through extended
            // categories. Unlike ProductBrowseQuery, this query type uses plain numbers, and 0 or
            // a large limit turns a filter off.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }

            HiContext context = HiContext.Current;
            StringBuilder sql = new StringBuilder();

            // The inner joins drop products that have no option rows, and options whose list or
            // item is missing. DISTINCT then removes duplicate rows that the joins produce.
            sql.Append("SELECT DISTINCT p.ProductId, p.ProductName, p.SKU, pll.CLListId, pll.CLLItemId, pll.SalePrice, pll.ParticipateInDiscount, pll.Description FROM Lanvoza_Products p")
                .Append(" INNER JOIN Lanvoza_ProductOptions pll ON p.ProductId = pll.ProductId")
                .Append(" INNER JOIN Lanvoza_Options cll ON cll.CLListId = pll.CLListId")
                .Append(" INNER JOIN Lanvoza_OptionItems clli ON clli.CLLItemId = pll.CLLItemId AND clli.CLListId = cll.CLListId");
            sql.Append(" WHERE p.Deleted = 0");
            // The Upselling flag comes from the query, as in the expanded browse search.
            sql.AppendFormat(" AND p.Upselling = {0}", query.Upselling ? 1 : 0);

            // The SKU is matched as a substring after cleaning, lowercasing and cutting to
            // SearchKeywordLength.
            if (!string.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
            {
                string sku = dataHelper.CleanSearchString(query.SKU).ToLower(CultureInfo.InvariantCulture);
                sku = (sku.Length > context.SiteSettings.SearchKeywordLength ? sku.Substring(0, context.SiteSettings.SearchKeywordLength) : sku);
                sql.AppendFormat(" AND LOWER(p.SKU) LIKE '%{0}%'", sku);
            }
            // A BrandId of 0 or less means no brand filter.
            if (query.BrandId > 0)
            {
                sql.AppendFormat(" AND p.BrandId = {0}", query.BrandId);
            }
            if (query.ProductType != ProductType.All)
            {
                sql.AppendFormat(" AND p.ProductType = {0}", (int)query.ProductType);
            }
            // 0.00 and 999999999 act as "no bound" values. A minimum above zero or a maximum below
            // the limit adds an inclusive condition, formatted with the current culture.
            if (query.MinSalePrice > 0.00M)
            {
                sql.AppendFormat(" AND p.SalePrice >= {0}", query.MinSalePrice);
            }
            if (query.MaxSalePrice < 999999999M)
            {
                sql.AppendFormat(" AND p.SalePrice <= {0}", query.MaxSalePrice);
            }

            // The keywords are OR-ed against the product name, up to SearchKeywordQuantity + 1 of
            // them, each cut to SearchKeywordLength.
            if (query.Keywords != null && query.Keywords.Count > 0)
            {
                sql.Append(" AND ((");
                for (int x = 0; x < query.Keywords.Count
                    && x <= context.SiteSettings.SearchKeywordQuantity; x++)
                {
                    string keyword = dataHelper.CleanSearchString(query.Keywords[x]).ToLower(CultureInfo.InvariantCulture);
                    keyword = (keyword.Length > context.SiteSettings.SearchKeywordLength ? keyword.Substring(0, context.SiteSettings.SearchKeywordLength) : keyword);
                    sql.AppendFormat("LOWER(p.ProductName) LIKE '%{0}%'", keyword);
                    sql.Append(x + 1 < query.Keywords.Count && x + 1 <= context.SiteSettings.SearchKeywordQuantity ? ") OR (" : "))");
                }
            }
            // A positive CategoryId covers the category and its subtree. The caller must then bind
            // @CategoryId and @Path.
            if (query.CategoryId > 0)
            {
                sql.Append(" AND (p.CategoryId = @CategoryId");
                sql.Append(" OR ");
                sql.Append("p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");
            }
            //扩展分类
            if (query.CategoryId > 0)
            {
                // The UNION branch reuses the same eight-column list from extended categories. Its
                // WHERE holds only the category condition; none of the other filters above are
                // repeated in it.
                sql.Append(" UNION ");
                sql.Append("SELECT DISTINCT pec.ProductId, p.ProductName, p.SKU, pll.CLListId, pll.CLLItemId, pll.SalePrice, pll.ParticipateInDiscount, pll.Description FROM Lanvoza_ProductExtendCategories pec")
                    .Append(" INNER JOIN Lanvoza_Products p ON p.ProductId = pec.ProductId")
                    .Append(" INNER JOIN Lanvoza_ProductOptions pll ON pec.ProductId = pll.ProductId")
                    .Append(" INNER JOIN Lanvoza_Options cll ON cll.CLListId = pll.CLListId")
                    .Append(" INNER JOIN Lanvoza_OptionItems clli ON clli.CLLItemId = pll.CLLItemId AND clli.CLListId = cll.CLListId");
                sql.Append(" WHERE (pec.CategoryId = @CategoryId");
                sql.Append(" OR ");
                sql.Append("pec.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");
            }
            // ORDER BY comes after the UNION branch when one was added, so it orders the combined
            // rows.
            if (!String.IsNullOrEmpty(query.Page.SortBy))
            {
                sql.AppendFormat(" ORDER BY p.{0} {1}", dataHelper.CleanSearchString(query.Page.SortBy), dataHelper.CleanSearchString(query.Page.SortOrder));
            }
            return sql.ToString();
        }
        /// <summary>
        /// 生成收藏的查询语句
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="tags"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildFavoriteQuery(int userId, string tags, DataHelperProvider dataHelper)
        {
            // Returns the ids of a user's favorites whose Tags contain the cleaned text. An empty
            // tags value gives LIKE '%%', which matches every favorite with non-null Tags.
            tags = dataHelper.CleanSearchString(tags);
            StringBuilder sql = new StringBuilder();
            // The user id is an int written into the text, so no parameter is needed.
            sql.AppendFormat(" SELECT FavoriteId From Lanvoza_Favorite Where UserId = {0} ", userId);
            sql.AppendFormat(" And Tags Like '%{0}%'",tags);
            return sql.ToString();
        }
        /// <summary>
        /// 生成检索用户订单的语句
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildUserOrdersQuery(int userId, OrdersQuery query, DataHelperProvider dataHelper)
        {
            // Returns a user's order ids, newest first. A given OrderId takes priority: it
            // replaces the status, type and date filters with one exact match.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder sql = new StringBuilder();
            sql.AppendFormat("SELECT OrderId FROM Lanvoza_Orders WHERE UserId = {0}", userId);
            // Temporary and regular orders are never mixed; the flag picks one or the other.
            if (query.IsTemporary)
            {
                sql.Append(" AND IsTemporary =1 ");
            }
            else
            {
                sql.Append(" AND IsTemporary =0 ");
            }
            // Single quotes in the order id are doubled so that it stays inside its quoted
            // literal.
            if (query.OrderId != string.Empty && query.OrderId != null)
            {
                sql.AppendFormat(" AND OrderId = '{0}'", query.OrderId.Replace("'", "''"));
            }
            else
            {

                // The status test uses each order's latest status row. The subquery takes the
                // StatusCode with the highest JournalNumber and compares it with the enum member's
                // name.
                if (query.OrderStatus != OrderStatus.AllStatus)
                {
                    sql.Append(" AND OrderId IN (SELECT  OrderId FROM Lanvoza_OrderStatusChanges OS WHERE");
                    sql.AppendFormat(" (SELECT TOP 1 StatusCode FROM Lanvoza_OrderStatusChanges WHERE OS.OrderId = OrderId ORDER BY JournalNumber DESC) = '{0}')", query.OrderStatus.ToString());
                }
                // OrderType.All adds no filter; any other value is compared as an integer.
                if (query.OrderType != OrderType.All)
                {
                    sql.AppendFormat(" AND OrderType = {0}", (int)query.OrderType);
                }
                // Both date bounds are exclusive and are written with the value's default string
                // form. An order placed exactly at StartDate or EndDate is not returned.
                if (query.StartDate != null)
                {
                    sql.AppendFormat(" AND OrderDate > '{0}'", query.StartDate);
                }
                if (query.EndDate != null)
                {
                    sql.AppendFormat(" AND OrderDate < '{0}'", query.EndDate);
                }
            }
            // Results are always ordered by OrderDate, newest first, whatever the query's paging
            // settings.
            sql.AppendFormat(" ORDER BY OrderDate DESC");
            return sql.ToString();



        }
        /// <summary>
        /// 生成检索分销商用户订单的语句
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildAgentMemberOrdersQuery(int userId, OrdersQuery query, DataHelperProvider dataHelper)
        {
            // Works like BuildUserOrdersQuery but for the orders of every member whose
            // ParentUserId is the given user. The temporary flag, order-id priority, latest-status
            // rule and exclusive date bounds are the same.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder sql = new StringBuilder();
            // The user filter is a subquery on vw_Users_FullUserMember, so it takes orders from
            // all of the agent's direct members.
            sql.AppendFormat("SELECT OrderId FROM Lanvoza_Orders WHERE UserId IN (SELECT  hi_UserId FROM vw_Users_FullUserMember WHERE ParentUserId = {0})", userId);
            if (query.IsTemporary)
            {
                sql.Append(" AND IsTemporary =1 ");
            }
            else
            {
                sql.Append(" AND IsTemporary =0 ");
            }
            if (query.OrderId != string.Empty && query.OrderId != null)
            {
                sql.AppendFormat(" AND OrderId = '{0}'", query.OrderId.Replace("'", "''"));
            }
            else
            {

                if (query.OrderStatus != OrderStatus.AllStatus)
                {
                    sql.Append(" AND OrderId IN (SELECT  OrderId FROM Lanvoza_OrderStatusChanges OS WHERE");
                    sql.AppendFormat(" (SELECT TOP 1 StatusCode FROM Lanvoza_OrderStatusChanges WHERE OS.OrderId = OrderId ORDER BY JournalNumber DESC) = '{0}')", query.OrderStatus.ToString());
                }
                if (query.OrderType != OrderType.All)
                {
                    sql.AppendFormat(" AND OrderType = {0}", (int)query.OrderType);
                }
                if (query.StartDate != null)
                {
                    sql.AppendFormat(" AND OrderDate > '{0}'", query.StartDate);
                }
                if (query.EndDate != null)
                {
                    sql.AppendFormat(" AND OrderDate < '{0}'", query.EndDate);
                }
            }
            sql.AppendFormat(" ORDER BY OrderDate DESC");
            return sql.ToString();



        }

        public static string BuildProductTemplet(DataHelperProvider dataHelper)
        {
            // Returns the product ids whose main or extended category is @CategoryId or lies under
            // @Path. The two parts are joined with UNION, so a product found both ways appears
            // once. dataHelper is not read.
            StringBuilder sql = new StringBuilder();
            // With no brackets, "CategoryId = @CategoryId OR CategoryId IN (...)" is the whole
            // WHERE of each branch, and there are no other conditions to group.
            sql.Append("SELECT p.ProductId FROM Lanvoza_Products p WHERE  p.CategoryId =@CategoryId");
            sql.Append(" OR ");
            sql.Append(" p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%')");
            sql.Append(" UNION ");
            sql.Append("SELECT pec.ProductId  FROM Lanvoza_ProductExtendCategories pec WHERE pec.CategoryId =@CategoryId");
            sql.Append(" OR ");
            sql.Append(" pec.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%')");
            return sql.ToString();
        }
        public static string BuildAttributeValueTemplet(DataHelperProvider dataHelper,string value)
        {
            // Returns the distinct AttributeIds in Lanvoza_AttributeValues, leaving out every id
            // named in the "id:value|" string. Unlike the product search, the whole string is
            // cleaned before it is split.
            string realValue = dataHelper.CleanSearchString(value);
            StringBuilder sql = new StringBuilder();
            sql.Append("Select DISTINCT AttributeId FROM Lanvoza_AttributeValues");
            if (!string.IsNullOrEmpty(realValue))
            {
                // As in the product search, the part after the last '|' is skipped. For
                // "12:Red|15:Large|" the result is " where attributeid <> 12 and attributeid <>
                // 15".
                string[] strs = realValue.Split('|');
                int x;
                if (strs.Length > 1)
                {
                    x = 0;
                    for (int j = 0; j < strs.Length - 1; j++)
                    {
                        int i = 0;
                        // A segment is used only if it has a colon and the text before the colon
                        // parses as an int. Other segments are skipped without an exception.
                        if (strs[j].IndexOf(":") != -1 && int.TryParse(strs[j].Substring(0, strs[j].IndexOf(":")), out i))
                        {
                            // x records whether the WHERE keyword has been written. The first
                            // excluded id opens the WHERE and later ones add "and".
                            if (x == 0)
                            {
                                sql.AppendFormat(" where attributeid <> {0}",i.ToString());
                                x = 1;
                            }
                            else
                            
                                sql.AppendFormat(" and attributeid <> {0}",i.ToString());
                        }
                    }
                }
            }
            return sql.ToString();
        }

        /// <summary>
        /// 生成查询会员积分的语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildUserPointsQuery(UserPointsQuery query, DataHelperProvider dataHelper)
        {
            // Returns the current user's point-journal numbers, newest trade first. Both arguments
            // must be non-null, but the user comes from HiContext.Current.User rather than from
            // the query.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder sql = new StringBuilder();

            sql.Append(" SELECT JournalNumber FROM Lanvoza_PointDetails ");
            // The current context must have a user, because its UserId is read here with no check.
            sql.AppendFormat(" WHERE UserId = {0} ", HiContext.Current.User.UserId);
            sql.Append(" Order By TradeDate DESC");
            return sql.ToString();
        }
        /// <summary>
        /// 生成查询用户评论和回复语句
        /// </summary>
        /// <param name="query"></param>
        /// <param name="dataHelper"></param>
        /// <returns></returns>
        public static string BuildUserReviewsAndReplysQuery(UserProductReviewsAndReplysQuery query, DataHelperProvider dataHelper)
        {
            // Returns each ProductId the current context user has reviewed, once per product. Only
            // products that still exist in Lanvoza_Products are included. The arguments are
            // checked for null, but only the context user drives the filter.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            if (dataHelper == null)
            {
                throw new ArgumentNullException("dataHelper");
            }

            StringBuilder sql = new StringBuilder();

            sql.Append(" SELECT ProductId FROM Lanvoza_ProductReviews ");
            sql.AppendFormat(" WHERE UserId = {0} ", HiContext.Current.User.UserId);
            sql.AppendFormat(" AND ProductId IN (SELECT ProductId FROM Lanvoza_Products)");
            // GROUP BY ProductId collapses several reviews of one product into a single row.
            sql.Append(" GROUP BY ProductId");
            return sql.ToString();
        }
        

        /// <summary>
        /// 生成查询指定用户已付款或已完成的订单，且商品为实体虚拟商品的订单项ID查询语句
        /// </summary>
        /// <param name="userId">用户编号</param>
        /// <returns>查询语句</returns>
        public static string BuildOrderCardProductQuery(int userId, DataHelperProvider dataHelper)
        {
            // Returns the order item ids bought by a user for products of type 5, counting only
            // orders whose latest status is one of four codes.
            StringBuilder sql = new StringBuilder();

            sql.Append(" SELECT ItemId FROM Lanvoza_OrderItems oi INNER JOin Lanvoza_Orders o ON o.OrderID = oi.OrderId  INNER JOin Lanvoza_Products p ");
            sql.Append(" on p.ProductId =oi.ProductId Where");
            sql.AppendFormat(" o.UserId ={0}",userId);
            sql.Append(" AND p.ProductType =5");
            // Each OR repeats the same subquery, which takes the status row with the latest
            // StatusDate. The orders queries above use JournalNumber for this instead, so the two
            // can disagree if dates and journal numbers are out of step.
            sql.Append("  AND ((  (SELECT TOP 1 StatusCode FROM Lanvoza_OrderStatusChanges WHERE OrderId = o.OrderId ORDER BY StatusDate DESC) ='WAIT_SELLER_SEND_GOODS' ");
            sql.Append(" OR (SELECT TOP 1 StatusCode FROM Lanvoza_OrderStatusChanges WHERE OrderId = o.OrderId ORDER BY StatusDate DESC) ='WAIT_BUYER_CONFIRM_GOODS' ");
            sql.Append(" OR (SELECT TOP 1 StatusCode FROM Lanvoza_OrderStatusChanges WHERE OrderId = o.OrderId ORDER BY StatusDate DESC) ='TRADE_FINISHED' ");
            sql.Append(" OR (SELECT TOP 1 StatusCode FROM Lanvoza_OrderStatusChanges WHERE OrderId = o.OrderId ORDER BY StatusDate DESC) ='PREPARE_GOODS'))");

            return sql.ToString();
        }

        
        /// <summary>
        /// 构造专题列表语句
        /// </summary>
        ///<param name="state">商品浏览状态</param>
        ///<param name="pagin">分页信息</param>
        /// <returns></returns>
        public static string BuildSubjectBrowseListByAgent(ProductState state, Pagination pagin, DataHelperProvider dataHelper, int? classId)
        {
            // Builds the full product rows for a topic list as seen by an agent. Prices come from
            // the template and agent-rank tables, and the review count and average rating come
            // from subqueries. The caller binds @TempletId, @AgentRank, @DiscountRate and
            // @RateBase. A ProductState filter, an optional exact category and an optional sort
            // narrow and order the rows.
            StringBuilder sql = new StringBuilder();
            // Stock for type 5 products is the number of rows in Lanvoza_RechargeableCards rather
            // than p.Stock. DiscountPrice is SalePrice times @DiscountRate / @RateBase; for
            // example, 95 over 100 on a price of 200 gives 190 when the parameters are decimals.
            sql.Append("SELECT p.ProductType, p.AuctionType, p.ProductId, p.CategoryId, p.CategoryId, p.BrandId, p.SKU, p.ProductName, p.ShortDescription,")
                .Append(" p.Unit, p.Points, p.Description, p.ThumbnailsUrl, p.Recommended, p.Latest, p.Hotsale, p.SpecialOffer, p.MarketPrice, p.OriginalPrice, p.Weight,")
                .Append(" Case p.ProductType When 5 then (SELECT COUNT(CardId) as Stock FROM Lanvoza_RechargeableCards WHERE ProductId =p.ProductId) ELSE  p.Stock END as Stock,")
                .Append(" p.StartTime, p.ClosingTime, p.QuantityLimit, p.ParticipateInDiscount, p.SalePrice,p.AddedDate,p.GroupQuantity, p.VistiCounts,")
                .Append(" (SELECT [Name] FROM Lanvoza_Categories WHERE CategoryId = p.CategoryId) AS CategoryName, ")
                .Append(" (SELECT SalePrice FROM Lanvoza_ProductTempletPrices WHERE TempletId = @TempletId AND ProductId = p.ProductId) AS TemplatePrice, ")
                .Append(" (SELECT SalePrice FROM Lanvoza_ProductAgentPrices WHERE RankId = @AgentRank AND  ProductId = p.ProductId) AS RankPrice, ")
                .Append(" (p.SalePrice * (@DiscountRate / @RateBase)) AS DiscountPrice,")
                .Append(" (SELECT COUNT(ProductId) FROM Lanvoza_ProductReviews WHERE ProductId = p.ProductId) AS TotalReview,")
                .Append(" (SELECT AVG(RatingValue) FROM Lanvoza_ProductReviews WHERE ProductId = p.ProductId) AS Rate,NULL AS PurchaseQuantity")
                .Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1");
            // Each ProductState member maps to one flag column. Any other state, including values
            // not listed, adds no flag filter and lists every product on sale.
            switch (state)
            {
                case ProductState.Recommend:
                    sql.Append(" AND p.Recommended =1");
                    break;
                case ProductState.Hotsale:
                    sql.Append(" AND p.Hotsale =1");
                    break;
                case ProductState.SpecialOffer:
                    sql.Append(" AND p.SpecialOffer =1");
                    break;
                case ProductState.New:
                    sql.Append(" AND p.Latest =1");
                    break;
            }
            // When classId is given, only that exact category is listed; subcategories are not
            // included.
            if (classId.HasValue)
            {
                sql.AppendFormat(" AND p.CategoryId ={0}", classId.Value);
            }
            // With a sort column set, the listing is ordered by the cleaned column, prefixed with
            // "p.", and the cleaned direction. Otherwise no ORDER BY is written.
            if (!String.IsNullOrEmpty(pagin.SortBy))
            {
                sql.AppendFormat(" ORDER BY p.{0} {1}", dataHelper.CleanSearchString(pagin.SortBy), dataHelper.CleanSearchString(pagin.SortOrder));
            }
            return sql.ToString();
        }
        /// <summary>
        /// 构造专题列表语句
        /// </summary>
        ///<param name="state">商品浏览状态</param>
        ///<param name="pagin">分页信息</param>
        /// <returns></returns>
        public static string BuildSubjectBrowseListByMember(ProductState state, Pagination pagin, DataHelperProvider dataHelper, int? classId)
        {
            // Works like the agent topic list, except that RankPrice comes from
            // Lanvoza_ProductMemberPrices. The rank is still bound through @AgentRank, so the
            // caller passes the member's rank under that name.
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT p.ProductType, p.AuctionType, p.ProductId, p.CategoryId, p.CategoryId, p.BrandId, p.SKU, p.ProductName, p.ShortDescription,")
                .Append(" p.Unit, p.Points, p.Description, p.ThumbnailsUrl, p.Recommended, p.Latest, p.Hotsale, p.SpecialOffer, p.MarketPrice, p.OriginalPrice, p.Weight,")
                .Append(" Case p.ProductType When 5 then (SELECT COUNT(CardId) as Stock FROM Lanvoza_RechargeableCards WHERE ProductId =p.ProductId) ELSE  p.Stock END as Stock,")
                .Append(" p.StartTime, p.ClosingTime, p.QuantityLimit, p.ParticipateInDiscount, p.SalePrice,p.AddedDate,p.GroupQuantity, p.VistiCounts,")
                .Append(" (SELECT [Name] FROM Lanvoza_Categories WHERE CategoryId = p.CategoryId) AS CategoryName, ")
                .Append(" (SELECT SalePrice FROM Lanvoza_ProductTempletPrices WHERE TempletId = @TempletId AND ProductId = p.ProductId) AS TemplatePrice, ")
                .Append(" (SELECT SalePrice FROM Lanvoza_ProductMemberPrices WHERE RankId = @AgentRank AND  ProductId = p.ProductId) AS RankPrice, ")
                .Append(" (p.SalePrice * (@DiscountRate / @RateBase)) AS DiscountPrice,")
                .Append(" (SELECT COUNT(ProductId) FROM Lanvoza_ProductReviews WHERE ProductId = p.ProductId) AS TotalReview,")
                .Append(" (SELECT AVG(RatingValue) FROM Lanvoza_ProductReviews WHERE ProductId = p.ProductId) AS Rate,NULL AS PurchaseQuantity")
                .Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1");
            // Only the four listed states add a flag filter; any other state lists every product
            // on sale.
            switch (state)
            {
                case ProductState.Recommend:
                    sql.Append(" AND p.Recommended =1");
                    break;
                case ProductState.Hotsale:
                    sql.Append(" AND p.Hotsale =1");
                    break;
                case ProductState.SpecialOffer:
                    sql.Append(" AND p.SpecialOffer =1");
                    break;
                case ProductState.New:
                    sql.Append(" AND p.Latest =1");
                    break;
            }
            // The optional classId is matched exactly, and the sort below follows the same rules
            // as the agent list.
            if (classId.HasValue)
            {
                sql.AppendFormat(" AND p.CategoryId ={0}", classId.Value);
            }
            if (!String.IsNullOrEmpty(pagin.SortBy))
            {
                sql.AppendFormat(" ORDER BY p.{0} {1}", dataHelper.CleanSearchString(pagin.SortBy), dataHelper.CleanSearchString(pagin.SortOrder));

            }
            return sql.ToString();
        }
        /// <summary>
        /// 构造专题列表语句
        /// </summary>
        ///<param name="state">商品浏览状态</param>
        ///<param name="pagin">分页信息</param>
        /// <returns></returns>
        public static string BuildSubjectBrowseListByAnonymous(ProductState state, Pagination pagin, DataHelperProvider dataHelper, int? classId)
        {
            // This topic list is for visitors who are not signed in. TemplatePrice, RankPrice and
            // DiscountPrice are fixed NULLs, so no price parameters need to be bound. The column
            // order matches the agent and member lists, so one reader can handle all three.
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT p.ProductType, p.AuctionType, p.ProductId, p.CategoryId, p.CategoryId, p.BrandId, p.SKU, p.ProductName, p.ShortDescription,")
                .Append(" p.Unit, p.Points, p.Description, p.ThumbnailsUrl, p.Recommended, p.Latest, p.Hotsale, p.SpecialOffer, p.MarketPrice, p.OriginalPrice, p.Weight,")
                .Append(" Case p.ProductType When 5 then (SELECT COUNT(CardId) as Stock FROM Lanvoza_RechargeableCards WHERE ProductId =p.ProductId) ELSE  p.Stock END as Stock,")
                .Append(" p.StartTime, p.ClosingTime, p.QuantityLimit, p.ParticipateInDiscount, p.SalePrice,p.AddedDate,p.GroupQuantity, p.VistiCounts,")
                .Append(" (SELECT [Name] FROM Lanvoza_Categories WHERE CategoryId = p.CategoryId) AS CategoryName, ")
                .Append(" NULL AS TemplatePrice, NULL AS RankPrice, NULL AS DiscountPrice,")
                .Append(" (SELECT COUNT(ProductId) FROM Lanvoza_ProductReviews WHERE ProductId = p.ProductId) AS TotalReview,")
                .Append(" (SELECT AVG(RatingValue) FROM Lanvoza_ProductReviews WHERE ProductId = p.ProductId) AS Rate,NULL AS PurchaseQuantity")

                .Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1");
            // The state-to-flag mapping, the exact category filter and the sort match the other
            // two topic lists.
            switch (state)
            {
                case ProductState.Recommend:
                    sql.Append(" AND p.Recommended =1");
                    break;
                case ProductState.Hotsale:
                    sql.Append(" AND p.Hotsale =1");
                    break;
                case ProductState.SpecialOffer:
                    sql.Append(" AND p.SpecialOffer =1");
                    break;
                case ProductState.New:
                    sql.Append(" AND p.Latest =1");
                    break;
            }
            if (classId.HasValue)
            {
                sql.AppendFormat(" AND p.CategoryId ={0}", classId.Value);
            }
            if (!String.IsNullOrEmpty(pagin.SortBy))
            {
                sql.AppendFormat(" ORDER BY p.{0} {1}", dataHelper.CleanSearchString(pagin.SortBy), dataHelper.CleanSearchString(pagin.SortOrder));

            }
            return sql.ToString();
        }

        /// <summary>
        /// 构造销售排行列表语句
        /// </summary>
        ///<param name="state">排行状态</param>
        /// <returns></returns>
        public static string BulidSaleTopBrowseListByAgent(RankingsState state, DataHelperProvider dataHelper)
        {
            // Builds the agent's sales-ranking list. It uses the same columns and price parameters
            // as the agent topic list, and the state chooses how products are ranked.
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT p.ProductType, p.AuctionType, p.ProductId, p.CategoryId, p.CategoryId, p.BrandId, p.SKU, p.ProductName, p.ShortDescription,")
                .Append(" p.Unit, p.Points, p.Description, p.ThumbnailsUrl, p.Recommended, p.Latest, p.Hotsale, p.SpecialOffer, p.MarketPrice, p.OriginalPrice, p.Weight,")
                .Append(" Case p.ProductType When 5 then (SELECT COUNT(CardId) as Stock FROM Lanvoza_RechargeableCards WHERE ProductId =p.ProductId) ELSE  p.Stock END as Stock,")
                .Append(" p.StartTime, p.ClosingTime, p.QuantityLimit, p.ParticipateInDiscount, p.SalePrice,p.AddedDate,p.GroupQuantity, p.VistiCounts,")
                .Append(" (SELECT [Name] FROM Lanvoza_Categories WHERE CategoryId = p.CategoryId) AS CategoryName, ")
                .Append(" (SELECT SalePrice FROM Lanvoza_ProductTempletPrices WHERE TempletId = @TempletId AND ProductId = p.ProductId) AS TemplatePrice, ")
                .Append(" (SELECT SalePrice FROM Lanvoza_ProductAgentPrices WHERE RankId = @AgentRank AND  ProductId = p.ProductId) AS RankPrice, ")
                .Append(" (p.SalePrice * (@DiscountRate / @RateBase)) AS DiscountPrice,")
                .Append(" (SELECT COUNT(ProductId) FROM Lanvoza_ProductReviews WHERE ProductId = p.ProductId) AS TotalReview,")
                .Append(" (SELECT AVG(RatingValue) FROM Lanvoza_ProductReviews WHERE ProductId = p.ProductId) AS Rate,NULL AS PurchaseQuantity");

            // The FROM clause is added inside each case because the sales states must first append
            // a SellNum column after the shared column list. Every branch ends with its own ORDER
            // BY and has no category or sort options.
            switch (state)
            {
                // Total ranks by the sum of Quantity over all order items of the product, whatever
                // the order's date.
                case RankingsState.Total:
                    sql.Append(",(SELECT SUM(Quantity) FROM Lanvoza_OrderItems WHERE ProductId = p.ProductId) AS SellNum")
                        .Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY SellNum DESC");
                    break;
                // Annual, Monthly and Daily count only order items whose order date lies strictly
                // between the current UTC time minus one year, month or day and now. For example,
                // Daily counts the last 24 hours. Products with no sales in the window get a NULL
                // SellNum.
                case RankingsState.Annual:
                    sql.Append(",(SELECT SUM(Quantity) FROM Lanvoza_OrderItems INNER Join Lanvoza_Orders ON Lanvoza_OrderItems.OrderId = Lanvoza_Orders.OrderId Where")
                       .AppendFormat(" Lanvoza_Orders.OrderDate>'{0}'AND Lanvoza_Orders.OrderDate <'{1}' AND ProductId = p.ProductId) AS SellNum",
                         SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow.AddYears(-1))),
                         SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow)))
                        .Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY SellNum DESC");

                    break;
                case RankingsState.Monthly:
                    sql.Append(",(SELECT SUM(Quantity) FROM Lanvoza_OrderItems INNER Join Lanvoza_Orders ON Lanvoza_OrderItems.OrderId = Lanvoza_Orders.OrderId Where")
                       .AppendFormat("  Lanvoza_Orders.OrderDate>'{0}' AND Lanvoza_Orders.OrderDate <'{1}' AND ProductId = p.ProductId) AS SellNum",
                         SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow.AddMonths(-1))),
                         SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow)))
                       .Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY SellNum DESC");

                    break;
                case RankingsState.Daily:
                    sql.Append(",(SELECT SUM(Quantity) FROM Lanvoza_OrderItems INNER Join Lanvoza_Orders ON Lanvoza_OrderItems.OrderId = Lanvoza_Orders.OrderId Where")
                       .AppendFormat("  Lanvoza_Orders.OrderDate>'{0}' AND Lanvoza_Orders.OrderDate <'{1}' AND ProductId = p.ProductId) AS SellNum",
                        SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow.AddDays(-1))),
                        SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow)))
                       .Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY SellNum DESC");

                    break;
                // Visits, and any state not listed, rank by visit count.
                case RankingsState.Visits:
                    sql.Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY VistiCounts DESC");
                    break;
                default:
                    sql.Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY VistiCounts DESC");
                    break;
            }

            return sql.ToString();
        }

        /// <summary>
        /// 构造销售排行列表语句
        /// </summary>
        ///<param name="state">排行状态</param>
        /// <returns></returns>
        public static string BulidSaleTopBrowseListByMember(RankingsState state, DataHelperProvider dataHelper)
        {
            // Builds the member's sales-ranking list. It is the same as the agent version except
            // that RankPrice comes from Lanvoza_ProductMemberPrices, still bound through
            // @AgentRank.
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT p.ProductType, p.AuctionType, p.ProductId, p.CategoryId, p.CategoryId, p.BrandId, p.SKU, p.ProductName, p.ShortDescription,")
                .Append(" p.Unit, p.Points, p.Description, p.ThumbnailsUrl, p.Recommended, p.Latest, p.Hotsale, p.SpecialOffer, p.MarketPrice, p.OriginalPrice, p.Weight,")
                .Append(" Case p.ProductType When 5 then (SELECT COUNT(CardId) as Stock FROM Lanvoza_RechargeableCards WHERE ProductId =p.ProductId) ELSE  p.Stock END as Stock,")
                .Append(" p.StartTime, p.ClosingTime, p.QuantityLimit, p.ParticipateInDiscount, p.SalePrice,p.AddedDate,p.GroupQuantity, p.VistiCounts,")
                .Append(" (SELECT [Name] FROM Lanvoza_Categories WHERE CategoryId = p.CategoryId) AS CategoryName, ")
                .Append(" (SELECT SalePrice FROM Lanvoza_ProductTempletPrices WHERE TempletId = @TempletId AND ProductId = p.ProductId) AS TemplatePrice, ")
                .Append(" (SELECT SalePrice FROM Lanvoza_ProductMemberPrices WHERE RankId = @AgentRank AND  ProductId = p.ProductId) AS RankPrice, ")
                .Append(" (p.SalePrice * (@DiscountRate / @RateBase)) AS DiscountPrice,")
                .Append(" (SELECT COUNT(ProductId) FROM Lanvoza_ProductReviews WHERE ProductId = p.ProductId) AS TotalReview,")
                .Append(" (SELECT AVG(RatingValue) FROM Lanvoza_ProductReviews WHERE ProductId = p.ProductId) AS Rate,NULL AS PurchaseQuantity");

            // Each case adds its own FROM and ORDER BY. The sales windows are the last year, month
            // or day in UTC, with exclusive bounds.
            switch (state)
            {
                case RankingsState.Total:
                    sql.Append(",(SELECT SUM(Quantity) FROM Lanvoza_OrderItems WHERE ProductId = p.ProductId) AS SellNum")
                        .Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY SellNum DESC");
                    break;
                case RankingsState.Annual:
                    sql.Append(",(SELECT SUM(Quantity) FROM Lanvoza_OrderItems INNER Join Lanvoza_Orders ON Lanvoza_OrderItems.OrderId = Lanvoza_Orders.OrderId Where")
                       .AppendFormat(" Lanvoza_Orders.OrderDate>'{0}'AND Lanvoza_Orders.OrderDate <'{1}' AND ProductId = p.ProductId) AS SellNum",
                         SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow.AddYears(-1))),
                         SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow)))
                        .Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY SellNum DESC");

                    break;
                case RankingsState.Monthly:
                    sql.Append(",(SELECT SUM(Quantity) FROM Lanvoza_OrderItems INNER Join Lanvoza_Orders ON Lanvoza_OrderItems.OrderId = Lanvoza_Orders.OrderId Where")
                       .AppendFormat("  Lanvoza_Orders.OrderDate>'{0}' AND Lanvoza_Orders.OrderDate <'{1}' AND ProductId = p.ProductId) AS SellNum",
                         SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow.AddMonths(-1))),
                         SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow)))
                       .Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY SellNum DESC");

                    break;
                case RankingsState.Daily:
                    sql.Append(",(SELECT SUM(Quantity) FROM Lanvoza_OrderItems INNER Join Lanvoza_Orders ON Lanvoza_OrderItems.OrderId = Lanvoza_Orders.OrderId Where")
                       .AppendFormat("  Lanvoza_Orders.OrderDate>'{0}' AND Lanvoza_Orders.OrderDate <'{1}' AND ProductId = p.ProductId) AS SellNum",
                        SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow.AddDays(-1))),
                        SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow)))
                       .Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY SellNum DESC");

                    break;
                case RankingsState.Visits:
                    sql.Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY VistiCounts DESC");
                    break;
                default:
                    sql.Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY VistiCounts DESC");
                    break;
            }

            return sql.ToString();
        }
        /// <summary>
        /// 构造销售排行列表语句
        /// </summary>
        ///<param name="state">排行状态</param>
        /// <returns></returns>
        public static string BulidSaleTopBrowseListByAnonymous(RankingsState state, DataHelperProvider dataHelper)
        {
            // Builds the sales-ranking list for visitors who are not signed in. The price columns
            // are fixed NULLs, so no parameters need binding; otherwise the ranking cases match
            // the agent and member versions.
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT p.ProductType, p.AuctionType, p.ProductId, p.CategoryId, p.CategoryId, p.BrandId, p.SKU, p.ProductName, p.ShortDescription,")
                .Append(" p.Unit, p.Points, p.Description, p.ThumbnailsUrl, p.Recommended, p.Latest, p.Hotsale, p.SpecialOffer, p.MarketPrice, p.OriginalPrice, p.Weight,")
                .Append(" Case p.ProductType When 5 then (SELECT COUNT(CardId) as Stock FROM Lanvoza_RechargeableCards WHERE ProductId =p.ProductId) ELSE  p.Stock END as Stock,")
                .Append(" p.StartTime, p.ClosingTime, p.QuantityLimit, p.ParticipateInDiscount, p.SalePrice,p.AddedDate,p.GroupQuantity, p.VistiCounts,")
                .Append(" (SELECT [Name] FROM Lanvoza_Categories WHERE CategoryId = p.CategoryId) AS CategoryName, ")
                .Append(" NULL AS TemplatePrice, NULL AS RankPrice, NULL AS DiscountPrice,")
                .Append(" (SELECT COUNT(ProductId) FROM Lanvoza_ProductReviews WHERE ProductId = p.ProductId) AS TotalReview,")
                .Append(" (SELECT AVG(RatingValue) FROM Lanvoza_ProductReviews WHERE ProductId = p.ProductId) AS Rate,NULL AS PurchaseQuantity");

            // Each sales state sums Quantity over its window, and Visits or any other state ranks
            // by VistiCounts.
            switch (state)
            {
                case RankingsState.Total:
                    sql.Append(",(SELECT SUM(Quantity) FROM Lanvoza_OrderItems WHERE ProductId = p.ProductId) AS SellNum")
                        .Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY SellNum DESC");
                    break;
                case RankingsState.Annual:
                    sql.Append(",(SELECT SUM(Quantity) FROM Lanvoza_OrderItems INNER Join Lanvoza_Orders ON Lanvoza_OrderItems.OrderId = Lanvoza_Orders.OrderId Where")
                       .AppendFormat(" Lanvoza_Orders.OrderDate>'{0}'AND Lanvoza_Orders.OrderDate <'{1}' AND ProductId = p.ProductId) AS SellNum",
                         SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow.AddYears(-1))),
                         SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow)))
                        .Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY SellNum DESC");

                    break;
                case RankingsState.Monthly:
                    sql.Append(",(SELECT SUM(Quantity) FROM Lanvoza_OrderItems INNER Join Lanvoza_Orders ON Lanvoza_OrderItems.OrderId = Lanvoza_Orders.OrderId Where")
                       .AppendFormat("  Lanvoza_Orders.OrderDate>'{0}' AND Lanvoza_Orders.OrderDate <'{1}' AND ProductId = p.ProductId) AS SellNum",
                         SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow.AddMonths(-1))),
                         SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow)))
                       .Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY SellNum DESC");

                    break;
                case RankingsState.Daily:
                    sql.Append(",(SELECT SUM(Quantity) FROM Lanvoza_OrderItems INNER Join Lanvoza_Orders ON Lanvoza_OrderItems.OrderId = Lanvoza_Orders.OrderId Where")
                       .AppendFormat("  Lanvoza_Orders.OrderDate>'{0}' AND Lanvoza_Orders.OrderDate <'{1}' AND ProductId = p.ProductId) AS SellNum",
                        SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow.AddDays(-1))),
                        SQLHelper.GetSafeSqlDateTimeFormat(SQLHelper.GetSafeSqlDateTime(DateTime.UtcNow)))
                       .Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY SellNum DESC");

                    break;
                case RankingsState.Visits:
                    sql.Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY VistiCounts DESC");
                    break;
                default:
                    sql.Append(" FROM Lanvoza_Products p (nolock) WHERE p.Deleted = 0 AND p.Upselling = 1 ORDER BY VistiCounts DESC");
                    break;
            }

            return sql.ToString();
        }


        #region Util

        /// <summary>
        /// 转换成字符串表示的
        /// </summary>
        public static string DateComparerString(int dateComparer)
        {
            // Turns a date comparer into an SQL operator: -1 gives "<", 0 gives "=", and 1 gives
            // ">". Any other value falls back to "=", so an unexpected comparer filters on an
            // exact date rather than throwing.
            switch (dateComparer)
            {
                case -1: return "<";
                case 0: return "=";
                case 1: return ">";
                default: return "=";
            }
        }
        #endregion

    }
}
