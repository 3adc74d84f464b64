/*
 * Static entry point for catalog work, mostly forwarding each call to
 * ProductCatalogDataProvider.Instance() and returning its result unchanged. Methods that change
 * products, attributes or lookup items first reject null input, then write an operation log
 * through EventLogs only when the provider reports success. The log text comes from the "Logs"
 * global resource and is formatted with the invariant culture. Product updates are refused with
 * GroupBuying while a group-purchase product has a group-purchase quantity above zero. Category
 * and brand lookups load a whole DataTable once, keep it in HiCache, and filter it in memory with
 * DataTable.Select, turning rows into CategoryInfo objects through PopulateCategoryFromDataRow.
 */
namespace Lanvoza.Common
{
    using Lanvoza.SystemServices;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Web;
    using System.Web.Caching;

    /// <summary>
    /// Holds only static members over shared provider and cache state; the private constructor
    /// below keeps it from being instantiated.
    /// </summary>
    public sealed class ProductCatalog
    {
        /// <summary>
        /// Key of the cached brand table; GetBrandCategories reads, inserts and removes the entry
        /// under this same string.
        /// </summary>
        private const string BRANDCATEGORY_CACHEKEY = "Lanvoza-BrandCategories";
        /// <summary>
        /// Key of the cached category table; GetCategories reads, inserts and removes the entry
        /// under this same string.
        /// </summary>
        private const string CATEGORY_CACHEKEY = "Lanvoza-Categories";

        /// <summary>
        /// Private so callers use the static members only.
        /// </summary>
        private ProductCatalog()
        {
        }

        public static DataSet GetCategoryBrowseList()
        {
            return ProductCatalogDataProvider.Instance().GetCategoryBrowseList();
        }

        public static GiftInfo GetGiftDetails(int giftId)
        {
            return ProductCatalogDataProvider.Instance().GetGiftDetails(giftId);
        }

        public static int GetGroupPurchaseQuantity(int productId)
        {
            return ProductCatalogDataProvider.Instance().GetGroupPurchaseQuantity(productId);
        }

        /// <summary>
        /// Returns UnknowError for a null product without calling the provider; otherwise returns
        /// the provider's status, logging the product name only on Success.
        /// </summary>
        public static ProductActionStatus AddProduct(ProductInfo product)
        {
            if (product == null)
            {
                return ProductActionStatus.UnknowError;
            }
            ProductActionStatus status = ProductActionStatus.UnknowError;
            status = ProductCatalogDataProvider.Instance().AddProduct(product);
            if (status == ProductActionStatus.Success)
            {
                object[] args = new object[] { product.ProductName };
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_CreateProduct"), args));
            }
            return status;
        }

        /// <summary>
        /// A group-purchase product that already has a group-purchase quantity above zero returns
        /// GroupBuying before any write, so neither the provider nor the log is reached; a null
        /// product gives UnknowError.
        /// </summary>
        public static ProductActionStatus UpdateProductTemplet(ProductInfo product)
        {
            if (product == null)
            {
                return ProductActionStatus.UnknowError;
            }
            ProductActionStatus status = ProductActionStatus.UnknowError;
            // The quantity lookup only runs for GroupPurchase products, because && stops on the
            // first false test.
            if ((product.AuctionType == AuctionType.GroupPurchase) && (GetGroupPurchaseQuantity(product.ProductId) > 0))
            {
                return ProductActionStatus.GroupBuying;
            }
            status = ProductCatalogDataProvider.Instance().UpdateProductTemplet(product);
            if (status == ProductActionStatus.Success)
            {
                object[] args = new object[] { product.ProductId };
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateProduct"), args));
            }
            return status;
        }

        /// <summary>
        /// Forwards to the provider and returns nothing, so the caller gets no success flag.
        /// </summary>
        public static void ResetProductAddion(int productId)
        {
            ProductCatalogDataProvider.Instance().ResetProductAddion(productId);
        }

