/*
 * Static business entry point for products, categories, brands and suppliers, built on the
 * ProductDataProvider and CategoryDataProvider singletons. Adding or updating a product runs
 * several provider writes inside one DbTransaction on a CoreDataProvider connection, rolls back at
 * the first failure and maps that failure to a ProductActionStatus. The category table and the
 * brand table are cached through HiCache under two keys. Reads fill the cache, and the category
 * and brand write methods here remove the key afterwards so the next read reloads it. Category
 * lookups, full names, top-level and sub-category lists all filter the cached category DataTable
 * instead of querying again. Most remaining methods pass straight through to a provider.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

using Lanvoza.SystemServices;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品、分类、品牌、供货商的业务入口
    /// </summary>
    public static class ProductCatalog
    {
        /// <summary>
        /// Key for the whole category table. GetCategories fills it, and ClearCategoriesCache
        /// removes it after category writes.
        /// </summary>
        private const string CATEGORIES_CACHEKEY = "DataCache-Categories";
        /// <summary>
        /// Key for the whole brand table used by GetBrandCategories(bool, bool). Each brand write
        /// method below removes it.
        /// </summary>
        private const string BRANDCATEGORIES_CACHEKEY = "DataCache-BrandCategories";

        #region 商品

        /// <summary>
        /// 添加商品及其规格、属性、图片、相关商品和配件，全部在一个事务中完成；
        /// 没有规格时以商品货号登记一个默认规格。成功后按会员等级生成等级价格
        /// </summary>
        public static ProductActionStatus AddProduct(ProductInfo product, SKUItemCollection skus, IList<AttributeValueInfo> attributes, ArrayList images, IList<int> relatedProducts, IList<ProductAccessoriesInfo> accessories)
        {
            // A null product fails with UnknowError before any connection is opened.
            if (product == null)
            {
                return ProductActionStatus.UnknowError;
            }
            // Without caller SKUs, DefaultSkus builds one SKU from the product's own SKU and
            // stock, so the product is always stored with at least one SKU row.
            bool hasSkus = (skus != null) && (skus.Count > 0);
            SKUItemCollection productSkus = hasSkus ? skus : DefaultSkus(product);
            ProductActionStatus status = ProductActionStatus.UnknowError;
            ProductDataProvider provider = ProductDataProvider.Instance();
            using (DbConnection connection = CoreDataProvider.Instance().Database.CreateConnection())
            {
                connection.Open();
                DbTransaction dbTran = connection.BeginTransaction();
                try
                {
                    // The duplicate check runs inside the transaction and before any insert. The
                    // code returned tells which input clashed: DuplicateSKUItem when the caller's
                    // SKU list clashes, and DuplicateSKU when the product's own code used as the
                    // default SKU clashes.
                    if (provider.ExitsSKUs(productSkus, dbTran))
                    {
                        dbTran.Rollback();
                        return hasSkus ? ProductActionStatus.DuplicateSKUItem : ProductActionStatus.DuplicateSKU;
                    }
                    int productId = provider.AddProduct(product, dbTran);
                    // A non-positive id from the insert is treated as a failed insert.
                    if (productId <= 0)
                    {
                        dbTran.Rollback();
                        return ProductActionStatus.UnknowError;
                    }
                    // The new id is written back onto the product before the dependent inserts,
                    // and the same product object is later passed to AddKidRankPrice.
                    product.ProductId = productId;
                    // Status is set before each step so that, if the step throws, the catch block
                    // rolls back and returns that step's code. For example, an exception inside
                    // AddProductPrice yields MemberDiscountError. AddProductPrice's own result is
                    // not checked, so this code only comes from an exception.
                    status = ProductActionStatus.MemberDiscountError;
                    provider.AddProductPrice(product, dbTran);
                    status = ProductActionStatus.SKUError;
                    if (!provider.AddProductSKUs(productId, productSkus, dbTran))
                    {
                        dbTran.Rollback();
                        return ProductActionStatus.SKUError;
                    }
                    // Attributes, images, related products and accessories are each optional. A
                    // null or empty argument skips the step and leaves status unchanged.
                    if ((attributes != null) && (attributes.Count > 0))
                    {
                        status = ProductActionStatus.AttributeError;
                        if (!provider.AddProductAttributes(productId, attributes, dbTran))
                        {
                            dbTran.Rollback();
                            return ProductActionStatus.AttributeError;
                        }
                    }
                    if ((images != null) && (images.Count > 0))
                    {
                        status = ProductActionStatus.ImageError;
                        if (!provider.AddProductImanges(productId, images, dbTran))
                        {
                            dbTran.Rollback();
                            return ProductActionStatus.ImageError;
                        }
                    }
                    if ((relatedProducts != null) && (relatedProducts.Count > 0))
                    {
                        status = ProductActionStatus.RelateProductError;
                        if (!provider.AddRelatedProduct(productId, relatedProducts, dbTran))
                        {
                            dbTran.Rollback();
                            return ProductActionStatus.RelateProductError;
                        }
                    }
                    if ((accessories != null) && (accessories.Count > 0))
                    {
                        status = ProductActionStatus.AccessoriesRepeat;
                        if (!provider.AddProductAccessories(productId, accessories, dbTran))
                        {
                            dbTran.Rollback();
                            return ProductActionStatus.AccessoriesRepeat;
                        }
                    }
                    // Status becomes Success only after Commit returns. If Commit itself throws,
                    // the catch block returns the code of the last step that set status.
                    dbTran.Commit();
                    status = ProductActionStatus.Success;
                }
                catch
                {
                    // The exception is rolled back and swallowed rather than rethrown. The caller
                    // only sees the code of the step that was in progress, or UnknowError if the
                    // throw came before the product insert.
                    dbTran.Rollback();
                    return status;
                }
            }
            // This line is reached only after a commit, because every failure path returns
            // earlier. The call gets no transaction and its result is not checked, so it cannot
            // undo the committed product.
            provider.AddKidRankPrice(product);
            return status;
        }

        /// <summary>
        /// 修改商品的基本信息、规格和属性（一个事务）；图片、配件、相关商品另行维护
        /// </summary>
        public static ProductActionStatus UpdateProduct(ProductInfo product)
        {
            // A null product fails with UnknowError before any connection is opened.
            if (product == null)
            {
                return ProductActionStatus.UnknowError;
            }
            // This follows the same default-SKU rule as AddProduct, but reads the SKUs from
            // product.SKUs.
            SKUItemCollection productSkus = ((product.SKUs != null) && (product.SKUs.Count > 0)) ? product.SKUs : DefaultSkus(product);
            ProductActionStatus status = ProductActionStatus.UnknowError;
            ProductDataProvider provider = ProductDataProvider.Instance();
            using (DbConnection connection = CoreDataProvider.Instance().Database.CreateConnection())
            {
                connection.Open();
                DbTransaction dbTran = connection.BeginTransaction();
                try
                {
                    // The base row is updated first. A false result rolls back and reports
                    // UnknowError.
                    if (!provider.UpdateProduct(product, dbTran))
                    {
                        dbTran.Rollback();
                        return ProductActionStatus.UnknowError;
                    }
                    status = ProductActionStatus.SKUError;
                    // SKUs are replaced in this order: delete the product's SKUs, check for
                    // duplicates, then insert. Checking after the delete keeps the product's own
                    // old SKU codes from counting as duplicates. Any of the three failing gives
                    // SKUError; unlike AddProduct, there is no separate duplicate code here.
                    if (!provider.DeleteProductSKUS(product.ProductId, dbTran) || provider.ExitsSKUs(productSkus, dbTran)
                        || !provider.AddProductSKUs(product.ProductId, productSkus, dbTran))
                    {
                        dbTran.Rollback();
                        return ProductActionStatus.SKUError;
                    }
                    // Attributes are written only when the list is non-empty. A null or empty list
                    // skips the step.
                    if ((product.Attributes != null) && (product.Attributes.Count > 0))
                    {
                        status = ProductActionStatus.AttributeError;
                        if (!provider.AddProductAttributes(product.ProductId, product.Attributes, dbTran))
                        {
                            dbTran.Rollback();
                            return ProductActionStatus.AttributeError;
                        }
                    }
                    dbTran.Commit();
                    status = ProductActionStatus.Success;
                }
                catch
                {
                    // The exception is rolled back and swallowed. The returned status is the code
                    // of the step in progress: UnknowError during the base update, then SKUError,
                    // then AttributeError.
                    dbTran.Rollback();
                }
            }
            return status;
        }

        /// <summary>
        /// 没有规格的商品以商品货号、商品库存登记一个不带规格值的规格
        /// </summary>
        private static SKUItemCollection DefaultSkus(ProductInfo product)
        {
            // Only SKU and Stock are set. The other SKUItem members keep their defaults.
            SKUItemCollection skus = new SKUItemCollection();
            SKUItem item = new SKUItem();
            item.SKU = product.SKU;
            item.Stock = product.Stock;
            skus.Add(item);
            return skus;
        }

        public static bool UploadProduct(ProductInfo product, DataTable productSKUs, DataTable productAttributes, DataTable productImages)
        {
            return ProductDataProvider.Instance().UploadProduct(product, productSKUs, productAttributes, productImages);
        }

        /// <summary>
        /// This DataTable overload differs from UpdateProduct(ProductInfo). It applies no
        /// default-SKU rule and no status mapping here, and returns only the provider's bool.
        /// </summary>
        public static bool UpdateProduct(ProductInfo product, DataTable productSKUs, DataTable productAttributes, DataTable productImages)
        {
            return ProductDataProvider.Instance().UpdateProduct(product, productSKUs, productAttributes, productImages);
        }

        public static bool ImportProducts(DataSet productData, int categoryId, bool upselling, bool includeCostPrice, bool includeStock, bool includeImages)
        {
            // Only the first table of the set is imported, and any others are ignored. A null set
            // or one with no tables returns false without calling the provider.
            if ((productData == null) || (productData.Tables.Count == 0))
            {
                return false;
            }
            return ProductDataProvider.Instance().ImportProducts(productData.Tables[0], categoryId, upselling, includeCostPrice, includeStock, includeImages);
        }

        public static ProductInfo GetProductDetails(int productId, bool includeExtra)
        {
            return ProductDataProvider.Instance().GetProductDetails(productId, includeExtra);
        }

        public static ProductBrowseInfo GetProductBrowseDetails(int productId)
        {
            return ProductDataProvider.Instance().GetProductBrowseDetails(productId);
        }

        public static int GetMaxSequence()
        {
            return ProductDataProvider.Instance().GetMaxSequence();
        }

        public static int GetProductIdBySku(string sku)
        {
            return ProductDataProvider.Instance().GetProductIdBySku(sku);
        }

        /// <summary>
        /// Three GetProducts overloads return different shapes: a paged query result, a list of
        /// infos by id, and a DataTable looked up by SKU codes.
        /// </summary>
        public static DbQueryResult GetProducts(ProductQuery query)
        {
            return ProductDataProvider.Instance().GetProducts(query);
        }

        public static IList<ProductInfo> GetProducts(IList<int> productIds)
        {
            return ProductDataProvider.Instance().GetProducts(productIds);
        }

        public static DataTable GetProducts(IList<string> skus)
        {
            return ProductDataProvider.Instance().GetProducts(skus);
        }

        public static DbQueryResult GetProductSkus(ProductQuery query)
        {
            return ProductDataProvider.Instance().GetProductSkus(query);
        }

        public static DbQueryResult GetUnclassifiedProducts(ProductQuery query)
        {
            return ProductDataProvider.Instance().GetUnclassifiedProducts(query);
        }

        public static DataTable GetGroupBuyProducts(ProductQuery query)
        {
            return ProductDataProvider.Instance().GetGroupBuyProducts(query);
        }

        public static DataSet GetExportProducts(ProductQuery query)
        {
            return ProductDataProvider.Instance().GetExportProducts(query);
        }

        public static DataSet GetProductByQuery(string query)
        {
            return ProductDataProvider.Instance().GetProductByQuery(query);
        }

        public static DataSet GetDataByTableName(string tableName)
        {
            return ProductDataProvider.Instance().GetDataByTableName(tableName);
        }

        public static DbQueryResult GetNoProductCheck()
        {
            return ProductDataProvider.Instance().GetNoProductCheck();
        }

        public static DataTable GetVistiedProducts(IList<int> productIds)
        {
            return ProductDataProvider.Instance().GetVistiedProducts(productIds);
        }

        public static DataTable GetSubjectList(SubjectListQuery query)
        {
            return ProductDataProvider.Instance().GetSubjectList(query);
        }

        public static DataTable GetPriceList(SubjectListQuery query)
        {
            return ProductDataProvider.Instance().GetPriceList(query);
        }

        public static DbQueryResult GetDefaultCountDownProductList(SubjectListQuery query)
        {
            return ProductDataProvider.Instance().GetDefaultCountDownProductList(query);
        }

        public static DbQueryResult GetDefaultGroupBuyProductList(SubjectListQuery query)
        {
            return ProductDataProvider.Instance().GetDefaultGroupBuyProductList(query);
        }

        public static IList<string> GetProductImages(int productId)
        {
            return ProductDataProvider.Instance().GetProductImages(productId);
        }

        /// <summary>
        /// The single URL is wrapped in an ArrayList so it can reuse AddProductImanges. The
        /// transaction argument is null, where AddProduct passes its own transaction.
        /// </summary>
        public static bool AddProductImage(int productId, string imageUrl)
        {
            ArrayList images = new ArrayList();
            images.Add(imageUrl);
            return ProductDataProvider.Instance().AddProductImanges(productId, images, null);
        }

        public static bool DeleteProductImage(int productId, string imageUrl)
        {
            return ProductDataProvider.Instance().DeleteProductImage(productId, imageUrl);
        }

        public static bool AddProductAccessories(int productId, IList<ProductAccessoriesInfo> accessories)
        {
            // A null or empty list returns false without calling the provider.
            if ((accessories == null) || (accessories.Count == 0))
            {
                return false;
            }
            return ProductDataProvider.Instance().AddProductAccessories(productId, accessories, null);
        }

        public static bool DeleteProductAccessory(int productId, string accessorySKU)
        {
            return ProductDataProvider.Instance().DeleteProductAccessory(productId, accessorySKU);
        }

        public static bool AddRelatedProduct(int productId, IList<int> relatedProducts)
        {
            // A null or empty list returns false without calling the provider.
            if ((relatedProducts == null) || (relatedProducts.Count == 0))
            {
                return false;
            }
            return ProductDataProvider.Instance().AddRelatedProduct(productId, relatedProducts, null);
        }

        public static bool DeleteRelatedProduct(int productId, int relateProductId)
        {
            return ProductDataProvider.Instance().DeleteRelatedProduct(productId, relateProductId);
        }

        public static int DeleteProduct(IList<int> productIdList)
        {
            return ProductDataProvider.Instance().DeleteProduct(productIdList);
        }

        public static int UpShelf(IList<int> productIdList)
        {
            return ProductDataProvider.Instance().UpShelfProduct(productIdList);
        }

        public static int OffShelf(IList<int> productIdList)
        {
            return ProductDataProvider.Instance().OffShelfProduct(productIdList);
        }

        /// <summary>
        /// 切换商品的推荐、新品、热销、特价标记
        /// </summary>
        public static bool UpdateSaleSelect(int productId, string selectName)
        {
            // Only these four exact names reach the provider, and the comparison is ordinal and
            // case-sensitive. For example, "hotsale" returns false without any call.
            if ((selectName != "Recommended") && (selectName != "Latest") && (selectName != "Hotsale") && (selectName != "SpecialOffer"))
            {
                return false;
            }
            return ProductDataProvider.Instance().UpdateSaleSelect(productId, selectName);
        }

        public static bool UpdateProductCategory(int productId, int newCategoryId)
        {
            return ProductDataProvider.Instance().UpdateProductCategory(productId, newCategoryId);
        }

        public static int ReSetProductPrice()
        {
            return ProductDataProvider.Instance().ReSetProductPrice();
        }

        public static IList<ProductNotifyInfo> ProductNotifyGet(int productId)
        {
            return ProductDataProvider.Instance().ProductNotifyGet(productId);
        }

        public static void DeleteProductNotify(int productId)
        {
            ProductDataProvider.Instance().DeleteProductNotify(productId);
        }

        #endregion

        #region 分类

        /// <summary>
        /// 所有分类（缓存）
        /// </summary>
        public static DataTable GetCategories()
        {
            // The cast uses as, so a missing entry or a non-DataTable entry is treated as a cache
            // miss and reloaded.
            DataTable categories = HiCache.Get(CATEGORIES_CACHEKEY) as DataTable;
            if (categories == null)
            {
                categories = CategoryDataProvider.Instance().GetCategories();
                // A null table from the provider is not cached, so the next call queries again.
                if (categories != null)
                {
                    HiCache.Insert(CATEGORIES_CACHEKEY, categories, 360);
                }
            }
            return categories;
        }

        private static void ClearCategoriesCache()
        {
            // After removal, the next GetCategories call reloads the table from
            // CategoryDataProvider.
            HiCache.Remove(CATEGORIES_CACHEKEY);
        }

        public static CategoryInfo GetCategory(int categoryId)
        {
            // The lookup reads the cached table, so it sees category data as of the last cache
            // clear. A missing table or a missing id gives null.
            DataTable categories = GetCategories();
            if (categories == null)
            {
                return null;
            }
            // The filter is built from the int id, for example "CategoryId = 12". Only the first
            // matching row is converted.
            DataRow[] rows = categories.Select("CategoryId = " + categoryId);
            if (rows.Length == 0)
            {
                return null;
            }
            return CategoryDataProvider.ConvertDataRowToProductCategory(rows[0]);
        }

        /// <summary>
        /// 分类的完整名称，从顶级分类起以“ >> ”连接，如 "服装 >> 男装 >> 衬衫"；分类不存在时为 null
        /// </summary>
        public static string GetFullCategory(int categoryId)
        {
            CategoryInfo category = GetCategory(categoryId);
            if (category == null)
            {
                return null;
            }
            // GetCategory is passed as the lookup, so every parent is also resolved from the
            // cached table.
            return JoinCategoryNames(category, GetCategory);
        }

        /// <summary>
        /// 沿上级分类向上拼接分类名称；上级分类缺失时停止，同一分类不重复经过
        /// </summary>
        public static string JoinCategoryNames(CategoryInfo category, Func<int, CategoryInfo> getCategory)
        {
            // Trace with Shirts (12, parent 5), Men (5, parent 1) and Clothing (1, no parent): the
            // name starts as "Shirts", becomes "Men >> Shirts", then "Clothing >> Men >> Shirts".
            // The loop stops because parent 1 has no parent. The category argument must not be
            // null.
            string name = category.Name;
            List<int> visited = new List<int>();
            visited.Add(category.CategoryId);
            // A parent id that is null, zero or negative marks a top-level category, matching the
            // filter used by GetMainCategories. An id already visited stops the walk. For example,
            // a category that names itself as parent yields just its own name, and a loop such as
            // 3→4→3 ends after one step.
            while (category.ParentCategoryId.HasValue && (category.ParentCategoryId.Value > 0) && !visited.Contains(category.ParentCategoryId.Value))
            {
                visited.Add(category.ParentCategoryId.Value);
                category = getCategory(category.ParentCategoryId.Value);
                // If a parent is not found, the walk stops and the names joined so far are
                // returned.
                if (category == null)
                {
                    break;
                }
                name = category.Name + " >> " + name;
            }
            return name;
        }

        /// <summary>
        /// 分类所属的顶级分类（分类本身是顶级分类时即为它自己）
        /// </summary>
        public static CategoryInfo GetMainCategory(int categoryId)
        {
            CategoryInfo category = GetCategory(categoryId);
            // A missing category gives null. A category with an empty Path is returned as its own
            // top-level category.
            if ((category == null) || string.IsNullOrEmpty(category.Path))
            {
                return category;
            }
            int mainCategoryId;
            // The first '|' segment of Path is taken as the top-level id. For example, Path
            // "1|5|12" for category 12 resolves to category 1. An unparsable first segment, or one
            // equal to the category's own id, returns the category itself.
            if (int.TryParse(category.Path.Split('|')[0], out mainCategoryId) && (mainCategoryId != categoryId))
            {
                // This can return null if the top-level category is missing from the cached table.
                return GetCategory(mainCategoryId);
            }
            return category;
        }

        private static IList<CategoryInfo> SelectCategories(string filter, int maxNum, int strLength)
        {
            IList<CategoryInfo> list = new List<CategoryInfo>();
            DataTable categories = GetCategories();
            if (categories == null)
            {
                return list;
            }
            // Rows come back in DisplaySequence order, so "the first maxNum" means the lowest
            // sequence values.
            DataRow[] rows = categories.Select(filter, "DisplaySequence ASC");
            // A maxNum of zero or less, or one not below the row count, takes all rows. For
            // example, maxNum 3 over 10 rows takes 3, and maxNum 20 over 10 rows takes 10.
            int count = ((maxNum > 0) && (maxNum < rows.Length)) ? maxNum : rows.Length;
            for (int i = 0; i < count; i++)
            {
                // A positive strLength selects the converter overload that takes a length.
                // Otherwise the plain converter is used.
                list.Add((strLength > 0) ? CategoryDataProvider.ConvertDataRowToProductCategory(rows[i], strLength) : CategoryDataProvider.ConvertDataRowToProductCategory(rows[i]));
            }
            return list;
        }

        /// <summary>
        /// 顶级分类
        /// </summary>
        public static IList<CategoryInfo> GetMainCategories()
        {
            // A null or non-positive ParentCategoryId is treated as top level.
            return SelectCategories("ParentCategoryId IS NULL OR ParentCategoryId <= 0", 0, 0);
        }

        /// <summary>
        /// 前 maxNum 个顶级分类，maxNum 不大于 0 时全部
        /// </summary>
        public static IList<CategoryInfo> GetMaxMainCategories(int maxNum)
        {
            return SelectCategories("ParentCategoryId IS NULL OR ParentCategoryId <= 0", maxNum, 0);
        }

        /// <summary>
        /// 前 maxNum 个顶级分类，名称超过 strLength 个字时截断
        /// </summary>
        public static IList<CategoryInfo> GetMaxMainCategories(int maxNum, int strLength)
        {
            return SelectCategories("ParentCategoryId IS NULL OR ParentCategoryId <= 0", maxNum, strLength);
        }

        /// <summary>
        /// 前 maxNum 个直接下级分类，maxNum 不大于 0 时全部
        /// </summary>
        public static IList<CategoryInfo> GetMaxSubCategories(int parentCategoryId, int maxNum)
        {
            // Only direct children match. Deeper descendants are not included.
            return SelectCategories("ParentCategoryId = " + parentCategoryId, maxNum, 0);
        }

        /// <summary>
        /// 直接下级分类，给出关键字时只取名称或说明含关键字的
        /// </summary>
        public static IList<CategoryInfo> SearchCategories(int parentCategoryId, string keywords)
        {
            string filter = "ParentCategoryId = " + parentCategoryId;
            if (!string.IsNullOrEmpty(keywords))
            {
                // Single quotes are doubled to stay inside the filter's string literal. '[', '*'
                // and '%' are bracketed so LIKE treats them as literal characters, for example
                // "50%" becomes "50[%]". '[' is replaced first; otherwise the brackets added for
                // '*' and '%' would themselves be escaped again.
                string key = keywords.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]");
                // The % on each side makes this a contains-match, applied to both Name and
                // Description.
                filter += " AND (Name LIKE '%" + key + "%' OR Description LIKE '%" + key + "%')";
            }
            return SelectCategories(filter, 0, 0);
        }

        public static CategoryActionStatus AddCategory(CategoryInfo category)
        {
            if (category == null)
            {
                return CategoryActionStatus.UnknowError;
            }
            // A non-positive new id returns UnknowError, skips the rank-price step and leaves the
            // cache alone.
            int categoryId = CategoryDataProvider.Instance().CreateCategory(category);
            if (categoryId <= 0)
            {
                return CategoryActionStatus.UnknowError;
            }
            // The id is stored on the category before AddCategroyRankPrice so that call receives
            // the newly created id.
            category.CategoryId = categoryId;
            CategoryDataProvider.Instance().AddCategroyRankPrice(category);
            ClearCategoriesCache();
            return CategoryActionStatus.Success;
        }

        public static CategoryActionStatus UpdateCategory(CategoryInfo category)
        {
            // The cache is cleared whatever status the provider returns.
            CategoryActionStatus status = CategoryDataProvider.Instance().UpdateCategory(category);
            ClearCategoriesCache();
            return status;
        }

        public static CategoryActionStatus DeleteCategory(int categoryId)
        {
            // The cache is cleared whatever status the provider returns.
            CategoryActionStatus status = CategoryDataProvider.Instance().DeleteCategory(categoryId);
            ClearCategoriesCache();
            return status;
        }

        public static int DisplaceCategory(int fromCategoryId, int toCategory)
        {
            return CategoryDataProvider.Instance().DisplaceCategory(fromCategoryId, toCategory);
        }

        public static void SwapCategorySequence(int categoryId, CategoryZIndex zIndex)
        {
            CategoryDataProvider.Instance().SwapCategorySequence(categoryId, zIndex);
            // The cache is cleared because the swap changes DisplaySequence, which orders every
            // cached category list.
            ClearCategoriesCache();
        }

        public static IList<CategoryInfo> GetExtendCategories(int productId)
        {
            return CategoryDataProvider.Instance().GetExtendCategories(productId);
        }

        public static bool AddProductToCategory(int productId, int categoryId)
        {
            return CategoryDataProvider.Instance().AddProductToCategory(productId, categoryId);
        }

        public static bool RemoveProductFromCategory(int productId, int categoryId)
        {
            return CategoryDataProvider.Instance().RemoveProductFromCategory(productId, categoryId);
        }

        #endregion

        #region 品牌

        /// <summary>
        /// 所有品牌；cacheable 为 true 时使用缓存，flush 为 true 时先清除缓存
        /// </summary>
        public static DataTable GetBrandCategories(bool cacheable, bool flush)
        {
            // The flags combine as follows. (true, false) reads from the cache. (true, true)
            // evicts, reloads and stores. (false, any) evicts and reloads without storing, so it
            // also empties the cache for other callers.
            if (flush || !cacheable)
            {
                HiCache.Remove(BRANDCATEGORIES_CACHEKEY);
            }
            DataTable brands = HiCache.Get(BRANDCATEGORIES_CACHEKEY) as DataTable;
            if (brands == null)
            {
                brands = CategoryDataProvider.Instance().GetBrandCategories();
                // Only cacheable calls store the result, and a null table is never stored.
                if (cacheable && (brands != null))
                {
                    HiCache.Insert(BRANDCATEGORIES_CACHEKEY, brands, 360);
                }
            }
            return brands;
        }

        public static DbQueryResult GetBrandCategories(Pagination pagin)
        {
            return CategoryDataProvider.Instance().GetBrandCategories(pagin);
        }

        public static BrandCategoryInfo GetBrandCategory(int brandId)
        {
            return CategoryDataProvider.Instance().GetBrandCategory(brandId);
        }

        /// <summary>
        /// 添加品牌及其关联的商品类型
        /// </summary>
        public static CategoryActionStatus AddBrandCategory(BrandCategoryInfo brandCategory)
        {
            int brandId;
            CategoryActionStatus status = CategoryDataProvider.Instance().CreateUpdateDeleteBrandCategory(brandCategory, DataProviderAction.Create, out brandId);
            // Product types are linked only when creation succeeded with a positive id and the
            // list is non-empty. This is a separate provider call, not one transaction with the
            // create.
            if ((status == CategoryActionStatus.Success) && (brandId > 0) && (brandCategory.ProductTypes != null) && (brandCategory.ProductTypes.Count > 0))
            {
                CategoryDataProvider.Instance().AddBrandProductTypes(brandId, brandCategory.ProductTypes);
            }
            // The brand cache is removed whether or not the create succeeded.
            HiCache.Remove(BRANDCATEGORIES_CACHEKEY);
            return status;
        }

        /// <summary>
        /// 修改品牌，并以 ProductTypes 替换其关联的商品类型
        /// </summary>
        public static CategoryActionStatus UpdateBrandCategory(BrandCategoryInfo brandCategory)
        {
            int brandId;
            CategoryActionStatus status = CategoryDataProvider.Instance().CreateUpdateDeleteBrandCategory(brandCategory, DataProviderAction.Update, out brandId);
            if (status == CategoryActionStatus.Success)
            {
                // On success, all existing type links are deleted before the new ones are added. A
                // null or empty ProductTypes therefore leaves the brand with no linked types. The
                // links use brandCategory.BrandId rather than the out value.
                CategoryDataProvider.Instance().DeleteBrandProductTypes(brandCategory.BrandId);
                if ((brandCategory.ProductTypes != null) && (brandCategory.ProductTypes.Count > 0))
                {
                    CategoryDataProvider.Instance().AddBrandProductTypes(brandCategory.BrandId, brandCategory.ProductTypes);
                }
            }
            HiCache.Remove(BRANDCATEGORIES_CACHEKEY);
            return status;
        }

        public static bool DeleteBrandCategory(int brandId)
        {
            // A delete only needs BrandId, so a fresh info carries just that. The out id is not
            // used.
            BrandCategoryInfo brandCategory = new BrandCategoryInfo();
            brandCategory.BrandId = brandId;
            int deletedId;
            CategoryActionStatus status = CategoryDataProvider.Instance().CreateUpdateDeleteBrandCategory(brandCategory, DataProviderAction.Delete, out deletedId);
            HiCache.Remove(BRANDCATEGORIES_CACHEKEY);
            // Only Success maps to true. Every other status returns false, and the cache is
            // already cleared.
            return status == CategoryActionStatus.Success;
        }

        public static bool BrandIsHaveProducts(int brandId)
        {
            return CategoryDataProvider.Instance().BrandHaveProducts(brandId);
        }

        public static int BrandTopDisplaySequenceGet()
        {
            return CategoryDataProvider.Instance().BrandTopDisplaySequenceGet();
        }

        public static void UpdateBrandCategorieDisplaySequence(int brandId, SortAction action)
        {
            CategoryDataProvider.Instance().UpdateBrandCategorieDisplaySequence(brandId, action);
            HiCache.Remove(BRANDCATEGORIES_CACHEKEY);
        }

        #endregion

        #region 供货商

        public static bool CreateSupplier(SupplierInfo supplier)
        {
            // Create, update and delete all go through one provider method, selected by
            // DataProviderAction.
            return ProductDataProvider.Instance().CreateUpdateDeleteSupplier(supplier, DataProviderAction.Create);
        }

        public static bool UpdateSupplier(SupplierInfo supplier)
        {
            return ProductDataProvider.Instance().CreateUpdateDeleteSupplier(supplier, DataProviderAction.Update);
        }

        public static bool DeleteSupplier(int supplierId)
        {
            // A delete only needs SupplierId, so a fresh info carries just that.
            SupplierInfo supplier = new SupplierInfo();
            supplier.SupplierId = supplierId;
            return ProductDataProvider.Instance().CreateUpdateDeleteSupplier(supplier, DataProviderAction.Delete);
        }

        public static SupplierInfo GetSupplier(int supplierId)
        {
            return ProductDataProvider.Instance().GetSupplier(supplierId);
        }

        /// <summary>
        /// total is set by the provider as an out value for paging.
        /// </summary>
        public static IList<SupplierInfo> GetSuppliers(int pageIndex, int pageSize, out int total)
        {
            return ProductDataProvider.Instance().GetSuppliers(pageIndex, pageSize, out total);
        }

        #endregion
    }
}
