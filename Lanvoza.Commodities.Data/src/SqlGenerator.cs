/*
 * Builds SQL SELECT text for product types, attributes, price-change logs, product lists, SKU
 * lists, product exports and storefront browsing, each static method reading one query object and
 * returning a string for the caller to run. Most methods start from a fixed SELECT whose WHERE
 * already holds a condition, so every optional filter can be appended as " AND ...", and most end
 * with an optional ORDER BY built from the query's sort fields. Text values pass through
 * DataHelper.CleanSearchString or quote doubling, while numbers and ids go into the SQL unquoted.
 * The two browse builders add a UNION over extended categories and share
 * AppendExtendCategoryFilters for that half's brand and attribute filters.
 */
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using System;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Lanvoza.Commodities.Data
{
    /// <summary>
    /// Holds no fields. The only shared input across calls is HiContext.Current, which some
    /// builders read for SiteSettings.
    /// </summary>
    public sealed class SqlGenerator
    {
        public static string BuildProductTypeQuery(ProductTypeQuery query)
        {
            StringBuilder sbQuery = new StringBuilder();
            // A null TypeName becomes empty, giving LIKE '%%', which matches every non-null name.
            // Each single quote is doubled so the value stays inside the literal: "Men's" becomes
            // '%Men''s%'.
            sbQuery.AppendFormat("SELECT TypeId FROM Lanvoza_ProductTypes WHERE TypeName LIKE '%{0}%'", (query.TypeName ?? string.Empty).Replace("'", "''"));

            return sbQuery.ToString();
        }

        public static string BuildAttributesQuery(AttributeQuery query)
        {
            StringBuilder sbQuery = new StringBuilder();
            // The always-true "1 = 1" lets the optional TypeId filter start with AND whether or
            // not it is added; with no TypeId every attribute id is returned.
            sbQuery.Append("SELECT AttributeId FROM Lanvoza_Attributes WHERE 1 = 1");
            if (query.TypeId.HasValue)
            {
                sbQuery.AppendFormat(" AND TypeId = {0}", query.TypeId.Value);
            }

            if (!string.IsNullOrEmpty(query.SortBy))
            {
                // Sorting is added only when SortBy is set. SortOrder goes through the same
                // cleaning and is appended as is.
                sbQuery.AppendFormat(" ORDER BY {0} {1}", DataHelper.CleanSearchString(query.SortBy), DataHelper.CleanSearchString(query.SortOrder));
            }

            return sbQuery.ToString();
        }

        public static string BuildCategoryProductPriceGlobalSetQuery(PriceChangeLogQuery query)
        {
            StringBuilder sbQuery = new StringBuilder();
            sbQuery.AppendFormat(" SELECT RecordId FROM Lanvoza_PriceChangeLogs Where 0=0 ");
            if (query.FromDate.HasValue)
            {
                // Both date bounds are inclusive and formatted by DataHelper.GetSafeDateTimeFormat
                // before being quoted. Either bound can be left out, leaving that side open.
                sbQuery.AppendFormat(" AND  OperateDate >= '{0}'", DataHelper.GetSafeDateTimeFormat(query.FromDate.Value));
            }
            if (query.ToDate.HasValue)
            {
                sbQuery.AppendFormat(" AND  OperateDate <= '{0}'", DataHelper.GetSafeDateTimeFormat(query.ToDate.Value));
            }
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                sbQuery.AppendFormat(" ORDER BY {0} {1}", DataHelper.CleanSearchString(query.Page.SortBy), DataHelper.CleanSearchString(query.Page.SortOrder));
            }
            else
            {
                // With no sort column given, the newest log records come first.
                sbQuery.AppendFormat(" ORDER BY OperateDate desc");
            }
           
            return sbQuery.ToString();
        }

        /// <summary>
        /// Returns display columns for the product list. With no positive CategoryId it lists only
        /// products that have no category.
        /// </summary>
        public static string BuildUnclassifiedProductBrowseQuery(ProductQuery query)
        {
            HiContext context = HiContext.Current;

            StringBuilder sbQuery = new StringBuilder();

            sbQuery.Append("SELECT p.ProductId, p.ProductName, p.SKU,p.AddedDate,p.SalePrice, p.Stock, p.Recommended, p.Latest, p.Hotsale, p.SpecialOffer, p.VistiCounts FROM Lanvoza_Products p");
            sbQuery.Append(" WHERE 1 = 1");

            if (!string.IsNullOrEmpty(query.Keywords))
            {
                sbQuery.AppendFormat(" AND LOWER(p.ProductName) LIKE '%{0}%'", DataHelper.CleanSearchString(query.Keywords));
            }

            if (query.CategoryId.HasValue && query.CategoryId.Value > 0)
            {
                // @CategoryId and @Path are SQL parameters, not formatted values, so the caller
                // must add both to the command before running it. The subquery matches every
                // category whose Path starts with the @Path value.
                sbQuery.Append(" AND (p.CategoryId = @CategoryId");
                sbQuery.Append(" OR ");
                sbQuery.Append(" p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE @Path + '%'))");
            }
            else
            {
                // A missing, zero or negative CategoryId selects products whose CategoryId is 0 or
                // NULL.
                sbQuery.Append(" AND (p.CategoryId = 0 OR p.CategoryId IS NULL)");
            }

            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                // The sort column gets the p. alias, so SortBy must name a Lanvoza_Products
                // column.
                sbQuery.AppendFormat(" ORDER BY p.{0} {1}", DataHelper.CleanSearchString(query.Page.SortBy), DataHelper.CleanSearchString(query.Page.SortOrder));
            }

            return sbQuery.ToString();
        }

        public static string BuildProductQuery(ProductQuery query)
        {
            HiContext context = HiContext.Current;

            StringBuilder sbQuery = new StringBuilder();
            //导出页同时选择上架和下架商品（OnSale 与 UnSale 都有值）时不按 Upselling 筛选
            if (query.OnSale != null && query.UnSale != null)
            {
                sbQuery.Append("SELECT p.ProductId FROM Lanvoza_Products p WHERE 1 = 1");
            }
            else
            {
                // In every other case the bool maps to 1 or 0, so only on-sale or only off-sale
                // products are listed.
                sbQuery.AppendFormat("SELECT p.ProductId FROM Lanvoza_Products p WHERE p.Upselling = {0}", query.Upselling ? 1 : 0);
            }

            if (!string.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
            {
                // The SKU is cleaned and lower-cased before it is cut to
                // SiteSettings.SearchKeywordLength. For example, with a length of 10,
                // "ABCDEFGHIJKL" becomes "abcdefghij", and the LIKE then matches any SKU that
                // contains it.
                string searchKey = DataHelper.CleanSearchString(query.SKU).ToLower(CultureInfo.InvariantCulture);
                searchKey = searchKey.Length > context.SiteSettings.SearchKeywordLength ? searchKey.Substring(0, context.SiteSettings.SearchKeywordLength) : searchKey;
                sbQuery.AppendFormat(" AND LOWER(p.SKU) LIKE '%{0}%'", searchKey);
            }
            if (query.BrandId.HasValue)
            {
                sbQuery.AppendFormat(" AND p.BrandId = {0}", query.BrandId.Value);
            }
          
            if (query.SupplierId.HasValue)
            {
                sbQuery.AppendFormat(" AND p.SupplierId = {0}", query.SupplierId.Value);
            }

            // Price bounds are inclusive and appended unquoted, so either one alone gives an
            // open-ended range.
            if (query.MinSalePrice.HasValue)
                sbQuery.AppendFormat(" AND p.SalePrice >= {0}", query.MinSalePrice.Value);

            if (query.MaxSalePrice.HasValue)
                sbQuery.AppendFormat(" AND p.SalePrice <= {0}", query.MaxSalePrice.Value);

            if (!string.IsNullOrEmpty(query.Keywords))
            {                             
                sbQuery.AppendFormat(" AND LOWER(p.ProductName) LIKE '%{0}%'", DataHelper.CleanSearchString(query.Keywords));
            }

            //按不包含商品查找商品、供商品分类内选择
            if (!string.IsNullOrEmpty(query.RemoveProducts) && Regex.IsMatch(query.RemoveProducts, @"^\s*\d+(\s*,\s*\d+)*\s*$"))
            {
                sbQuery.AppendFormat(" AND p.productId not in ({0})", query.RemoveProducts);
            }

            if (query.CategoryId.HasValue)
            {
                // Matches the category itself or any category whose Path starts with that
                // category's Path plus '|'. If category 3 has Path "1|3", a category with Path
                // "1|3|9" matches. An unknown id makes the subquery NULL, so only the direct
                // CategoryId test can match.
                sbQuery.AppendFormat(" AND (p.CategoryId = {0}  OR  p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE (SELECT Path FROM Lanvoza_Categories WHERE CategoryId = {0}) + '|%'))", query.CategoryId.Value);
            }
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                sbQuery.AppendFormat(" ORDER BY p.{0} {1}", DataHelper.CleanSearchString(query.Page.SortBy), DataHelper.CleanSearchString(query.Page.SortOrder));
            }

            return sbQuery.ToString();
        }

        //获取商品SKU查询语句
        public static string BuildProductSKUQuery(ProductQuery query)
        {

            HiContext context = HiContext.Current;

            StringBuilder sbQuery = new StringBuilder();
            // The left join yields one row per SKU with all SKU columns. A product with no SKU
            // rows gives a single row of NULLs. SKU matching here uses s.SKU, and this builder has
            // no OnSale/UnSale, supplier or exclusion filters.
            sbQuery.AppendFormat("SELECT s.* FROM Lanvoza_Products p left join Lanvoza_SKUs s on p.ProductId = s.ProductId WHERE p.Upselling = {0}", query.Upselling ? 1 : 0);

            if (!string.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
            {
                string searchKey = DataHelper.CleanSearchString(query.SKU).ToLower(CultureInfo.InvariantCulture);
                searchKey = searchKey.Length > context.SiteSettings.SearchKeywordLength ? searchKey.Substring(0, context.SiteSettings.SearchKeywordLength) : searchKey;
                sbQuery.AppendFormat(" AND LOWER(s.SKU) LIKE '%{0}%'", searchKey);
            }
            if (query.BrandId.HasValue)
            {
                sbQuery.AppendFormat(" AND p.BrandId = {0}", query.BrandId.Value);
            }

            if (query.MinSalePrice.HasValue)
                sbQuery.AppendFormat(" AND p.SalePrice >= {0}", query.MinSalePrice.Value);

            if (query.MaxSalePrice.HasValue)
                sbQuery.AppendFormat(" AND p.SalePrice <= {0}", query.MaxSalePrice.Value);

            if (!string.IsNullOrEmpty(query.Keywords))
            {
                sbQuery.AppendFormat(" AND LOWER(p.ProductName) LIKE '%{0}%'", DataHelper.CleanSearchString(query.Keywords));
            }

            if (query.CategoryId.HasValue)
            {
                sbQuery.AppendFormat(" AND (p.CategoryId = {0}  OR  p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE (SELECT Path FROM Lanvoza_Categories WHERE CategoryId = {0}) + '|%'))", query.CategoryId.Value);
            }
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                sbQuery.AppendFormat(" ORDER BY p.{0} {1}", DataHelper.CleanSearchString(query.Page.SortBy), DataHelper.CleanSearchString(query.Page.SortOrder));
            }

            return sbQuery.ToString();
        }

        /// <summary>
        /// Selects the full column set for export, with the same SKU, brand, supplier, price,
        /// keyword, exclusion and category filters as BuildProductQuery.
        /// </summary>
        public static string BuildExportProductQuery(ProductQuery query)
        {

            HiContext context = HiContext.Current;

            StringBuilder sbQuery = new StringBuilder();
            sbQuery.Append("SELECT [ProductId], [TypeId], [ProductName], [SKU], [ShortDescription], [Unit], [Description], [CostPrice], ");
            sbQuery.Append("[Title], [Meta_Description], [Meta_Keywords], [Upselling], [MarketPrice], [InFocusImageUrl], [SalePrice], [Weight],[Stock] ");
            sbQuery.Append("FROM Lanvoza_Products p WHERE 1=1 ");
            
            // The Upselling filter is added only when exactly one of OnSale and UnSale is set.
            // When both or neither are set, products are exported whatever their sale state.
            if (query.UnSale !=null && query.OnSale != null)
            {
            }
            else
            {
                if(query.OnSale != null)
                {
                    sbQuery.Append(" AND Upselling=1");
                }
                else if (query.UnSale != null)
                {
                    sbQuery.Append("AND Upselling=0");
                }
            }

            if (!string.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
            {
                string searchKey = DataHelper.CleanSearchString(query.SKU).ToLower(CultureInfo.InvariantCulture);
                searchKey = searchKey.Length > context.SiteSettings.SearchKeywordLength ? searchKey.Substring(0, context.SiteSettings.SearchKeywordLength) : searchKey;
                sbQuery.AppendFormat(" AND LOWER(p.SKU) LIKE '%{0}%'", searchKey);
            }
            if (query.BrandId.HasValue)
            {
                sbQuery.AppendFormat(" AND p.BrandId = {0}", query.BrandId.Value);
            }

            if (query.SupplierId.HasValue)
            {
                sbQuery.AppendFormat(" AND p.SupplierId = {0}", query.SupplierId.Value);
            }

            if (query.MinSalePrice.HasValue)
                sbQuery.AppendFormat(" AND p.SalePrice >= {0}", query.MinSalePrice.Value);

            if (query.MaxSalePrice.HasValue)
                sbQuery.AppendFormat(" AND p.SalePrice <= {0}", query.MaxSalePrice.Value);

            if (!string.IsNullOrEmpty(query.Keywords))
            {
                sbQuery.AppendFormat(" AND LOWER(p.ProductName) LIKE '%{0}%'", DataHelper.CleanSearchString(query.Keywords));
            }

            //按不包含商品查找商品、供商品分类内选择
            if (!string.IsNullOrEmpty(query.RemoveProducts) && Regex.IsMatch(query.RemoveProducts, @"^\s*\d+(\s*,\s*\d+)*\s*$"))
            {
                sbQuery.AppendFormat(" AND p.productId not in ({0})", query.RemoveProducts);
            }

            if (query.CategoryId.HasValue)
            {
                sbQuery.AppendFormat(" AND (p.CategoryId = {0}  OR  p.CategoryId IN (SELECT CategoryId FROM Lanvoza_Categories WHERE Path LIKE (SELECT Path FROM Lanvoza_Categories WHERE CategoryId = {0}) + '|%'))", query.CategoryId.Value);
            }
            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                sbQuery.AppendFormat(" ORDER BY p.{0} {1}", DataHelper.CleanSearchString(query.Page.SortBy), DataHelper.CleanSearchString(query.Page.SortOrder));
            }

            return sbQuery.ToString();
        }

        public static string BuildProductBrowseQuerySearch(ProductBrowseQuery query)
        {
            // A null query is rejected up front, because every branch below reads its properties.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }
            HiContext context = HiContext.Current;

            StringBuilder sbQuery = new StringBuilder();

            // Browsing lists only products where Upselling is 1.
            sbQuery.Append("SELECT p.ProductId, p.DisplaySequence, p.AddedDate, p.SalePrice FROM Lanvoza_Products p WHERE p.Upselling = 1");

            if (!string.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
            {
                // Unlike the list builders, browsing matches the whole SKU exactly,
                // case-insensitively, without LIKE or truncation.
                sbQuery.AppendFormat(" AND LOWER(p.SKU) = '{0}'", DataHelper.CleanSearchString(query.SKU).ToLower(CultureInfo.InvariantCulture));
            }

            if (query.BrandId.HasValue)
            {
                // A BrandId of 0 means "any brand", so it keeps every product that has a brand.
                if (query.BrandId.Value == 0)
                {
                    sbQuery.Append(" AND p.BrandId IS NOT NULL");
                }
                else
                {
                    sbQuery.AppendFormat(" AND p.BrandId = {0}", query.BrandId.Value);
                }
            }

            if (query.MinSalePrice.HasValue)
                sbQuery.AppendFormat(" AND p.SalePrice >= {0}", query.MinSalePrice.Value);

            if (query.MaxSalePrice.HasValue)
                sbQuery.AppendFormat(" AND p.SalePrice <= {0}", query.MaxSalePrice.Value);

            // Each attribute value adds its own IN subquery, so a product must carry all of the
            // chosen values, not just one of them.
            if (query.AttributeValues.Count > 0)
            {
                foreach (AttributeValueInfo value in query.AttributeValues)
                {
                    sbQuery.AppendFormat(" AND ProductId IN ( SELECT ProductId FROM Lanvoza_ProductAttributes WHERE AttributeId={0} And ValueStr='{1}') ", value.AttributeId, DataHelper.CleanSearchString(value.ValueStr));
                }
            }

            if (!string.IsNullOrEmpty(query.SubjectType))
            {
                // SubjectType is a '|' list that needs at least two segments and a non-empty first
                // one. The last segment is never read. "Hotsale|New|" splits into "Hotsale", "New"
                // and "", and builds " AND (Hotsale = 1 OR Latest=1 ) ".
                string[] strValue = query.SubjectType.Split('|');

                if (strValue.Length > 1 && !string.IsNullOrEmpty(strValue[0].Trim()))
                {
                    string strShowWhere = string.Empty;
                    string subjectType = strValue[0].Trim();
                    if (subjectType == SubjectType.Hotsale.ToString())
                    {
                        strShowWhere += " AND (Hotsale = 1";
                    }
                    else if (subjectType == SubjectType.Discount.ToString())
                    {
                        strShowWhere += " AND (SpecialOffer = 1";
                    }
                    else if (subjectType == SubjectType.Commend.ToString())
                    {
                        strShowWhere += " AND (Recommended = 1";
                    }
                    else if (subjectType == SubjectType.New.ToString())
                    {
                        strShowWhere += " AND (Latest = 1";
                    }
                    // The loop stops before the last segment, and empty or unrecognized middle
                    // segments add nothing.
                    for (int i = 1; i < strValue.Length - 1; i++)
                    {
                        subjectType = strValue[i].Trim();
                        if (!string.IsNullOrEmpty(subjectType))
                        {
                            if (subjectType == SubjectType.Hotsale.ToString())
                            {
                                strShowWhere += string.Format(" OR Hotsale=1");
                            }
                            else if (subjectType == SubjectType.Discount.ToString())
                            {
                                strShowWhere += string.Format(" OR SpecialOffer=1");
                            }
                            else if (subjectType == SubjectType.Commend.ToString())
                            {
                                strShowWhere += string.Format(" OR Recommended=1");
                            }
                            else if (subjectType == SubjectType.New.ToString())
                            {
                                strShowWhere += string.Format(" OR Latest=1");
                            }
                        }
                    }
                    // The closing parenthesis is added only when a condition was opened, so an
                    // unmatched list appends an empty string.
                    if (!string.IsNullOrEmpty(strShowWhere))
                    {
                        strShowWhere += " ) ";
                    }
                    sbQuery.Append(strShowWhere);
                }
            }

            if (!string.IsNullOrEmpty(query.Keywords) && query.Keywords.Trim().Length > 0)
            {

                if (!query.IsPrecise)
                {//模糊搜索
                    // This overwrites query.Keywords with the cleaned text on the caller's object,
                    // and the UNION half below reads that cleaned value.
                    query.Keywords = DataHelper.CleanSearchString(query.Keywords);
                    string[] keyWords = Regex.Split(query.Keywords.Trim(), @"\s+");

                    sbQuery.AppendFormat(" AND LOWER(p.ProductName) LIKE '%{0}%'", DataHelper.CleanSearchString(keyWords[0]));
                    // At most five words are used (index 0 plus 1 to 4), and each one must appear
                    // in the name. For "red wool coat" the builder adds three LIKE conditions.
                    for (int i = 1; i < keyWords.Length && i <= 4; i++)
                    {
                        sbQuery.AppendFormat("AND LOWER(p.ProductName) LIKE '%{0}%'", DataHelper.CleanSearchString(keyWords[i]));
                    }
                }
                else
                {//完全匹配搜索
                    sbQuery.AppendFormat(" AND LOWER(p.ProductName) = '{0}'", DataHelper.CleanSearchString(query.Keywords));
                }
            }
            // Only a positive CategoryId adds the category filter and the UNION. Zero or a
            // negative id leaves browsing across all categories.
            if (query.CategoryId.HasValue)
            {
                if (query.CategoryId.Value > 0)
                {
                    sbQuery.AppendFormat(" AND (p.CategoryId = {0}  OR  p.CategoryId IN (select categoryid from Lanvoza_Categories where [path] like (SELECT Path FROM Lanvoza_Categories WHERE CategoryId = {0})+ '|%' ))", query.CategoryId.Value);

                    //处理扩展分类 
                    sbQuery.Append(" UNION ");
                    // The column list matches the first SELECT, which UNION requires. UNION also
                    // removes duplicate rows, so a product found through both its main and an
                    // extended category appears once.
                    sbQuery.Append(" SELECT pec.ProductId,p.DisplaySequence, p.AddedDate, p.SalePrice ");

                    // The extended-category half repeats every filter from the first half, because
                    // the WHERE of one UNION part does not apply to the other.
                    sbQuery.AppendFormat(" FROM Lanvoza_ProductExtendCategories pec join Lanvoza_Products p on pec.ProductId = p.ProductId WHERE p.Upselling = 1 AND (pec.CategoryId = {0}", query.CategoryId.Value);

                    sbQuery.AppendFormat(" OR  pec.CategoryId IN (select categoryid from Lanvoza_Categories where [path] like (SELECT Path FROM Lanvoza_Categories WHERE CategoryId = {0})+ '|%' ))", query.CategoryId.Value);

                    AppendExtendCategoryFilters(sbQuery, query);

                    if (!string.IsNullOrEmpty(query.SKU) && query.SKU.Length > 0)
                    {
                        sbQuery.AppendFormat(" AND p.SKU = '{0}'", DataHelper.CleanSearchString(query.SKU).ToLower(CultureInfo.InvariantCulture));
                    }

                    if (query.MinSalePrice.HasValue)
                        sbQuery.AppendFormat(" AND p.SalePrice >= {0}", query.MinSalePrice.Value);

                    if (query.MaxSalePrice.HasValue)
                        sbQuery.AppendFormat(" AND p.SalePrice <= {0}", query.MaxSalePrice.Value);

                    if (!string.IsNullOrEmpty(query.SubjectType))
                    {

                        string[] strValue = query.SubjectType.Split('|');

                        if (strValue.Length > 1 && !string.IsNullOrEmpty(strValue[0].Trim()))
                        {
                            string strShowWhere = string.Empty;
                            string subjectType = strValue[0].Trim();
                            if (subjectType == SubjectType.Hotsale.ToString())
                            {
                                strShowWhere += " AND (Hotsale = 1";
                            }
                            else if (subjectType == SubjectType.Discount.ToString())
                            {
                                strShowWhere += " AND (SpecialOffer = 1";
                            }
                            else if (subjectType == SubjectType.Commend.ToString())
                            {
                                strShowWhere += " AND (Recommended = 1";
                            }
                            else if (subjectType == SubjectType.New.ToString())
                            {
                                strShowWhere += " AND (Latest = 1";
                            }
                            for (int i = 1; i < strValue.Length - 1; i++)
                            {
                                subjectType = strValue[i].Trim();
                                if (!string.IsNullOrEmpty(subjectType))
                                {
                                    if (subjectType == SubjectType.Hotsale.ToString())
                                    {
                                        strShowWhere += string.Format(" OR Hotsale=1");
                                    }
                                    else if (subjectType == SubjectType.Discount.ToString())
                                    {
                                        strShowWhere += string.Format(" OR SpecialOffer=1");
                                    }
                                    else if (subjectType == SubjectType.Commend.ToString())
                                    {
                                        strShowWhere += string.Format(" OR Recommended=1");
                                    }
                                    else if (subjectType == SubjectType.New.ToString())
                                    {
                                        strShowWhere += string.Format(" OR Latest=1");
                                    }
                                }
                            }
                            if (!string.IsNullOrEmpty(strShowWhere))
                            {
                                strShowWhere += " ) ";
                            }
                            sbQuery.Append(strShowWhere);
                        }
                    }
                    // This half splits on single spaces, not on whitespace runs like the first
                    // half, so its word count can differ.
                    if (!string.IsNullOrEmpty(query.Keywords))
                    {
                        if (!query.IsPrecise)
                        {//模糊搜索   
                            string[] keywords = query.Keywords.Split(' ');
                            if (keywords.Length > 0)
                            {
                                // i is fixed at the smaller of 5 and the piece count. Empty pieces
                                // from repeated spaces are skipped but still use up one of the
                                // five slots. "red  coat" gives "red", "" and "coat", which is two
                                // LIKE conditions.
                                for (int i = keywords.Length > 5 ? 5 : keywords.Length, j = 0; j < i; j++)
                                {
                                    if (!string.IsNullOrEmpty(keywords[j]))
                                    {
                                        sbQuery.AppendFormat(" AND LOWER(p.ProductName) LIKE '%{0}%' ", DataHelper.CleanSearchString(keywords[j]));
                                    }
                                }
                            }
                        }
                        else
                        {//完全匹配搜索
                            sbQuery.AppendFormat(" AND LOWER(p.ProductName) = '{0}' ", DataHelper.CleanSearchString(query.Keywords));
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(query.Page.SortBy))
            {
                // No p. prefix here, because an ORDER BY after a UNION can use only result
                // columns. SortBy must therefore be ProductId, DisplaySequence, AddedDate or
                // SalePrice.
                sbQuery.AppendFormat(" ORDER BY {0} {1}", DataHelper.CleanSearchString(query.Page.SortBy), DataHelper.CleanSearchString(query.Page.SortOrder));
            }

            return sbQuery.ToString();
        }

        /// <summary>
        /// The brand and attribute filters of the extended-category part of a browse query (the UNION with
        /// Lanvoza_ProductExtendCategories, where the columns need the p. alias).
        /// </summary>
        private static void AppendExtendCategoryFilters(StringBuilder sbQuery, ProductBrowseQuery query)
        {
            if (query.BrandId.HasValue)
            {
                if (query.BrandId.Value == 0)
                {
                    sbQuery.Append(" AND p.BrandId IS NOT NULL");
                }
                else
                {
                    sbQuery.AppendFormat(" AND p.BrandId = {0}", query.BrandId.Value);
                }
            }

            // An empty AttributeValues list adds nothing. Each value adds an IN subquery, so all
            // of them must match.
            foreach (AttributeValueInfo value in query.AttributeValues)
            {
                sbQuery.AppendFormat(" AND p.ProductId IN ( SELECT ProductId FROM Lanvoza_ProductAttributes WHERE AttributeId={0} And ValueStr='{1}') ", value.AttributeId, DataHelper.CleanSearchString(value.ValueStr));
            }
        }

        /// <summary>
        /// Same browse shape as BuildProductBrowseQuerySearch, but filtered only by attributes,
        /// brand and the categoryId argument, with no SKU, price, subject or keyword filters.
        /// </summary>
        public static string BuildCategoryProductBrowseQuerySearch(ProductBrowseQuery page, int categoryId)
        {
            StringBuilder sbQuery = new StringBuilder();
            sbQuery.Append("SELECT p.ProductId, p.DisplaySequence, p.AddedDate, p.SalePrice FROM Lanvoza_Products p WHERE p.Upselling = 1");

            if (page.AttributeValues.Count > 0)
            {
                foreach (AttributeValueInfo value in page.AttributeValues)
                {
                    sbQuery.AppendFormat(" AND ProductId IN ( SELECT ProductId FROM Lanvoza_ProductAttributes WHERE AttributeId={0} And ValueStr='{1}') ", value.AttributeId, DataHelper.CleanSearchString(value.ValueStr));
                }
            }

            if (page.BrandId.HasValue)
            {
                if (page.BrandId.Value == 0)
                {
                    // The BrandId column needs no alias here because this part reads only
                    // Lanvoza_Products.
                    sbQuery.Append(" AND BrandId IS NOT NULL");
                }
                else
                {
                    sbQuery.AppendFormat(" AND BrandId = {0}", page.BrandId.Value);
                }
            }

            // A categoryId of zero or less skips both the category filter and the UNION, leaving
            // only the attribute and brand filters over all on-sale products.
            if (categoryId > 0)
            {
                sbQuery.AppendFormat(" AND (p.CategoryId = {0}  OR  p.CategoryId IN (select categoryid from Lanvoza_Categories where [path] like (SELECT Path FROM Lanvoza_Categories WHERE CategoryId = {0})+ '|%' ))",categoryId);

                //处理扩展分类 
                sbQuery.Append(" UNION ");
                sbQuery.Append(" SELECT pec.ProductId,p.DisplaySequence, p.AddedDate, p.SalePrice ");

                sbQuery.AppendFormat(" FROM Lanvoza_ProductExtendCategories pec join Lanvoza_Products p on pec.ProductId = p.ProductId WHERE p.Upselling = 1 AND (pec.CategoryId = {0}", categoryId);

                sbQuery.AppendFormat(" OR  pec.CategoryId IN (select categoryid from Lanvoza_Categories where [path] like (SELECT Path FROM Lanvoza_Categories WHERE CategoryId = {0})+ '|%' ))", categoryId);

                AppendExtendCategoryFilters(sbQuery, page);
            }


            if (!string.IsNullOrEmpty(page.Page.SortBy))
            {
                // As in the other browse builder, the sort column must be one of the result
                // columns, because the ORDER BY can follow a UNION.
                sbQuery.AppendFormat(" ORDER BY {0} {1}", DataHelper.CleanSearchString(page.Page.SortBy), DataHelper.CleanSearchString(page.Page.SortOrder.ToString()));
            }
            return sbQuery.ToString();
        }
    }
}