        /// <summary>
        /// Applies the same null and group-purchase guards as UpdateProductTemplet, then turns the
        /// provider's boolean into a status: true gives Success (and a log entry), false gives
        /// UnknowError.
        /// </summary>
        public static ProductActionStatus UpdateProductOptions(ProductInfo product, Dictionary<int, ProductLookupListInfo> options)
        {
            if (product == null)
            {
                return ProductActionStatus.UnknowError;
            }
            if ((product.AuctionType == AuctionType.GroupPurchase) && (GetGroupPurchaseQuantity(product.ProductId) > 0))
            {
                return ProductActionStatus.GroupBuying;
            }
            bool updated = ProductCatalogDataProvider.Instance().UpdateProductOptions(product.ProductId, options);
            if (updated)
            {
                object[] args = new object[] { product.ProductId };
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateProduct"), args));
            }
            return (updated ? ProductActionStatus.Success : ProductActionStatus.UnknowError);
        }

        /// <summary>
        /// Same flow as UpdateProductTemplet, but the full product goes to the provider's
        /// UpdateProduct; the log records the product id, not its name.
        /// </summary>
        public static ProductActionStatus UpdateProduct(ProductInfo product)
        {
            if (product == null)
            {
                return ProductActionStatus.UnknowError;
            }
            ProductActionStatus status = ProductActionStatus.UnknowError;
            if ((product.AuctionType == AuctionType.GroupPurchase) && (GetGroupPurchaseQuantity(product.ProductId) > 0))
            {
                return ProductActionStatus.GroupBuying;
            }
            status = ProductCatalogDataProvider.Instance().UpdateProduct(product);
            if (status == ProductActionStatus.Success)
            {
                object[] args = new object[] { product.ProductId };
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_UpdateProduct"), args));
            }
            return status;
        }

        /// <summary>
        /// Returns the number of products the provider deleted; an empty list returns 0 without a
        /// provider call, and the log entry carries the count, so it is written only when at least
        /// one row went.
        /// </summary>
        public static int DeleteProduct(IList<int> productIdList)
        {
            if (productIdList.Count == 0)
            {
                return 0;
            }
            int deletedCount = ProductCatalogDataProvider.Instance().DeleteProduct(productIdList);
            if (deletedCount > 0)
            {
                object[] args = new object[] { deletedCount };
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_DeleteProduct"), args));
            }
            return deletedCount;
        }

        /// <summary>
        /// Picks the view by the current request's user: an agent gets the agent variant and a
        /// member gets the member variant, both keyed by HiContext.Current.User.UserId, so it needs
        /// a current context with a user.
        /// </summary>
        public static ProductBrowseInfo GetProductDetails(int productId)
        {
            if (HiContext.Current.User.IsAgent)
            {
                return ProductCatalogDataProvider.Instance().GetProductDetailsByAgent(productId, HiContext.Current.User.UserId);
            }
            return ProductCatalogDataProvider.Instance().GetProductDetailsByMember(productId, HiContext.Current.User.UserId);
        }

        /// <summary>
        /// Always takes the member view, for the given user id instead of the current user.
        /// </summary>
        public static ProductBrowseInfo GetProductDetails(int productId, int userId)
        {
            return ProductCatalogDataProvider.Instance().GetProductDetailsByMember(productId, userId);
        }

        public static ProductLookupListGet GetProductLookupListByMember(int productId, int userId)
        {
            return ProductCatalogDataProvider.Instance().GetProductLookupListByMember(productId, userId);
        }

        public static RecordTable GetProducts(ProductQuery query)
        {
            return ProductCatalogDataProvider.Instance().GetProducts(query);
        }

        public static RecordTable GetProductToCreateOrder(ProductQuery query)
        {
            return ProductCatalogDataProvider.Instance().GetProductToCreateOrder(query);
        }

        /// <summary>
        /// Both ids are nullable and are passed through as they are.
        /// </summary>
        public static ProductImageItemInfo GetProductIcon(int? productId, int? imageId)
        {
            return ProductCatalogDataProvider.Instance().GetProductIcon(productId, imageId);
        }

        public static ProductImageItemInfo GetProductImage(int? productId, int? imageId)
        {
            return ProductCatalogDataProvider.Instance().GetProductImage(productId, imageId);
        }

        public static bool AddProductToCategory(int productId, int categoryId)
        {
            return ProductCatalogDataProvider.Instance().AddProductToCategory(productId, categoryId);
        }

        public static bool RemoveProductFromCategory(int productId, int categoryId)
        {
            return ProductCatalogDataProvider.Instance().RemoveProductFromCategory(productId, categoryId);
        }

