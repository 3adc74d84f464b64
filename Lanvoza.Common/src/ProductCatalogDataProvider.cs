/*
 * Defines the abstract data-access contract for the product catalog: categories, brands, products,
 * images, attributes, option lists, related and package products, reviews, consultations, hot
 * keywords and CSV export. A static constructor builds one default implementation from the
 * configuration entry named by ProductCatalogDataProviderName, and the parameterless Instance()
 * returns it. Instance(Provider) instead looks up HiCache by provider name and builds the provider
 * on a miss. The static Populate* helpers copy the current row of an IDataReader into model
 * objects, so callers must already have moved the reader onto a row with Read().
 */
namespace Lanvoza.Common
{

    /// <summary>
    /// CPC商品数据访问者
    /// </summary>
    public abstract class ProductCatalogDataProvider
    {
        /// <summary>
        /// Key used to pick this class's entry out of config.Providers in
        /// CreateDefaultCommonProvider, so it must match the name under which the provider is
        /// configured.
        /// </summary>
        private const string ProductCatalogDataProviderName = "ProductCatalogDataProvider";
        /// <summary>
        /// Written once by the static constructor and only read afterwards. It is null when the
        /// object built from configuration is not a ProductCatalogDataProvider, because the
        /// assignment uses an "as" cast.
        /// </summary>
        private static ProductCatalogDataProvider _defaultInstance;

        public abstract System.Data.DataTable GetCategories();

        /// <summary>
        /// Unpaged overload. The overload taking a Pagination returns a RecordTable that also
        /// carries the total count.
        /// </summary>
        public abstract System.Data.DataTable GetBrandCategories();
        public abstract int GetMaxCategoryLevel();

        /// <summary>
        /// 获取商品分类相关信息(ascx专用)
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// DataSet.Tables[0]:大分类
        /// DataSet.Tables[1]:BindNode
        /// </remarks>
        public abstract System.Data.DataSet GetCategoryBrowseList();

        /// <summary>
        /// 查询给定分类的品牌信息
        /// </summary>
        /// <param name="pagin">分页查询参数</param>
        /// <returns>
        /// RecordTable.Records：品牌信息列表
        /// RecordTable.Counts：满足条件的品牌总数
        /// </returns>
        public abstract Lanvoza.SystemServices.RecordTable GetBrandCategories(Lanvoza.SystemServices.Pagination pagin);

        /// <summary>
        /// 查询给定品牌下是否有商品
        /// </summary>
        /// <param name="brandId">品牌id</param>
        /// <returns>true:有商品；false:没有商品</returns>
        public abstract bool BrandHaveProducts(int brandId);

        /// <summary>
        /// 查询商品信息(商品列表专用)
        /// </summary>
        /// <param name="query">分页查询参数</param>
        /// <returns>
        /// Lanvoza.CoreService.RecordTable.Records:商品列表
        /// Lanvoza.CoreService.RecordTable.Tables[1]:满足条件的商品总数
        /// </returns>
        public abstract Lanvoza.SystemServices.RecordTable GetProductToCreateOrder(Lanvoza.Common.ProductQuery query);

        /// <summary>
        /// 查询赠品信息
        /// </summary>
        /// <param name="giftId">赠品id</param>
        public abstract GiftInfo GetGiftDetails(int giftId);

        /// <summary>
        /// 将商品设置成模板
        /// </summary>
        /// <param name="product">商品</param>
        /// <returns>设置成功与否</returns>
        public abstract ProductActionStatus UpdateProductTemplet(ProductInfo product);

        /// <summary>
        /// 重置商品属性
        /// </summary>
        /// <param name="productId">商品Id</param>
        public abstract void ResetProductAddion(int productId);

        /// <summary>
        /// 添加商品(basic)
        /// </summary>
        /// <param name="product">商品</param>
        /// <returns>
        /// ProductActionStatus.ProductId:商品id
        /// ProductActionStatus.ProductName:商品名称
        /// ProductActionStatus.Status: 状态码,0表示更新成功；
        /// </returns>
        public abstract ProductActionStatus AddProduct(ProductInfo product);



        /// <summary>
        /// 获取团购商品的团购数量
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public abstract int GetGroupPurchaseQuantity(int productId);

        /// <summary>
        /// 修改商品(basic)
        /// </summary>
        /// <param name="product">商品</param>
        public abstract ProductActionStatus UpdateProduct(ProductInfo product);

