using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using Lanvoza.SystemServices;
using System.Web;
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage
{
    /// <summary>
    /// 将商品类数据访问组件通用化
    /// </summary>
    public abstract class ProductManagerDataProvider
    {
        /// <summary>
        /// Assigned only by the static constructor. It is null when the configured entry creates an
        /// object of another type, and Instance() then returns null.
        /// </summary>
        private static ProductManagerDataProvider _defaultInstance = null;

        /// <summary>
        /// Key into the configuration's Providers collection. Renaming it here without changing the
        /// configuration breaks the lookup of the default provider.
        /// </summary>
        private const string ProductManagerDataProviderName = "ProductManagerDataProvider";

        /// <summary>
        /// Runs once per application domain, before the first member of this type is used. An
        /// exception inside it becomes a TypeInitializationException, and every later use of the
        /// type throws again.
        /// </summary>
        static ProductManagerDataProvider()
        {
            CreateDefaultCommonProvider();
        }


        /// <summary>
        /// 获取商品类
        /// </summary>
        /// <returns>商品类</returns>
        public static ProductManagerDataProvider Instance()
        {
            // ProductUnderJob calls this for every query and update, so a null default makes that
            // job fail with NullReferenceException on its first call. The value is never re-read
            // from configuration after type initialization.
            return _defaultInstance;
        }

        /// <summary>
        /// 获取商品类
        /// </summary>
        /// <param name="dataProvider">商品类配置文件对象</param>
        /// <returns>商品类</returns>
        public static ProductManagerDataProvider Instance(Lanvoza.SystemServices.Configuration.Provider dataProvider)
        {
            // Rejected before the cache lookup, since dataProvider.Name is the cache key.
            if (dataProvider == null)
                throw new ArgumentNullException("dataProvider");

            // One provider per configured name. A cached object of a different type under the same
            // name reads as null and leads to a fresh creation.
            ProductManagerDataProvider provider = HiCache.Get(dataProvider.Name) as ProductManagerDataProvider;
            if (provider == null)
            {
                // Named providers come from Invoke and are cached. The default comes from
                // CreateInstance and is never placed in HiCache, so the two paths do not share
                // entries.
                provider = DataProviders.Invoke(dataProvider) as ProductManagerDataProvider;
                // If creation produced null, null is handed to HiCache.Max and returned. Every
                // call then retries creation, so callers must handle a null provider.
                HiCache.Max(dataProvider.Name, provider);
            }

            return provider;
        }

        private static void CreateDefaultCommonProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            // A missing entry casts to null; an entry of another type throws InvalidCastException
            // inside the static constructor.
            Provider ndpProvider = (Provider)config.Providers[ProductManagerDataProviderName];
            // The as cast yields null instead of throwing when the created object is not a
            // ProductManagerDataProvider.
            _defaultInstance = DataProviders.CreateInstance(ndpProvider) as ProductManagerDataProvider;
        }

		#region 未分类商品
		/// <summary>
		/// 未分类商品
		/// </summary>
		/// <param name="query">产品名称</param>
		/// <returns>满足条件的数据表</returns>
        public abstract RecordTable GetUnclassifiedProducts(ProductQuery query);
		#endregion

        #region 商品下架
        /// <summary>
        /// 商品下架
        /// </summary>
        public abstract void ProductUnder();
        #endregion

        #region 查询正在销售的团购信息
        /// <summary>
        /// 查询正在销售的团购信息
        /// </summary>
        /// <returns>返回查询信息</returns>
        public abstract Dictionary<int, int> GetGroupPurchaseOnSelling();
        #endregion

        #region 查询团购信息
        /// <summary>
        /// 查询团购信息
        /// </summary>
        /// <param name="productId">商品ID</param>
        /// <returns>返回查询信息</returns>
        public abstract int GetGroupPurchaseRecordByProductId(int productId);
        #endregion

        #region 商品库存不足
        /// <summary>
        /// 商品库存不足
        /// </summary>
        public abstract IList<string> ProductStockUpdate(int productId);
        #endregion
        #region 当商品下架时删除相应的商品通知
        /// <summary>
        /// 当商品下架时删除相应的商品通知
        /// </summary>
        /// <param name="productId">商品ID</param>
        public abstract void DeleteProductNotify(int productId);
        #endregion

        #region 更新团购纪录状态
        /// <summary>
        /// 更新团购纪录状态
        /// </summary>
        /// <param name="productId">商品ID</param>
        /// <param name="status">状态</param>
        public abstract void UpdateGroupPurchaseRecordStatus(int productId, GroupPurchaseStatus status);
        #endregion

        #region 查询指定属性列表是否包含属性项
        /// <summary>
        /// 查询指定属性列表是否包含属性项
        /// </summary>
        /// <returns>指定属性列表是否包含属性项</returns>
        public abstract bool ExistsProductOptionsList(int cLListId);
        #endregion



        #region 编辑商品属性列表
        /// <summary>
        /// One entry point for create, update and delete, chosen by action. The returned status
        /// enum carries the outcome, so implementations report failures through it rather than
        /// through a bool.
        /// </summary>
        public abstract CustomerLookupListActionStatus CreateUpdateDeleteCustomerLookupList(CustomerLookupListInfo customerLookupList, DataProviderAction action);
        #endregion

        #region 删除商品属性列表
        /// <summary>
        /// 删除商品属性列表
        /// </summary>
        /// <param name="cLListIdList">属性列表Id</param>
        /// <returns>删除状态</returns>
        public abstract int DeleteCustomerLookupLists(IList<int> cLListIdList);
        #endregion

        #region 获取商品属性列表
        /// <summary>
        /// 获取商品属性列表
        /// </summary>
        /// <param name="categoryId">商品类ID</param>
        /// <param name="query">查询条件</param>
        public abstract RecordSet<int, CustomerLookupListInfo> GetCustomerLookupLists(int categoryId, CustomerLookupListQuery query);
        #endregion

        #region 获取商品属性列表
        /// <summary>
        /// Overload without a query object. Both overloads are abstract, so every implementation
        /// must supply both.
        /// </summary>
        public abstract RecordSet<int, CustomerLookupListInfo> GetCustomerLookupLists(int categoryId);
        #endregion

        #region 获取商品属性列表
        /// <summary>
        /// 获取商品属性列表
        /// </summary>
        /// <param name="cLListId">商品属性列表Id</param>
        public abstract CustomerLookupListInfo GetCustomerLookupList(int cLListId);
        #endregion


        #region 查询商品属性是否包含属性项
        /// <summary>
        /// 查询商品属性是否包含属性项
        /// </summary>
        /// <returns>商品属性是否包含属性项</returns>
        public abstract bool ExistsProductOptionsItem(int cLLItemId);
        #endregion

        #region 编辑商品属性项
        /// <summary>
        /// 编辑商品属性项
        /// </summary>
        /// <param name="customerLookupItem">商品属性项</param>
        /// <param name="action">操作方式 只能为 增 删 改</param>
        /// <returns>操作结果 是否正确的操作相应方式 是否相应错误</returns>
        public abstract CustomerLookupItemActionStatus CreateUpdateDeleteCustomerLookupItem(CustomerLookupItemInfo customerLookupItem, DataProviderAction action);
        #endregion

        #region 批量删除商品属性项
        /// <summary>
        /// 批量删除商品属性项
        /// </summary>
        /// <param name="cLLItemIdList">商品属性项Id</param>
        /// <returns>删除状态</returns>
        public abstract int DeleteCustomerLookupItems(IList<int> cLLItemIdList);
        #endregion

        #region 获取商品属性项
        /// <summary>
        /// 获取商品属性项
        /// </summary>
        /// <param name="cLListId">属性列表Id</param>
        public abstract IList<CustomerLookupItemInfo> GetCustomerLookupItems(int cLListId);
        #endregion

        #region 获取商品属性项
        /// <summary>
        /// 获取商品属性项
        /// </summary>
        /// <param name="cLLItemId">商品属性项Id</param>
        public abstract CustomerLookupItemInfo GetCustomerLookupItem(int cLLItemId);
        #endregion



        /// <summary>
        /// Failures come back as an ExtendAttributeActionStatus value, like UpdateAttribute and
        /// DeleteAttribute below.
        /// </summary>
        public abstract ExtendAttributeActionStatus AddAttribute(AttributeInfo attribute);

        /// <summary>
        /// GetAttrubute further down takes the same int argument and returns the same type. Both
        /// are separate abstract members that every implementation must provide.
        /// </summary>
        public abstract AttributeInfo GetAttribute(int attributeId);

        /// <summary>
        /// The result is reported through ExtendAttributeActionStatus, matching AddAttribute.
        /// </summary>
        public abstract ExtendAttributeActionStatus UpdateAttribute(AttributeInfo attribute);

        /// <summary>
        /// Takes a DbTransaction from the caller so this delete can run inside a transaction the
        /// caller opened. Commit, rollback and disposal stay with the caller.
        /// </summary>
        public abstract bool DeleteAttributeListItem(int lookuplistId, bool deleteAll, DbTransaction dbTran);

        /// <summary>
        /// Also takes the caller's DbTransaction, so it can join the same unit of work as
        /// DeleteAttributeListItem. The bool result is the only failure signal.
        /// </summary>
        public abstract bool AddAttributeListItem(AttributeInfo attribute, DbTransaction dbTran);

        /// <summary>
        /// Deletes by id alone and reports the outcome as a status value rather than throwing.
        /// </summary>
        public abstract ExtendAttributeActionStatus DeleteAttribute(int attributeId);

        /// <summary>
        /// Takes no on/off argument, so the value written is decided entirely by the
        /// implementation.
        /// </summary>
        public abstract void SetAttributeAllowSearch(int attributeId);

        /// <summary>
        /// 获取属性名称.
        /// </summary>
        /// <param name="attributeId">属性id</param>
        public abstract string GetAttributeName(int attributeId);

        #region 编辑删除商品分类
        /// <summary>
        ///编辑删除商品分类
        /// </summary>
        /// <param name="category">商品分类</param>
        /// <param name="action">操作方式 只能为 增 删 改</param>
        public abstract CategoryActionStatus CreateUpdateDeleteCategory(CategoryInfo category, DataProviderAction action);
        #endregion

        #region 移动商品
        /// <summary>
        /// 移动商品
        /// </summary>
        /// <param name="fromCategoryId">要移动的商品Id</param>
        /// <param name="toCategory">移动到指定的商品Id</param>
        /// <returns>移动成功</returns>
        public abstract int DisplaceCategory(int fromCategoryId, int toCategory);
        #endregion

		#region 交换分类显示顺序
		/// <summary>
		/// 交换分类显示顺序
		/// </summary>
		/// <param name="categoryId">源分类Id</param>
		/// <param name="categoryId2">目标分类Id</param>
        public abstract void SwapCategorySequence(int categoryId, int categoryId2);
        #endregion

        #region 编辑删除关联分类
        /// <summary>
        ///编辑删除关联分类
        /// </summary>
        /// <param name="relatedType">关联分类</param>
        /// <param name="action">操作方式 只能为 增 删 改</param>
        public abstract RelatedTypeActionStatus CreateUpdateDeleteRelatedType(RelatedTypeInfo relatedType, DataProviderAction action);
        #endregion

        #region 批量删除关联分类
        /// <summary>
        /// 批量删除关联分类
        /// </summary>
        /// <param name="relatedTypeIdList">关联分类Id</param>
        /// <returns>删除状态</returns>
        public abstract int DeleteRelatedTypes(IList<int> relatedTypeIdList);
        #endregion

        #region 获取关联分类
        /// <summary>
        /// 获取关联分类
        /// </summary>
        public abstract IList<RelatedTypeInfo> GetRelatedTypes();
        #endregion

        #region 获取关联分类
        /// <summary>
        /// 获取关联分类
        /// </summary>
        /// <param name="relatedTypeId">关联分类Id</param>
        public abstract RelatedTypeInfo GetRelatedType(int relatedTypeId);
        #endregion

        #region 编辑删除商品图片类型
        /// <summary>
        ///编辑删除商品图片类型
        /// </summary>
        /// <param name="imageType">商品图片类型</param>
        /// <param name="action">操作方式 只能为 增 删 改</param>
        public abstract ImageTypeActionStatus CreateUpdateDeleteImageType(ImageTypeInfo imageType, DataProviderAction action);
        #endregion

        #region 批量删除商品图片类型
        /// <summary>
        /// 批量删除商品图片类型
        /// </summary>
        /// <param name="imageTypeIdList">商品图片类型Id集合</param>
        /// <returns>删除状态</returns>
        public abstract int DeleteImageTypes(IList<int> imageTypeIdList);
        #endregion

        #region 获取商品图片类型.
        /// <summary>
        /// 获取商品图片类型.
        /// </summary>
        /// <returns>商品图片类型集合</returns>
        public abstract IList<ImageTypeInfo> GetImageTypes();
        #endregion

        #region 获取商品图片类型.
        /// <summary>
        /// 获取商品图片类型.
        /// </summary>
        /// <returns>商品图片类型</returns>
        public abstract ImageTypeInfo GetImageType(int imageTypeId);
        #endregion

        #region 创建 编辑 删除供应商信息
        /// <summary>
        /// 创建 编辑 删除供应商信息
        /// </summary>
        /// <param name="supplier">要创建 编辑 删除的供应商信息</param>
        /// <param name="action">增 删 改 方式</param>
        /// <returns>返回增删改供应商信息状态</returns>
        public abstract SupplierActionStatus CreateUpdateDeleteSupplier(SupplierInfo supplier, DataProviderAction action);
        #endregion

		#region 获取所有供应商
		/// <summary>
		/// 获取所有供应商
		/// </summary>
		/// <returns>供应商集合</returns>
        public abstract IList<SupplierInfo> GetSuppliers();
		#endregion

		#region 获取供应商
		/// <summary>
		/// 获取供应商
		/// </summary>
		/// <param name="supplierId">供应商Id</param>
		/// <returns>与指定Id匹配的供应商</returns>
        public abstract SupplierInfo GetSupplier(int supplierId);
		#endregion

		#region 增删改品牌分类
		/// <summary>
		/// 增删改品牌分类
		/// </summary>
		/// <param name="brandCategory">要更新的品牌分类</param>
		/// <param name="action">动作</param>
		/// <returns>增删改品牌分类</returns>
        public abstract CategoryActionStatus CreateUpdateDeleteBrandCategory(BrandCategoryInfo brandCategory, DataProviderAction action);
        #endregion


        #region 添加礼品卡
        /// <summary>
        /// 添加礼品卡.
        /// </summary>
        /// <param name="cardList">礼品卡信息.礼品卡集合</param>
        /// <returns>添加数目</returns>
        public abstract int AddGiftRechargeableCard(int giftId, IList<GiftRechargeableCardInfo> cardList);
        #endregion

        #region 修改礼品卡
        /// <summary>
        /// 修改礼品卡.
        /// </summary>
        /// <param name="card">礼品卡信息</param>
        /// <returns>是否成功</returns>
        public abstract bool EditGiftRechargeableCard(GiftRechargeableCardInfo card);
        #endregion

        #region 获取礼品卡
        /// <summary>
        /// 获取礼品卡
        /// </summary>
        public abstract RecordSet<long, GiftRechargeableCardInfo> GetGiftCardList(GiftCardQuery query);
        #endregion

        #region 根据传入礼品卡号，获取该张礼品卡
        /// <summary>
        /// 根据传入礼品卡号，获取该张礼品卡
        /// </summary>
        /// <param name="cardId">礼品卡号</param>
        public abstract GiftRechargeableCardInfo GetGiftCard(long cardId);
        #endregion

        #region 移除礼品卡
        /// <summary>
        /// 移除礼品卡.
        /// </summary>
        /// <param name="cardId">礼品卡号</param>
        /// <returns>是否成功</returns>
        public abstract bool RemoveGiftRechargeableCard(long cardId);
        #endregion

        #region 批量移除礼品卡
        /// <summary>
        /// 批量移除礼品卡.
        /// </summary>
        /// <param name="cardList">礼品卡卡号集合</param>
        /// <returns>移除数目</returns>
        public abstract int RemoveGiftRechargeableCard(int giftId, IList<long> cardList);
        #endregion




        #region 添加数字库存
        /// <summary>
        /// 添加数字库存
        /// </summary>
        /// <param name="digitItemList">数字库存项集合</param>
        /// <param name="productId">商品id</param>
        /// <returns>添加数目</returns>
        public abstract int AddDigitInventoryItem(int productId, IList<DigitInventoryItemInfo> digitItemList);
        #endregion

        #region
        /// <summary>
        /// 修改数字库存项
        /// </summary>
        /// <param name="card">数字库存项</param>
        /// <returns>是否成功</returns>
        public abstract bool EditDigitInventoryItem(DigitInventoryItemInfo card);
        #endregion

        #region 获取数字库存详细信息
        /// <summary>
        /// 获取数字库存详细信息.
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>数字库存信息</returns>
        public abstract RecordSet<long, DigitInventoryItemInfo> GetDigitInventoryList(DigitInventoryQuery query);
        #endregion

        #region 移除数字库存
        /// <summary>
        /// 移除数字库存.
        /// </summary>
        /// <param name="cardId">数字库存项Id</param>
        /// <returns>是否成功</returns>
        public abstract bool RemoveDigitInventoryItem(long cardId);
        #endregion

        #region 批量移除数字库存
        /// <summary>
        /// 批量移除数字库存.
        /// </summary>
        /// <param name="productId">商品Id</param>
        /// <param name="cardList">数字库存项Id集合</param>
        /// <returns>移除数目</returns>
        public abstract int RemoveDigitInventoryItem(int productId, IList<long> cardList);
        #endregion




        #region 获取销售状态不同的商品
        /// <summary>
        /// 获取销售状态不同的商品
        /// </summary>
        /// <param name="productType">商品销售状态</param>
        /// <returns>产品命称字典表</returns>
        public abstract Dictionary<int, string> GetProducts(ProductType productType);

        /// <summary>
        /// 获取销售状态不同的商品
        /// </summary>
        /// <param name="productType">商品销售状态</param>
        /// <param name="categoryId">商品分类Id</param>
        /// <returns>产品命称字典表</returns>
        public abstract Dictionary<int, string> GetProducts(ProductType productType,int? categoryId);
        #endregion

		#region 编辑删除商品列表
		/// <summary>
		/// 编辑删除商品列表
		/// </summary>
		/// <param name="productList">商品列表</param>
		/// <param name="action">操作方式 只能为 增 删 改</param>
		/// <returns>编辑删除</returns>
        public abstract ProductListActionStatus CreateUpdateDeleteProductList(ProductListInfo productList, DataProviderAction action);
        #endregion

        #region 获取商品列表
        /// <summary>
        /// 获取商品列表
        /// </summary>
        ///<returns>商品列表</returns>
        public abstract IList<ProductListInfo> GetProductLists();
        #endregion



        #region 获取商品列表
        /// <summary>
        /// 获取商品列表
        /// </summary>
        /// <param name="productListId">商品列表Id</param>
        public abstract ProductListInfo GetProductList(int productListId, int userId);
        #endregion

		#region 获取商品列表
		/// <summary>
		/// 获取商品列表
		/// </summary>
		/// <param name="productListId">商品列表Id</param>
        public abstract ProductListInfo GetProductList(int productListId);
		#endregion

        #region 添加商品到商品列表
        /// <summary>
        /// 添加商品到商品列表
        /// </summary>
        /// <param name="productListId">商品列表Id</param>
        /// <param name="productListItems">商品列表项</param>
        /// <returns>成功添加的数目</returns>
        public abstract int AddItemsToProductList(int productListId, IList<ProductListItemInfo> productListItems);
        #endregion

        #region 从商品列表中移除商品
        /// <summary>
        /// 从商品列表中移除商品
        /// </summary>
        /// <param name="productListId">商品列表Id</param>
        /// <param name="productIdList">要移除的商品Id集合</param>
        /// <returns>成功移除的数目</returns>
        public abstract int RemoveItemsFromProductList(int productListId, IList<int> productIdList);
        #endregion

		#region 上移、下移商品
		/// <summary>
		/// 上移、下移商品
		/// </summary>
		/// <param name="productListId">商品列表Id</param>
		/// <param name="productId">产品Id</param>
		/// <param name="action">排序操作方式</param>
        public abstract void UpdateProductListItemSequence(int productListId, int productId, SortAction action);
        #endregion

		#region 获取指定商品列表的名称
		/// <summary>
		/// 获取指定商品列表的有效名称
		/// </summary>
		/// <param name="productListId">商品列表Id</param>
        public abstract string GetProductListName(int productListId);
		#endregion




		#region 获取已定义扩展属性的属性集
		/// <summary>
		/// 获取已定义扩展属性的属性集
		/// </summary>
		/// <returns>数据集</returns>
        public abstract DataSet GetProductList();
		#endregion

        #region 获取商品属性集
        /// <summary>
        /// 获取商品属性集
        /// </summary>
        /// <param name="categoryId">商品分类Id</param>
        public abstract DataSet GetAttributeSet(int categoryId);
        #endregion

		#region 编辑删除商品属性项
		/// <summary>
		/// 编辑删除商品属性项
		/// </summary>
		/// <param name="listItem">商品属性项</param>
		/// <param name="action">操作方式 只能为 增 删 改</param>
        public abstract ExtendAttributeActionStatus CreateUpdateDeleteLookupListItem(AttributeListItemInfo listItem, DataProviderAction action);
        #endregion

        #region 获取商品属性项集合列表
        /// <summary>
        /// 获取商品属性项集合列表
        /// </summary>
        /// <param name="attributeId">属性Id</param>
        public abstract IList<AttributeListItemInfo> GetAttributeLookupListItems(int attributeId);
        #endregion

		#region 编辑删除商品属性
		/// <summary>
		/// 编辑删除商品属性
		/// </summary>
		/// <param name="attribute">商品属性</param>
		/// <param name="action">操作方式 只能为 增 删 改</param>
        public abstract ExtendAttributeActionStatus CreateUpdateDeleteAttribute(AttributeInfo attribute, DataProviderAction action);
        #endregion

        #region 获取商品属性列表
        /// <summary>
        /// 获取商品属性列表
        /// </summary>
        /// <param name="categoryId">商品分类id.</param>
        public abstract IList<AttributeInfo> GetAttributes(int categoryId);
        #endregion

        #region 获取商品属性
        /// <summary>
        /// 获取商品属性
        /// </summary>
        /// <param name="attributeId">属性id.</param>
        public abstract AttributeInfo GetAttrubute(int attributeId);
        #endregion



        #region 编辑删除礼品
        /// <summary>
        /// 编辑删除礼品
        /// </summary>
        /// <param name="gift">礼品</param>
        /// <param name="action">操作方式</param>
        public abstract GiftActionStatus CreateUpdateDeleteGift(GiftInfo gift, DataProviderAction action);
        #endregion

        #region 查询礼品
        /// <summary>
        /// 查询礼品
        /// </summary>
        /// <param name="query">查询条件</param>
        public abstract RecordSet<int, GiftInfo> SearchGift(GiftQuery query);
        #endregion

        #region 查询礼品
        /// <summary>
        /// 查询礼品
        /// </summary>
        /// <param name="giftType">礼品类型</param>
        public abstract IList<GiftInfo> GetGiftList(GiftTypes giftType);
        #endregion

        #region 设置礼品为上架
        /// <summary>
        ///设置礼品为上架
        /// </summary>
        /// <param name="giftId">礼品Id</param>
        public abstract void SetGiftEnable(int giftId);
        #endregion

        #region 评论咨询
        /// <summary>
        /// 获取类别列表
        /// </summary>
        /// <returns>类别列表</returns>
        public abstract DataSet GetConsultationProducts();
        /// <summary>
        /// total is an out parameter, so every implementation must assign it on each normal return
        /// path.
        /// </summary>
        public abstract DataSet GetConsultationsReplyed(ProductConsultationsQuery query, out int total);
        /// <summary>
        /// Returns an int rather than a status value; what the number counts is set by the
        /// implementation.
        /// </summary>
        public abstract int UpdateProductConsultation(Lanvoza.Common.ProductConsultationInfo productConsultation);
        /// <summary>
        /// Deletes a single consultation by its own id.
        /// </summary>
        public abstract int DeleteProductConsultation(int consultationId);
        /// <summary>
        /// Unlike the single delete above, this one is keyed on ptId rather than on a consultation
        /// id.
        /// </summary>
        public abstract int DeleteProductConsultations(int ptId);

        /// <summary>
        /// Single-item lookup by the same consultation id used by DeleteProductConsultation.
        /// </summary>
        public abstract ProductConsultationInfo GetProductConsultation(int consultationId);
        #endregion

        #region 商品评论
        /// <summary>
        /// The out parameter sits between the query and status, so callers pass status last. total
        /// must be assigned on every normal return.
        /// </summary>
        public abstract DataSet GetProductReviews(ProductQuery reviewQuery, out int total, int status);

        /// <summary>
        /// Fetches one review by an int id, while TopProductReview and DeleteProductReview take
        /// long ids.
        /// </summary>
        public abstract ProductReviewInfo GetProductReview(int reviewId);

        /// <summary>
        /// 设为精华评论
        /// </summary>
        /// <param name="reviewId">评论编号</param>
        public abstract int TopProductReview(long reviewId);


        /// <summary>
        /// 删除某商品的所有评论
        /// </summary>
        /// <param name="productId">商品编号</param>
        public abstract int DeleteProductReviews(int productId);

        /// <summary>
        /// 删除商品评论
        /// </summary>
        /// <param name="reviewId">评论编号</param>
        public abstract int DeleteProductReview(long reviewId);

        /// <summary>
        /// 删除商品评论回复
        /// </summary>
        /// <param name="replyId">回复编号</param>
        public abstract int DeleteProductReviewReply(long replyId);
        #endregion

        #region 热词维护
        /// <summary>
        /// Deletes a hot keyword entry by hId.
        /// </summary>
        public abstract void DeleteHotKeywords(int hId);

        /// <summary>
        /// Exchanges the display order of the two entries; both ids must refer to existing hot
        /// keyword entries.
        /// </summary>
        public abstract void SwapHotWordsSequence(int hId, int replaceHId);

        /// <summary>
        /// Replaces the keyword text of the entry identified by hid.
        /// </summary>
        public abstract void UpdateHotWords(int hid, string hotKeyWords);


        #endregion
    }
}