        /// <summary>
        /// A null attribute returns false without a provider call; the log entry holds the product
        /// id and the attribute's AttributeId.
        /// </summary>
        public static bool AddAttributeToProduct(int productId, AttributeValueInfo attribute)
        {
            if (attribute == null)
            {
                return false;
            }
            bool added = ProductCatalogDataProvider.Instance().AddAttributeToProduct(productId, attribute);
            if (added)
            {
                object[] args = new object[] { productId, attribute.AttributeId };
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_AddProductAttribute"), args));
            }
            return added;
        }

        /// <summary>
        /// Logs the product and attribute ids only when the provider reports the removal.
        /// </summary>
        public static bool RemoveAttributeFromProduct(int productId, int attributeId)
        {
            bool removed = ProductCatalogDataProvider.Instance().RemoveAttributeFromProduct(productId, attributeId);
            if (removed)
            {
                object[] args = new object[] { productId, attributeId };
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_RemoveProductAttribute"), args));
            }
            return removed;
        }

        /// <summary>
        /// A null item returns false; on success the log records the product id and the item's
        /// CLListId.
        /// </summary>
        public static bool AddLookupItemToProduct(int productId, ProductLookupListInfo lookupItem)
        {
            if (lookupItem == null)
            {
                return false;
            }
            bool added = ProductCatalogDataProvider.Instance().AddLookupItemToProduct(productId, lookupItem);
            if (added)
            {
                object[] args = new object[] { productId, lookupItem.CLListId };
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_AddProductLookupItem"), args));
            }
            return added;
        }

        /// <summary>
        /// Logs only when the provider reports a removal, with the product id and cLListId.
        /// </summary>
        public static bool RemoveLookupItemFromProduct(int productId, int cLListId)
        {
            bool removed = ProductCatalogDataProvider.Instance().RemoveLookupItemFromProduct(productId, cLListId);
            if (removed)
            {
                object[] args = new object[] { productId, cLListId };
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_RemoveProductLookupItem"), args));
            }
            return removed;
        }

        /// <summary>
        /// A null option returns false; on success the log records product id, cLListId and the
        /// option's CLLItemId.
        /// </summary>
        public static bool AddOptionToLookupItem(int productId, int cLListId, ProductLookupListInfo option)
        {
            if (option == null)
            {
                return false;
            }
            bool added = ProductCatalogDataProvider.Instance().AddOptionToLookupItem(productId, cLListId, option);
            if (added)
            {
                object[] args = new object[] { productId, cLListId, option.CLLItemId };
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_AddProductLookupItemOption"), args));
            }
            return added;
        }

        /// <summary>
        /// Logs the three ids only when the provider reports the option removed.
        /// </summary>
        public static bool RemoveOptionFromLookupItem(int productId, int cLListId, int cLLItemId)
        {
            bool removed = ProductCatalogDataProvider.Instance().RemoveOptionFromLookupItem(productId, cLListId, cLLItemId);
            if (removed)
            {
                object[] args = new object[] { productId, cLListId, cLLItemId };
                EventLogs.WriteOperationLog(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("Logs", "IDS_Log_RemoveProductLookupItemOption"), args));
            }
            return removed;
        }

        /// <summary>
        /// Forwards without a log entry, unlike the attribute and lookup-item methods above.
        /// </summary>
        public static bool AddRelatedProduct(int productId, int relatedTypeId, int relatedProductId)
        {
            return ProductCatalogDataProvider.Instance().AddRelatedProduct(productId, relatedTypeId, relatedProductId);
        }

        public static bool RemoveRelatedProduct(int productId, int relatedProductId)
        {
            return ProductCatalogDataProvider.Instance().RemoveRelatedProduct(productId, relatedProductId);
        }

        /// <summary>
        /// Returns the provider's count; a null or empty list returns 0 without reaching the
        /// provider.
        /// </summary>
        public static int UpShelf(IList<int> productIdList)
        {
            if ((productIdList == null) || (productIdList.Count == 0))
            {
                return 0;
            }
            return ProductCatalogDataProvider.Instance().UpShelfProduct(productIdList);
        }

        private static bool CheckUpShelf(int productId)
        {
            return (productId > 0);
        }

        /// <summary>
        /// Same guard as UpShelf: null or empty gives 0 and no provider call.
        /// </summary>
        public static int OffShelf(IList<int> productIdList)
        {
            if ((productIdList == null) || (productIdList.Count == 0))
            {
                return 0;
            }
            return ProductCatalogDataProvider.Instance().OffShelfProduct(productIdList);
        }