        /// <summary>
        /// 将商品放入回收站
        /// </summary>
        /// <param name="productIdList">商品Id列表</param>
        public abstract int DeleteProduct(System.Collections.Generic.IList<int> productIdList);

        /// <summary>
        /// 查询商品详细信息前台)
        /// </summary>
        /// <param name="productId">商品编号</param>
        /// <param name="userId">用户编号</param>
        public abstract ProductBrowseInfo GetProductDetailsByMember(int productId, int userId);

        /// <summary>
        /// 查询商品详细信息后台)
        /// </summary>
        /// <param name="productId">商品编号</param>
        public abstract ProductBrowseInfo GetProductDetailsByAgent(int productId, int userId);

        /// <summary>
        /// 查询商品详细信息(basic)
        /// </summary>
        /// <param name="productId">商品编号</param>
        /// <param name="includeExtra">是否包含图片、扩展属性、扩展分类、捆绑商品</param>
        public abstract ProductInfo GetProductDetails(int productId, bool includeExtra);

        /// <summary>
        /// 查询商品的所有属性选项
        /// </summary>
        /// <param name="productId">商品编号</param>
        /// <param name="userId">用户编号</param>
        public abstract ProductLookupListGet GetProductLookupListByMember(int productId, int userId);

        /// <summary>
        /// 查询商品详细信息
        /// </summary>
        /// <returns></returns>
        public abstract ProductBrowseInfo GetProductDetails(int productId);

        /// <summary>
        /// 查询商品信息(商品列表专用)
        /// </summary>
        /// <param name="query">分页查询参数</param>
        /// <returns>
        /// Lanvoza.CoreService.RecordTable.Records:商品列表
        /// Lanvoza.CoreService.RecordTable.Tables[1]:满足条件的商品总数
        /// </returns>
        public abstract Lanvoza.SystemServices.RecordTable GetProducts(ProductQuery query);

        /// <summary>
        /// 查询商品图标
        /// </summary>
        /// <param name="productId">产品id</param>
        /// <param name="imageId">图标id</param>
        /// <returns>图标Model</returns>
        public abstract ProductImageItemInfo GetProductIcon(int? productId, int? imageId);

        /// <summary>
        /// 查询商品图像
        /// </summary>
        /// <param name="productId">产品id</param>
        /// <param name="imageId">图象id</param>
        /// <returns>图标Model</returns>
        public abstract ProductImageItemInfo GetProductImage(int? productId, int? imageId);

        /// <summary>
        /// 增加商品和类别的扩展关系(一个商品可以属于多个类别)
        /// </summary>
        /// <param name="productId">商品id</param>
        /// <param name="categoryId">商品分类Id</param>
        /// <returns>true:成功;false:已经存在</returns>
        public abstract bool AddProductToCategory(int productId, int categoryId);

        /// <summary>
        /// 删除商品和类别的扩展关系
        /// </summary>
        /// <param name="productId">商品id</param>
        /// <param name="categoryId">商品分类Id</param>
        /// <returns></returns>
        public abstract bool RemoveProductFromCategory(int productId, int categoryId);

        /// <summary>
        /// 给商品添加属性
        /// </summary>
        /// <param name="attribute">属性</param>
        /// <returns></returns>
        public abstract bool AddAttributeToProduct(int productId, AttributeValueInfo attribute);

        /// <summary>
        /// 删除商品的属性
        /// </summary>
        /// <param name="attributeId">属性Id</param>
        /// <returns></returns>
        public abstract bool RemoveAttributeFromProduct(int productId, int attributeId);

        /// <summary>
        /// 给商品增加属性选项
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="lookupItem">属性选项</param>
        /// <returns></returns>
        public abstract bool AddLookupItemToProduct(int productId, ProductLookupListInfo lookupItem);

        /// <summary>
        /// 删除商品的属性选项
        /// </summary>
        /// <param name="cLListId">属性Id</param>
        /// <returns></returns>
        public abstract bool RemoveLookupItemFromProduct(int productId, int cLListId);

        /// <summary>
        /// 给商品的属性添加Option
        /// </summary>
        /// <param name="cLListId">属性Id</param>
        /// <param name="option">属性的选项</param>
        /// <returns></returns>
        public abstract bool AddOptionToLookupItem(int productId, int cLListId, ProductLookupListInfo option);

        /// <summary>
        /// 删除商品的属性Option
        /// </summary>
        /// <param name="cLListId">属性Id</param>
        /// <param name="cLLItemId">属性的选项Id</param>
        /// <returns></returns>
        public abstract bool RemoveOptionFromLookupItem(int productId, int cLListId, int cLLItemId);

        /// <summary>
        /// 将关联商品添加到商品
        /// </summary>
        /// <param name="relatedTypeId">关联类型Id</param>
        /// <param name="relatedProductId">关联商品Id</param>
        /// <returns></returns>
        public abstract bool AddRelatedProduct(int productId, int relatedTypeId, int relatedProductId);

        /// <summary>
        /// 删除商品的关联商品
        /// </summary>
        /// <param name="relatedProductId">关联商品Id</param>
        /// <returns></returns>
        public abstract bool RemoveRelatedProduct(int productId, int relatedProductId);

        /// <summary>
        /// 商品上架处理
        /// </summary>
        /// <param name="productIdList">要上架的商品列表</param>
        /// <returns></returns>
        public abstract int UpShelfProduct(System.Collections.Generic.IList<int> productIdList);

        /// <summary>
        /// 商品下架处理
        /// </summary>
        /// <param name="productIdList">要下架的商品列表</param>
        /// <returns></returns>
        public abstract int OffShelfProduct(System.Collections.Generic.IList<int> productIdList);

        /// <summary>
        /// 将一张图片添加到商品(条件:该商品下没有相同描述的图片)
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="image">图片信息</param>
        public abstract bool AddImageToProduct(int productId, ProductImageInfo image);

        /// <summary>
        /// 删除商品的一张图片
        /// </summary>
        /// <param name="productImageId">要删除的图片Id</param>
        public abstract bool RemoveImageFromProduct(int productId, int productImageId);

        /// <summary>
        /// 查询商品图片
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <returns></returns>
        public abstract System.Data.DataSet GetProductImages(int productId);

        /// <summary>
        /// 查询商品属性选项
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <returns></returns>
        public abstract System.Collections.Generic.Dictionary<int, ProductLookupListInfo> GetProductOptions(int productId);

        /// <summary>
        /// 查询商品的关联商品
        /// </summary>
        /// <param name="productId">商品id</param>
        /// <returns></returns>
        public abstract System.Data.DataSet GetRelatedProducts(int productId);

        /// <summary>
        /// 查询商品的扩展类型
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <returns></returns>
        public abstract System.Collections.Generic.IList<CategoryInfo> GetExtendCategories(int productId);

        /// <summary>
        /// 查询商品的捆绑商品
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public abstract System.Collections.Generic.IList<ProductInfo> GetPackageProducts(int productId);
        /// <summary>
        /// 更新单品库存
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="stock"></param>
        public abstract void UpdateProductStock(int productId, int? stock);

        /// <summary>
        /// 添加捆绑商品(二次营销)
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="packageItem">捆绑商品项</param>
        /// <returns></returns>
        public abstract bool AddItemToPackageProduct(int productId, PackageSalesItemInfo packageItem);

        /// <summary>
        /// 从捆绑中除去商品(二次营销)
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="packageProductId">捆绑商品Id</param>
        /// <returns></returns>
        public abstract bool RemoveItemFromPackageProduct(int productId, int packageProductId);

        /// <summary>
        /// 批量更改商品属性选项
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="options"></param>
        /// <returns></returns>
        public abstract bool UpdateProductOptions(int productId, System.Collections.Generic.Dictionary<int, ProductLookupListInfo> options);
        public abstract void UpdateSaleSelect(int productId, string selectName);
        /// <summary>
        /// 添加商品评论
        /// </summary>
        /// <param name="productReview"></param>
        /// <returns></returns>
        public abstract int AddReview(ProductReviewInfo productReview);
        /// <summary>
        /// 判断是否评论
        /// </summary>
        /// <param name="userId"></param>
        /// <param name="ProductId"></param>
        /// <returns></returns>
        public abstract bool isReview(int userId, int ProductId);

        /// <summary>
        /// 回复商品评论
        /// </summary>
        /// <param name="productReviewReply"></param>
        /// <returns></returns>
        public abstract bool ReplyReview(ProductReviewReplyInfo productReviewReply);

        /// <summary>
        /// 查询商品评论和回复
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="page"></param>
        /// <returns></returns>
        /// <remarks>
        /// Tables[0]:评论
        /// Tables[1]:回复
        /// </remarks>
        public abstract Lanvoza.SystemServices.RecordTable GetProductReviews(int productId, Lanvoza.SystemServices.Pagination page);