        private static bool CheckOffShelf(int productId)
        {
            return (productId > 0);
        }

        /// <summary>
        /// A null image returns false; nothing is logged either way.
        /// </summary>
        public static bool AddImageToProduct(int productId, ProductImageInfo image)
        {
            if (image == null)
            {
                return false;
            }
            return ProductCatalogDataProvider.Instance().AddImageToProduct(productId, image);
        }

        public static bool RemoveImageFromProduct(int productId, int productImageId)
        {
            return ProductCatalogDataProvider.Instance().RemoveImageFromProduct(productId, productImageId);
        }

        /// <summary>
        /// A null package item returns false; otherwise the provider's result is returned unlogged.
        /// </summary>
        public static bool AddItemToPackageProduct(int productId, PackageSalesItemInfo packageItem)
        {
            if (packageItem == null)
            {
                return false;
            }
            return ProductCatalogDataProvider.Instance().AddItemToPackageProduct(productId, packageItem);
        }

        public static bool RemoveItemFromPackageProduct(int productId, int packageProductId)
        {
            return ProductCatalogDataProvider.Instance().RemoveItemFromPackageProduct(productId, packageProductId);
        }

        public static DataSet GetProductImages(int productId)
        {
            return ProductCatalogDataProvider.Instance().GetProductImages(productId);
        }

        /// <summary>
        /// Differs from the other GetProductDetails overloads: it returns a ProductInfo from the
        /// provider's GetProductDetails, with includeExtra passed through, rather than a
        /// ProductBrowseInfo.
        /// </summary>
        public static ProductInfo GetProductDetails(int productId, bool includeExtra)
        {
            return ProductCatalogDataProvider.Instance().GetProductDetails(productId, includeExtra);
        }

        public static Dictionary<int, ProductLookupListInfo> GetProductOptions(int productId)
        {
            return ProductCatalogDataProvider.Instance().GetProductOptions(productId);
        }

        public static DataSet GetRelatedProducts(int productId)
        {
            return ProductCatalogDataProvider.Instance().GetRelatedProducts(productId);
        }

        /// <summary>
        /// Replaces each returned category's Name with its full ancestor path from GetFullCategory,
        /// so callers see e.g. "Electronics &gt;&gt; Phones"; a category missing from the cached
        /// table gets a null Name.
        /// </summary>
        public static IList<CategoryInfo> GetExtendCategories(int productId)
        {
            IList<CategoryInfo> list = ProductCatalogDataProvider.Instance().GetExtendCategories(productId);
            // Changes the CategoryInfo objects in place in the list the provider returned.
            foreach (CategoryInfo info in list)
            {
                info.Name = GetFullCategory(info.CategoryId);
            }
            return list;
        }

        public static IList<ProductInfo> GetPackageProducts(int productId)
        {
            return ProductCatalogDataProvider.Instance().GetPackageProducts(productId);
        }

        public static void UpdateSaleSelect(int productId, string selectName)
        {
            ProductCatalogDataProvider.Instance().UpdateSaleSelect(productId, selectName);
        }

        public static void UpdateProductStock(int productId, int? stock)
        {
            ProductCatalogDataProvider.Instance().UpdateProductStock(productId, stock);
        }

        /// <summary>
        /// A null review returns 0 without a provider call; otherwise the provider's int is
        /// returned.
        /// </summary>
        public static int AddReview(ProductReviewInfo productReview)
        {
            if (productReview == null)
            {
                return 0;
            }
            return ProductCatalogDataProvider.Instance().AddReview(productReview);
        }

        public static bool isReview(int userId, int productId)
        {
            return ProductCatalogDataProvider.Instance().isReview(userId, productId);
        }

        /// <summary>
        /// An empty or null ReplyContent returns false before the provider is called.
        /// </summary>
        public static bool ReplyReview(ProductReviewReplyInfo productReviewReply)
        {
            if (string.IsNullOrEmpty(productReviewReply.ReplyContent))
            {
                return false;
            }
            return ProductCatalogDataProvider.Instance().ReplyReview(productReviewReply);
        }

        public static RecordTable GetProductReviews(int productId, Pagination page)
        {
            return ProductCatalogDataProvider.Instance().GetProductReviews(productId, page);
        }

        /// <summary>
        /// The provider fills total through the out parameter alongside the returned DataSet.
        /// </summary>
        public static DataSet GetProductReviewsAndReplys(ProductReviewsAndReplysQuery query, out int total)
        {
            return ProductCatalogDataProvider.Instance().GetProductReviewsAndReplys(query, out total);
        }