        /// <summary>
        /// 查询商品评论和回复
        /// </summary>
        /// <param name="query"></param>
        /// <param name="total"></param>
        /// <remarks>
        /// Tables[0]:评论
        /// Tables[1]:回复
        /// </remarks>
        public abstract System.Data.DataSet GetProductReviewsAndReplys(ProductReviewsAndReplysQuery query, out int total);

        /// <summary>
        /// 商品回复总数
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public abstract int GetProductReviewReplysCount(int productId);

        /// <summary>
        /// 获取评论明细
        /// </summary>
        /// <param name="reviewid"></param>
        /// <returns></returns>
        public abstract ProductReviewInfo GetProductReviewInfo(long reviewid);

        /// <summary>
        /// 获取某一商品指定星级的平均数
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="ratingValue"></param>
        /// <returns></returns>
        public abstract int GetProductReviewStatistics(int productId, int ratingValue);

        /// <summary>
        /// 删除商品评论
        /// </summary>
        /// <param name="reviews"></param>
        /// <returns></returns>
        public abstract int DeleteReview(System.Collections.Generic.IList<int> reviews);

        /// <summary>
        /// 添加商品咨询
        /// </summary>
        /// <param name="productConsultation"></param>
        /// <returns></returns>
        public abstract int AddConsultation(ProductConsultationInfo productConsultation);

        /// <summary>
        /// 查询商品咨询回复
        /// </summary>
        /// <param name="query"></param>
        /// <param name="total"></param>
        /// <returns></returns>
        /// <remarks>
        /// Tables[0]:咨询
        /// Tables[1]:回复
        /// </remarks>
        public abstract System.Data.DataSet GetProductConsultationsAndReplys(ProductConsultationsAndReplysQuery query, out int total);

        /// <summary>
        /// 生成热门关键字
        /// </summary>
        /// <param name="keywords"></param>
        public abstract void AddHotkeywords(string keywords);

        /// <summary>
        /// 查询热门关键字
        /// </summary>
        /// <param name="hotKeywordsNum"></param>
        public abstract System.Data.DataTable GetHotKeywords(int hotKeywordsNum);

        /// <summary>
        /// 获取导出CSV所需的数据
        /// </summary>
        /// <returns>
        /// DataSet.Tables[0]:商品基本信息
        /// DataSet.Tables[1]:商品图片
        /// DataSet.Tables[2]:商品规格
        /// </returns>
        public abstract System.Data.DataSet GetCSVData(System.Collections.Generic.IList<int> productIdList);
        /// <summary>
        /// 静态构造器
        /// </summary>
        static ProductCatalogDataProvider()
        {
            // C# runs a static constructor once, before the first static member is used, so
            // Instance() never sees the field before this step. If configuration loading throws
            // here, the exception is wrapped in a TypeInitializationException, and this type stays
            // unusable for the rest of the AppDomain.
            ProductCatalogDataProvider.CreateDefaultCommonProvider();
        }

        /// <summary>
        /// 获取默认的实例
        /// </summary>
        /// <returns></returns>
        public static ProductCatalogDataProvider Instance()
        {
            // Nothing is created lazily here. The method hands back whatever the static
            // constructor stored, including null if that cast failed.
            return ProductCatalogDataProvider._defaultInstance;
        }

        /// <summary>
        /// 获取特定数据提供者的实例
        /// </summary>
        /// <param name="dataProvider"></param>
        /// <returns></returns>
        public static ProductCatalogDataProvider Instance(Lanvoza.SystemServices.Configuration.Provider dataProvider)
        {
            // Checked first because dataProvider.Name is needed as the cache key just below.
            if (dataProvider == null)
            {
                throw new System.ArgumentNullException("dataProvider");
            }
            // Lookup is keyed only by the provider name. Because of the "as" cast, an entry of
            // another type stored under the same name counts as a miss and is replaced.
            ProductCatalogDataProvider instance = Lanvoza.SystemServices.HiCache.Get(dataProvider.Name) as ProductCatalogDataProvider;
            if (instance == null)
            {
                // This path builds through DataProviders.Invoke, while the default instance is
                // built through DataProviders.CreateInstance and is never placed in HiCache. The
                // same configuration entry can therefore give two different objects depending on
                // which Instance overload is called.
                instance = (Lanvoza.SystemServices.DataProviders.Invoke(dataProvider) as ProductCatalogDataProvider);
                // Stores the result under the same name that HiCache.Get read, so later calls with
                // this provider reuse the object. If the cast above produced null, null is what
                // gets stored.
                Lanvoza.SystemServices.HiCache.Max(dataProvider.Name, instance);
            }
            // May be null when the object returned by Invoke is not a ProductCatalogDataProvider.
            return instance;
        }

        /// <summary>
        /// 创建默认的数据提供者
        /// </summary>
        private static void CreateDefaultCommonProvider()
        {
            // Reads the application configuration that holds the named provider entries.
            Lanvoza.SystemServices.Configuration.HiConfiguration config = Lanvoza.SystemServices.Configuration.HiConfiguration.GetConfig();
            // Providers is indexed by name, and the entry is cast to Provider. The name must match
            // the configured entry exactly.
            Lanvoza.SystemServices.Configuration.Provider p = (Lanvoza.SystemServices.Configuration.Provider)config.Providers[ProductCatalogDataProvider.ProductCatalogDataProviderName];
            // The "as" cast leaves _defaultInstance null, rather than throwing, when the created
            // type does not derive from this class.
            ProductCatalogDataProvider._defaultInstance = (Lanvoza.SystemServices.DataProviders.CreateInstance(p) as ProductCatalogDataProvider);
        }


        /// <summary>
        /// 从读取器到对象类型Category
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static CategoryInfo PopulateCategoryFromDataReader(System.Data.IDataReader reader)
        {
            // Unlike the other Populate helpers, this one has no null check on reader and
            // dereferences it right away.
            CategoryInfo categoryInfo = new CategoryInfo();
            // Casts such as (int)reader["..."] unbox the column value, so the column's runtime
            // type must match exactly. A DBNull, long or decimal value throws
            // InvalidCastException. A column name the reader does not have throws
            // IndexOutOfRangeException.
            categoryInfo.CategoryId = (int)reader["CategoryId"];
            categoryInfo.Name = (string)reader["Name"];
            categoryInfo.DisplaySequence = (int)reader["DisplaySequence"];
            // Optional text columns are copied only when not DBNull. A NULL IconUrl leaves the
            // property at the value CategoryInfo's constructor gives it.
            if (reader["IconUrl"] != System.DBNull.Value) categoryInfo.IconUrl = (string)reader["IconUrl"];
            if (reader["IndexChar"] != System.DBNull.Value) categoryInfo.IndexChar = (string)reader["IndexChar"];
            if (reader["Meta_Description"] != System.DBNull.Value) categoryInfo.Meta_Description = (string)reader["Meta_Description"];
            if (reader["Meta_Keywords"] != System.DBNull.Value) categoryInfo.Meta_Keywords = (string)reader["Meta_Keywords"];
            if (reader["Description"] != System.DBNull.Value) categoryInfo.Description = (string)reader["Description"];
            if (reader["Notes"] != System.DBNull.Value) categoryInfo.Notes = (string)reader["Notes"];
            // A NULL ParentCategoryId leaves the property unassigned instead of forcing a value.
            if (reader["ParentCategoryId"] != System.DBNull.Value) categoryInfo.ParentCategoryId = (int)reader["ParentCategoryId"];
            // Depth, Path and the four Display flags are read without a DBNull check, so a NULL in
            // any of them throws InvalidCastException.
            categoryInfo.Depth = (int)reader["Depth"];
            categoryInfo.Path = (string)reader["Path"];
            categoryInfo.DisplayRecommend = (bool)reader["DisplayRecommend"];
            categoryInfo.DisplayLatest = (bool)reader["DisplayLatest"];
            categoryInfo.DisplayHotsale = (bool)reader["DisplayHotsale"];
            categoryInfo.DisplaySpecial = (bool)reader["DisplaySpecial"];
            // RewriteName is optional like the earlier text columns and is set only when present.
            if (reader["RewriteName"] != System.DBNull.Value) categoryInfo.RewriteName = (string)reader["RewriteName"];
            return categoryInfo;
        }