        public static int GetProductReviewStatistics(int productId, int ratingValue)
        {
            return ProductCatalogDataProvider.Instance().GetProductReviewStatistics(productId, ratingValue);
        }

        public static int GetProductReviewReplysCount(int productId)
        {
            return ProductCatalogDataProvider.Instance().GetProductReviewReplysCount(productId);
        }

        public static ProductReviewInfo GetProductReviewInfo(long reviewid)
        {
            return ProductCatalogDataProvider.Instance().GetProductReviewInfo(reviewid);
        }

        /// <summary>
        /// Null or empty lists return 0 with no provider call.
        /// </summary>
        public static int DeleteReview(IList<int> reviews)
        {
            if ((reviews == null) || (reviews.Count == 0))
            {
                return 0;
            }
            return ProductCatalogDataProvider.Instance().DeleteReview(reviews);
        }

        public static int AddConsultation(ProductConsultationInfo productConsultation)
        {
            return ProductCatalogDataProvider.Instance().AddConsultation(productConsultation);
        }

        public static DataSet GetProductConsultationsAndReplys(ProductConsultationsAndReplysQuery query, out int total)
        {
            return ProductCatalogDataProvider.Instance().GetProductConsultationsAndReplys(query, out total);
        }

        public static int GetMaxCategoryLevel()
        {
            return ProductCatalogDataProvider.Instance().GetMaxCategoryLevel();
        }

        /// <summary>
        /// Looks the id up in the cached category table rather than querying the provider, and
        /// returns the first matching row as a CategoryInfo, or null when no row matches or the
        /// table could not be loaded.
        /// </summary>
        public static CategoryInfo GetCategory(int categoryId)
        {
            DataTable categories = GetCategories(true, false);
            if (categories == null)
            {
                return null;
            }
            CategoryInfo info = null;
            // The id is an int, so the filter text is a plain number, e.g. "CategoryId = 12".
            DataRow[] rowArray = categories.Select("CategoryId = " + categoryId);
            if (rowArray.Length > 0)
            {
                info = PopulateCategoryFromDataRow(rowArray[0]);
            }
            return info;
        }

        /// <summary>
        /// Shared cache path for every category reader: flush or a non-cacheable call removes the
        /// entry first, then the table is read from HiCache and, if absent, loaded from the
        /// provider.
        /// </summary>
        private static DataTable GetCategories(bool cacheable, bool flush)
        {
            if (flush || !cacheable)
            {
                HiCache.Remove("Lanvoza-Categories");
            }
            DataTable categories;
            if ((categories = HiCache.Get("Lanvoza-Categories") as DataTable) == null)
            {
                categories = ProductCatalogDataProvider.Instance().GetCategories();
                // A non-cacheable call or a null load is not stored, so the next cacheable call
                // loads again; the 360 passed to HiCache.Insert is forwarded as is, with normal
                // priority.
                if (cacheable && (categories != null))
                {
                    HiCache.Insert("Lanvoza-Categories", categories, 360, CacheItemPriority.Normal);
                }
            }
            return categories;
        }

        /// <summary>
        /// Builds the name path by walking ParentCategoryId upward through GetCategory, prepending
        /// each parent's name with " &gt;&gt; ". Example: category 12 "Phones" with parent 3
        /// "Electronics", which has no parent, gives "Electronics &gt;&gt; Phones".
        /// </summary>
        public static string GetFullCategory(int categoryId)
        {
            CategoryInfo category = GetCategory(categoryId);
            if (category == null)
            {
                return null;
            }
            string name = category.Name;
            // The walk ends at a category with no parent, or when a parent id is not in the table;
            // in the latter case the path built so far is returned.
            while ((category != null) && category.ParentCategoryId.HasValue)
            {
                int? parentCategoryId = category.ParentCategoryId;
                category = GetCategory(parentCategoryId.Value);
                if (category != null)
                {
                    name = category.Name + " >> " + name;
                }
            }
            return name;
        }