        /// <summary>
        /// 对读取器到对象类型ProductInfo
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static ProductInfo PopulateProductFromDataReader(System.Data.IDataReader reader)
        {
            // A null reader yields null instead of an exception, which lets callers pass through a
            // missing reader.
            if (reader == null) return null;
            // Both a DBNull and an empty AttributeXml lead to a fresh ProductInfo. Only non-empty
            // text goes to the serializer.
            string arrtibuteStr = reader["AttributeXml"] == System.DBNull.Value ? null : (string)reader["AttributeXml"];
            ProductInfo product = null;
            if (!string.IsNullOrEmpty(arrtibuteStr))
            {
                try
                {
                    // The serialized XML supplies the starting ProductInfo, and the column reads
                    // below are then layered on top of it.
                    product = Lanvoza.SystemServices.Serializer.ConvertToObject(arrtibuteStr, typeof(ProductInfo)) as ProductInfo;
                }
                catch
                {
                    // Any exception from deserialization is swallowed, and a blank ProductInfo is
                    // used instead. Malformed XML silently loses every value it held, and no error
                    // reaches the caller.
                    product = new ProductInfo();
                }

            }
            else
            {
                product = new ProductInfo();
            }
            // From here on, column values overwrite what the XML set. For optional columns that
            // are NULL, the XML value survives. For example, if the XML gives SKU "A" and the SKU
            // column is NULL, SKU stays "A", but if the column holds "B", SKU becomes "B". The
            // enum casts accept any int, even one that matches no declared member.
            product.ProductType = (ProductType)((int)reader["ProductType"]);
            product.AuctionType = (AuctionType)((int)reader["AuctionType"]);
            // GroupQuantity is optional, and a NULL keeps the XML or default value.
            if (reader["GroupQuantity"] != System.DBNull.Value) product.GroupQuantity = (int)reader["GroupQuantity"];
            // CategoryId and ProductId are required and must hold non-null ints.
            product.CategoryId = (int)reader["CategoryId"];
            product.ProductId = (int)reader["ProductId"];
            // BrandId, SKU and SupplierId are copied only when the column is not NULL.
            if (System.DBNull.Value != reader["BrandId"]) product.BrandId = (int)reader["BrandId"];
            if (System.DBNull.Value != reader["SKU"]) product.SKU = (string)reader["SKU"];
            if (System.DBNull.Value != reader["SupplierId"]) product.SupplierId = (int)reader["SupplierId"];
            // ProductName is cast directly, so a NULL name throws InvalidCastException.
            product.ProductName = (string)reader["ProductName"];
            if (System.DBNull.Value != reader["ShortDescription"]) product.ShortDescription = (string)reader["ShortDescription"];
            if (System.DBNull.Value != reader["Unit"]) product.Unit = (string)reader["Unit"];
            // Weight and Points are unboxed as int, so these columns must come back as int, not
            // decimal or long.
            if (System.DBNull.Value != reader["Weight"]) product.Weight = (int)reader["Weight"];
            if (System.DBNull.Value != reader["Points"]) product.Points = (int)reader["Points"];
            // The description, SEO fields and image URLs are all optional strings that fall back
            // to the XML or default value.
            if (System.DBNull.Value != reader["Description"]) product.Description = (string)reader["Description"];
            if (System.DBNull.Value != reader["Title"]) product.Title = (string)reader["Title"];
            if (System.DBNull.Value != reader["Meta_Description"]) product.Meta_Description = (string)reader["Meta_Description"];
            if (System.DBNull.Value != reader["Meta_Keywords"]) product.Meta_Keywords = (string)reader["Meta_Keywords"];
            if (System.DBNull.Value != reader["ThumbnailsUrl"]) product.ThumbnailsUrl = (string)reader["ThumbnailsUrl"];
            if (System.DBNull.Value != reader["InFocusImageUrl"]) product.InFocusImageUrl = (string)reader["InFocusImageUrl"];
            // The four merchandising flags are required booleans and throw on NULL.
            product.Recommended = (bool)reader["Recommended"];
            product.Latest = (bool)reader["Latest"];
            product.Hotsale = (bool)reader["Hotsale"];
            product.SpecialOffer = (bool)reader["SpecialOffer"];
            // CostPrice and MarketPrice are optional and must be returned as decimal when present.
            if (System.DBNull.Value != reader["CostPrice"]) product.CostPrice = (decimal)reader["CostPrice"];
            if (System.DBNull.Value != reader["MarketPrice"]) product.MarketPrice = (decimal)reader["MarketPrice"];
            // Upselling and ParticipateInDiscount are required booleans.
            product.Upselling = (bool)reader["Upselling"];
            product.ParticipateInDiscount = (bool)reader["ParticipateInDiscount"];
            // SalePrice is the only price read without a DBNull check, so every row must carry it.
            product.SalePrice = (decimal)reader["SalePrice"];
            // Stock is optional. A NULL keeps whatever the XML or the constructor set.
            if (reader["Stock"] != System.DBNull.Value) product.Stock = (int)reader["Stock"];
            // The DateTime is unboxed first and then lifted to DateTime?, so a non-NULL column of
            // another type throws before the conversion.
            if (reader["StartTime"] != System.DBNull.Value) product.StartTime = (System.DateTime?)((System.DateTime)reader["StartTime"]);
            if (reader["ClosingTime"] != System.DBNull.Value) product.ClosingTime = (System.DateTime?)((System.DateTime)reader["ClosingTime"]);
            // QuantityLimit and OriginalPrice follow the same optional pattern as the other
            // nullable columns.
            if (reader["QuantityLimit"] != System.DBNull.Value) product.QuantityLimit = (int)reader["QuantityLimit"];
            if (reader["OriginalPrice"] != System.DBNull.Value) product.OriginalPrice = (decimal)reader["OriginalPrice"];
            // The returned object mixes the XML-derived values with the row's column values, and
            // the columns win wherever they are non-NULL.
            return product;

        }

        /// <summary>
        /// 对读取器到对象类型AttributeInfo
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static AttributeValueInfo PopulateAttributeValueFromDataReader(System.Data.IDataReader reader)
        {
            // A null reader returns null, matching the other Populate helpers.
            if (reader == null) return null;
            // A NULL ValueStr becomes an empty string, not null, so callers cannot tell a NULL
            // from an empty value.
            string value = reader["ValueStr"] == System.DBNull.Value ? string.Empty : (string)reader["ValueStr"];
            // ProductId and AttributeId are required ints and go to the constructor together with
            // the value string.
            return new AttributeValueInfo((int)reader["ProductId"], (int)reader["AttributeId"], value);

        }

        /// <summary>
        /// 对读取器到对象类型AttributeInfo
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static AttributeValueInfo PopulateAttributesFromDataReader(System.Data.IDataReader reader)
        {
            // Shares its return type with PopulateAttributeValueFromDataReader but reads different
            // columns. This one is for rows that carry a display name.
            if (reader == null) return null;
            // Built with the parameterless constructor, so any id properties keep their defaults
            // because no id column is read here.
            AttributeValueInfo attribute = new AttributeValueInfo();
            // Both columns are optional, and a NULL leaves the property untouched rather than
            // setting an empty string.
            if (reader["ValueStr"] != System.DBNull.Value) attribute.ValueStr = (string)reader["ValueStr"];
            if (reader["AttributeDisplayName"] != System.DBNull.Value) attribute.AttributeDisplayName = (string)reader["AttributeDisplayName"];
            return attribute;

        }


        /// <summary>
        /// 对读取器到对象类型ProductImageInfo
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static ProductImageInfo PopulateImageFromDataReader(System.Data.IDataReader reader)
        {
            // Returns null for a null reader, like the sibling helpers.
            if (reader == null) return null;
            // ImageTypeId stays null when the column is NULL, so the constructor receives a
            // nullable id.
            int? imageTypeId = null;
            if (reader["ImageTypeId"] != System.DBNull.Value) imageTypeId = (int)reader["ImageTypeId"];
            // A NULL Description becomes an empty string before being passed on.
            string description = reader["Description"] == System.DBNull.Value ? string.Empty : (string)reader["Description"];
            // ProductImageId, ProductId and ImageUrl are read without DBNull checks and must be
            // present. The constructor arguments run id, product id, type id, description, URL.
            return new ProductImageInfo((int)reader["ProductImageId"], (int)reader["ProductId"], imageTypeId, description, (string)reader["ImageUrl"]);

        }

        /// <summary>
        /// 对读取器到对象类型 RelatedProductInfo
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public static RelatedProductInfo PopulateRelatedProductFromDataReader(System.Data.IDataReader reader)
        {
            // A null reader yields null rather than an exception.
            if (reader == null) return null;
            // A NULL RelatedTypeId is mapped to 0, so a NULL and a stored 0 look the same in the
            // resulting RelatedProductInfo.
            return new RelatedProductInfo((int)reader["ProductId"], (int)reader["RelatedProductId"], reader["RelatedTypeId"] == System.DBNull.Value ? 0 : (int)reader["RelatedTypeId"]);
        }
    }
}