        /// <summary>
        /// Passes flush as true, so every call drops the cached category table and reloads it from
        /// the provider before filtering.
        /// </summary>
        public static IList<CategoryInfo> GetMainCategories()
        {
            IList<CategoryInfo> list = new List<CategoryInfo>();
            DataTable categories = GetCategories(true, true);
            if (categories == null)
            {
                return list;
            }
            // Keeps only depth-1 rows whose parent is null or not positive, sorted by
            // DisplaySequence ascending.
            foreach (DataRow row in categories.Select("Depth = 1 AND (ParentCategoryId <= 0 OR ParentCategoryId IS NULL)", "DisplaySequence ASC"))
            {
                list.Add(PopulateCategoryFromDataRow(row));
            }
            return list;
        }

        /// <summary>
        /// Returns up to maxNum root categories in DisplaySequence order; also reloads the table on
        /// each call, and unlike GetMainCategories does not filter on Depth.
        /// </summary>
        public static IList<CategoryInfo> GetMaxMainCategories(int maxNum)
        {
            IList<CategoryInfo> list = new List<CategoryInfo>();
            DataTable categories = GetCategories(true, true);
            if (categories == null)
            {
                return list;
            }
            DataRow[] rowArray = categories.Select("ParentCategoryId <= 0 OR ParentCategoryId IS NULL", "DisplaySequence ASC");
            // Truncation happens only when maxNum is positive and no larger than the row count.
            // With 5 roots: maxNum 3 gives the first 3, while maxNum 0 or 10 falls through and
            // gives all 5.
            if ((maxNum > 0) && (maxNum <= rowArray.Length))
            {
                for (int i = 0; i < maxNum; i++)
                {
                    list.Add(PopulateCategoryFromDataRow(rowArray[i]));
                }
                return list;
            }
            foreach (DataRow row in rowArray)
            {
                list.Add(PopulateCategoryFromDataRow(row));
            }
            return list;
        }

        /// <summary>
        /// Starts from the CategoryInfo deserialized from the AttributeXml column; a null result or
        /// any exception while deserializing falls back to an empty CategoryInfo, and the columns
        /// below then overwrite its fields.
        /// </summary>
        public static CategoryInfo PopulateCategoryFromDataReader(IDataReader reader)
        {
            if (reader == null)
            {
                return null;
            }
            CategoryInfo info = null;
            try
            {
                info = Serializer.ConvertToObject(reader["AttributeXml"] as string, typeof(CategoryInfo)) as CategoryInfo;
                if (info == null)
                {
                    info = new CategoryInfo();
                }
            }
            catch
            {
                info = new CategoryInfo();
            }
            // Nullable text columns map DBNull to an empty string and ParentCategoryId maps DBNull
            // to null.
            info.IconUrl = (reader["IconUrl"] == DBNull.Value) ? string.Empty : ((string) reader["IconUrl"]);
            info.IndexChar = (reader["IndexChar"] == DBNull.Value) ? string.Empty : ((string) reader["IndexChar"]);
            info.Meta_Description = (reader["Meta_Description"] == DBNull.Value) ? string.Empty : ((string) reader["Meta_Description"]);
            info.Meta_Keywords = (reader["Meta_Keywords"] == DBNull.Value) ? string.Empty : ((string) reader["Meta_Keywords"]);
            info.Description = (reader["Description"] == DBNull.Value) ? string.Empty : ((string) reader["Description"]);
            info.Notes = (reader["Notes"] == DBNull.Value) ? string.Empty : ((string) reader["Notes"]);
            info.ParentCategoryId = (reader["ParentCategoryId"] == DBNull.Value) ? null : ((int?) reader["ParentCategoryId"]);
            // The remaining columns are cast directly, so a DBNull in any of them throws
            // InvalidCastException. RewriteName is not read here.
            info.CategoryId=(int)reader["CategoryId"];
            info.Name=(string)reader["Name"];
            info.DisplaySequence=(int)reader["DisplaySequence"];
            info.Depth=(int)reader["Depth"];
            info.Path=(string)reader["Path"];
            info.DisplayRecommend=(bool)reader["DisplayRecommend"];
            info.DisplayLatest=(bool)reader["DisplayLatest"];
            info.DisplayHotsale=(bool)reader["DisplayHotsale"];
            info.DisplaySpecial=(bool)reader["DisplaySpecial"];
            return info;
        }

        /// <summary>
        /// Builds a CategoryInfo from the columns alone, with no AttributeXml step, using the same
        /// DBNull rules as the reader version; this is the converter every cached-table lookup in
        /// this class uses.
        /// </summary>
        public static CategoryInfo PopulateCategoryFromDataRow(DataRow row)
        {
            if (row == null)
            {
                return null;
            }
            CategoryInfo info = new CategoryInfo();
            info.IconUrl = (row["IconUrl"] == DBNull.Value) ? string.Empty : ((string) row["IconUrl"]);
            info.IndexChar = (row["IndexChar"] == DBNull.Value) ? string.Empty : ((string) row["IndexChar"]);
            info.Meta_Description = (row["Meta_Description"] == DBNull.Value) ? string.Empty : ((string) row["Meta_Description"]);
            info.Meta_Keywords = (row["Meta_Keywords"] == DBNull.Value) ? string.Empty : ((string) row["Meta_Keywords"]);
            info.Description = (row["Description"] == DBNull.Value) ? string.Empty : ((string) row["Description"]);
            info.Notes = (row["Notes"] == DBNull.Value) ? string.Empty : ((string) row["Notes"]);
            info.ParentCategoryId = (row["ParentCategoryId"] == DBNull.Value) ? null : ((int?) row["ParentCategoryId"]);
            info.CategoryId = (int) row["CategoryId"];
            info.Name = (string) row["Name"];
            info.DisplaySequence = (int) row["DisplaySequence"];
            info.Depth = (int) row["Depth"];
            info.Path = (string) row["Path"];
            info.DisplayRecommend = (bool) row["DisplayRecommend"];
            info.DisplayLatest = (bool) row["DisplayLatest"];
            info.DisplayHotsale = (bool) row["DisplayHotsale"];
            info.DisplaySpecial = (bool) row["DisplaySpecial"];
            // RewriteName is set only when the column holds a value; otherwise the property keeps
            // whatever a new CategoryInfo starts with.
            if (row["RewriteName"] != DBNull.Value)
            {
                info.RewriteName = (string) row["RewriteName"];
            }
            return info;
        }

        /// <summary>
        /// Builds a DataTable.Select filter from the query and returns the matches in
        /// DisplaySequence order; a null query or an unloaded table gives an empty list.
        /// </summary>
        public static IList<CategoryInfo> SearchCategories(CategoryQuery categoryQuery, CategorySearchType searchType)
        {
            IList<CategoryInfo> list = new List<CategoryInfo>();
            DataTable categories = GetCategories(true, false);
            if ((categoryQuery == null) || (categories == null))
            {
                return list;
            }
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(categoryQuery.KeyWords))
            {
                // Single quotes are doubled so the keyword stays inside the quoted LIKE pattern.
                // Example: "kid's" becomes "(Name LIKE '%kid''s%' OR Description LIKE
                // '%kid''s%')".
                string keyWords = categoryQuery.KeyWords.Replace("'", "''");
                builder.Append("(Name LIKE '%" + keyWords + "%' OR Description LIKE '%" + keyWords + "%')");
            }
            // SubCategory search treats CategoryId as a parent and matches its children; any other
            // search type matches the category itself. With keywords and CategoryId 5 the
            // SubCategory filter ends in " AND ParentCategoryId=5".
            if (searchType == CategorySearchType.SubCategory)
            {
                if (categoryQuery.CategoryId.HasValue)
                {
                    builder.Append((builder.Length > 0 ? " AND" : "") + " ParentCategoryId=" + categoryQuery.CategoryId);
                }
            }
            else if (categoryQuery.CategoryId.HasValue)
            {
                builder.Append((builder.Length > 0 ? " AND" : "") + " CategoryId=" + categoryQuery.CategoryId);
            }
            // When neither keywords nor CategoryId are set the filter is empty, and Select with an
            // empty filter returns every row.
            foreach (DataRow row in categories.Select(builder.ToString(), "DisplaySequence ASC"))
            {
                list.Add(PopulateCategoryFromDataRow(row));
            }
            return list;
        }

        /// <summary>
        /// Counts direct children only; grandchildren are not included.
        /// </summary>
        public static int GetSubCategoriesCount(int parentCategoryId)
        {
            DataTable categories = GetCategories(true, false);
            if (categories == null)
            {
                return 0;
            }
            return categories.Select("ParentCategoryId=" + parentCategoryId).Length;
        }

        /// <summary>
        /// Same truncation rule as GetMaxMainCategories but for children of one parent, using the
        /// cached table without flushing: with 4 children, maxNum 2 gives the first 2, while null,
        /// 0 or 9 gives all 4.
        /// </summary>
        public static IList<CategoryInfo> GetMaxSubCategories(int parentCategoryId, int? maxNum)
        {
            IList<CategoryInfo> list = new List<CategoryInfo>();
            DataTable categories = GetCategories(true, false);
            if (categories == null)
            {
                return list;
            }
            DataRow[] rowArray = categories.Select("ParentCategoryId = " + parentCategoryId, "DisplaySequence ASC");
            if (maxNum.HasValue && (maxNum.Value > 0) && (maxNum.Value <= rowArray.Length))
            {
                for (int i = 0; (i < maxNum.GetValueOrDefault()) && maxNum.HasValue; i++)
                {
                    list.Add(PopulateCategoryFromDataRow(rowArray[i]));
                }
                return list;
            }
            foreach (DataRow row in rowArray)
            {
                list.Add(PopulateCategoryFromDataRow(row));
            }
            return list;
        }

        /// <summary>
        /// Returns all direct children of the parent, sorted by DisplaySequence; an unloaded table
        /// gives an empty list.
        /// </summary>
        public static IList<CategoryInfo> GetSubCategories(int parentCategoryId)
        {
            IList<CategoryInfo> list = new List<CategoryInfo>();
            DataTable categories = GetCategories(true, false);
            if (categories == null)
            {
                return list;
            }
            foreach (DataRow row in categories.Select("ParentCategoryId = " + parentCategoryId, "DisplaySequence ASC"))
            {
                list.Add(PopulateCategoryFromDataRow(row));
            }
            return list;
        }

        /// <summary>
        /// Same remove, read and load-on-miss cache pattern as GetCategories, applied to the brand
        /// table under its own key.
        /// </summary>
        public static DataTable GetBrandCategories(bool cacheable, bool flush)
        {
            if (flush || !cacheable)
            {
                HiCache.Remove("Lanvoza-BrandCategories");
            }
            DataTable brandCategories;
            if ((brandCategories = HiCache.Get("Lanvoza-BrandCategories") as DataTable) == null)
            {
                brandCategories = ProductCatalogDataProvider.Instance().GetBrandCategories();
                if (cacheable && (brandCategories != null))
                {
                    HiCache.Insert("Lanvoza-BrandCategories", brandCategories, 360, CacheItemPriority.Normal);
                }
            }
            return brandCategories;
        }

        public static bool BrandIsHaveProducts(int brandId)
        {
            return ProductCatalogDataProvider.Instance().BrandHaveProducts(brandId);
        }

        /// <summary>
        /// Scans every row matching the brand id, so if several match the last one wins; returns
        /// null when none match. Logo, CompanyUrl and Description map DBNull to an empty string.
        /// </summary>
        public static BrandCategoryInfo GetBrandCategory(int brandId)
        {
            BrandCategoryInfo info = null;
            DataTable brandCategories = GetBrandCategories(true, false);
            foreach (DataRow row in brandCategories.Select("BrandId =" + brandId))
            {
                info = new BrandCategoryInfo((int) row["BrandId"], (string) row["BrandName"], (row["Logo"] == DBNull.Value) ? "" : ((string) row["Logo"]), (row["CompanyUrl"] == DBNull.Value) ? "" : ((string) row["CompanyUrl"]), (row["Description"] == DBNull.Value) ? "" : ((string) row["Description"]));
            }
            return info;
        }

        /// <summary>
        /// This overload skips the cache and asks the provider for one page of brands.
        /// </summary>
        public static RecordTable GetBrandCategories(Pagination pagin)
        {
            return ProductCatalogDataProvider.Instance().GetBrandCategories(pagin);
        }

        public static void AddHotkeywords(string keywords)
        {
            ProductCatalogDataProvider.Instance().AddHotkeywords(keywords);
        }

        /// <summary>
        /// The requested count is passed straight to the provider.
        /// </summary>
        public static DataTable GetHotKeywords(int hotKeywordsNum)
        {
            return ProductCatalogDataProvider.Instance().GetHotKeywords(hotKeywordsNum);
        }

        /// <summary>
        /// An empty list returns null rather than an empty DataSet, so callers must check for null.
        /// </summary>
        public static DataSet GetCSVData(IList<int> productIdList)
        {
            if (productIdList.Count == 0)
            {
                return null;
            }
            return ProductCatalogDataProvider.Instance().GetCSVData(productIdList);
        }
    }
}
