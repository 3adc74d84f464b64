namespace Lanvoza.Common
{

    /// <summary>
    /// 对销售业务进行数据访问
    /// </summary>
    public abstract class SalesDataProvider
    {
        /// <summary>
        /// 用于获得配置文件中的配置名
        /// </summary>
        private const string SalesDataProviderName = "SalesDataProvider";
        /// <summary>
        /// Set once by the static constructor and never reassigned. It is null when the configured
        /// type is not a SalesDataProvider, because the cast uses as.
        /// </summary>
        private static SalesDataProvider _defaultInstance;

        /// <summary>
        /// 根据投票Id查询投票信息
        /// </summary>
        /// <param name="voteId"></param>
        /// <returns></returns>
        public abstract VoteInfo GetVoteById(long voteId);

        /// <summary>
        /// 根据投票Id获取选项列表
        /// </summary>
        /// <param name="voteId"></param>
        /// <returns></returns>
        public abstract System.Collections.Generic.IList<VoteItemInfo> GetVoteItems(long voteId);

        /// <summary>
        /// 根据选项Id获取选项内容
        /// </summary>
        /// <param name="voteItemId"></param>
        /// <returns></returns>
        public abstract VoteItemInfo GetVoteItemById(long voteItemId);

        /// <summary>
        /// 获取投票次数
        /// </summary>
        /// <param name="voteId"></param>
        /// <returns></returns>
        public abstract int VoteCounts(long voteId);

        /// <summary>
        /// 根据广告位Id获取广告位信息
        /// </summary>
        /// <param name="advPositionId"></param>
        /// <returns></returns>
        public abstract AdvPositionInfo GetAdvPositionById(long advPositionId);

        /// <summary>
        /// 根据广告位Id获取该广告位下启用状态的广告列表
        /// </summary>
        /// <param name="advPositionId"></param>
        /// <returns></returns>
        public abstract System.Collections.Generic.IList<AdvertisementInfo> GetAdvertisements(long advPositionId);

        /// <summary>
        /// 根据广告Id获取广告信息
        /// </summary>
        /// <param name="advertisementId"></param>
        /// <returns></returns>
        public abstract AdvertisementInfo GetAdvertisementById(long advertisementId);

        /// <summary>
        /// 创建/修改/删除，商品访问控制模板
        /// </summary>
        /// <param name="priceTemplet">模板</param>
        /// <param name="action">动作</param>
        /// <returns></returns>
        public abstract PriceTempletActionStatus CreateUpdateDeletePriceTemplet(PriceTempletInfo priceTemplet, Lanvoza.SystemServices.DataProviderAction action);

        /// <summary>
        /// 删除商品价格模版
        /// </summary>
        /// <param name="templetIdList">模版Id列表</param>
        /// <returns></returns>
        public abstract int DeletePriceTemplets(System.Collections.Generic.IList<int> templetIdList);

        /// <summary>
        /// 查询商品价格模版
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>
        /// Lanvoza.CoreService.RecordTable.Records:满足条件的价格模版列表
        /// Lanvoza.CoreService.RecordTable.Count:满足条件的价格模版总数
        /// </returns>
        public abstract Lanvoza.SystemServices.RecordTable GetPriceTemplets(PriceTempletQuery query);

        /// <summary>
        /// 查询价格模版
        /// </summary>
        /// <param name="isMemberCreated">是会员创建还是价格提供者创建的模板，true:会员创建；false:价格提供者创建</param>
        /// <param name="creatorUserId">创建的会员id</param>
        /// <returns></returns>
        public abstract System.Collections.Generic.IList<PriceTempletInfo> GetPriceTemplets(bool isMemberCreated, int? creatorUserId);

        /// <summary>
        /// 获取指定模板
        /// </summary>
        /// <param name="templetId"></param>
        /// <returns></returns>
        public abstract PriceTempletInfo GetPriceTemplet(int templetId);

        /// <summary>
        /// 查询商品模板价格设置
        /// </summary>
        /// <param name="templetId">模板Id</param>
        /// <param name="query">查询条件</param>
        /// <returns>
        /// Lanvoza.CoreService.RecordTable.Records:满足条件的模版价格列表
        /// Lanvoza.CoreService.RecordTable.Count:满足条件的模版价格总数
        /// </returns>
        public abstract Lanvoza.SystemServices.RecordTable GetProductTempletPriceSettings(int templetId, ProductQuery query);

        /// <summary>
        /// 保存商品模板价格设置
        /// </summary>
        /// <param name="templetId">模板Id</param>
        /// <param name="templetPrices">模板价格</param>
        /// <returns></returns>
        public abstract int SaveProductTempletPriceSettings(int templetId, System.Collections.Generic.IList<ProductTempletPriceInfo> templetPrices);

        /// <summary>
        /// 查询商品属性选项模板价格设置
        /// </summary>
        /// <param name="templetId">模板Id</param>
        /// <param name="query">查询条件</param>
        /// <returns></returns>
        public abstract ProductLookupListPriceSet GetLookupListTempletPriceSettings(int templetId, ProductQuery query);

        /// <summary>
        /// 保存商品属性选项模板价格设置
        /// </summary>
        /// <param name="templetId">模板Id</param>
        /// <param name="templetPrices">模板价格</param>
        /// <returns></returns>
        public abstract int SaveLookupListTempletPriceSettings(int templetId, System.Collections.Generic.IList<ProductLookupListTempletPriceInfo> templetPrices);

        /// <summary>
        /// 查询商品会员价格设置
        /// </summary>
        /// <param name="rankId">会员等级Id</param>
        /// <param name="query">查询条件</param>
        /// <returns>
        /// Lanvoza.CoreService.RecordTable.Records:满足条件的会员价格列表
        /// Lanvoza.CoreService.RecordTable.Count:满足条件的会员价格总数
        /// </returns>
        public abstract Lanvoza.SystemServices.RecordTable GetProductMemberPriceSettings(int rankId, ProductQuery query);

        /// <summary>
        /// 保存商品会员价格设置
        /// </summary>
        /// <param name="rankId">会员等级Id</param>
        /// <param name="memberPrices">会员价格</param>
        /// <returns></returns>
        public abstract int SaveProductMemberPriceSettings(int rankId, System.Collections.Generic.IList<ProductMemberPriceInfo> memberPrices);

        /// <summary>
        /// 查询商品属性选项会员价格设置
        /// </summary>
        /// <param name="rankId">会员等级Id</param>
        /// <param name="query">查询条件</param>
        /// <returns></returns>
        public abstract ProductLookupListPriceSet GetLookupListMemberPriceSettings(int rankId, ProductQuery query);

        /// <summary>
        /// 保存商品属性选项会员价格设置
        /// </summary>
        /// <param name="rankId">会员等级Id</param>
        /// <param name="memberPrices">会员价格</param>
        /// <returns></returns>
        public abstract int SaveLookupListMemberPriceSettings(int rankId, System.Collections.Generic.IList<ProductLookupListMemberPriceInfo> memberPrices);

        /// <summary>
        /// 查询会员收货地址
        /// </summary>
        /// <param name="shippingId"></param>
        /// <returns></returns>
        public abstract ShippingAddressInfo GetUserShippingAddress(int shippingId);

        /// <summary>
        /// 查询客服帐户列表
        /// </summary>
        /// <returns></returns>
        public abstract System.Collections.Generic.IList<OnlineServiceInfo> GetEffectiveOnlineServiceItemList();

        /// <summary>
        /// 查询所有省市县信息
        /// </summary>
        /// <param name="parentId"></param>
        /// <returns></returns>
        public abstract System.Collections.Generic.IList<RegionsInfo> GetRegions(int? parentId);

        public abstract int GetMaxRegionLevel();

        /// <summary>
        /// 根据地区ID获得地区名称
        /// </summary>
        /// <param name="regionsId"></param>
        /// <returns></returns>
        public abstract RegionsInfo GetRegionsInfo(int regionsId);

        /// <summary>
        /// 查询支付方式
        /// </summary>
        /// <returns></returns>
        public abstract System.Collections.Generic.IList<PaymentModeInfo> GetPaymentModes();

        /// <summary>
        /// 静态构造器
        /// </summary>
        static SalesDataProvider()
        {
            // Runs once per AppDomain, before the first static member access. If reading
            // configuration or creating the provider throws, the type becomes unusable for the
            // rest of the AppDomain and every access raises TypeInitializationException.
            SalesDataProvider.CreateDefaultCommonProvider();
        }

        /// <summary>
        /// 获取默认的实例
        /// </summary>
        /// <returns></returns>
        public static SalesDataProvider Instance()
        {
            // Can return null when the configured type did not cast. The error then appears only
            // when the result is used.
            return SalesDataProvider._defaultInstance;
        }

        /// <summary>
        /// 获取特定数据提供者的实例
        /// </summary>
        /// <param name="dataProvider"></param>
        /// <returns></returns>
        public static SalesDataProvider Instance(Lanvoza.SystemServices.Configuration.Provider dataProvider)
        {
            // The provider's Name is the cache key, so a null provider is rejected before any
            // lookup.
            if (dataProvider == null)
            {
                throw new System.ArgumentNullException("dataProvider");
            }
            // Instances are shared per provider Name. Two Provider objects with the same Name get
            // the same instance even if their other settings differ. An entry of another type
            // under that name yields null and triggers creation.
            SalesDataProvider instance = Lanvoza.SystemServices.HiCache.Get(dataProvider.Name) as SalesDataProvider;
            if (instance == null)
            {
                // Created through Invoke, not CreateInstance as the default instance is.
                instance = (Lanvoza.SystemServices.DataProviders.Invoke(dataProvider) as SalesDataProvider);
                // Stored under the key read above. When the created object is not a
                // SalesDataProvider, null is passed here and each later call repeats the creation.
                Lanvoza.SystemServices.HiCache.Max(dataProvider.Name, instance);
            }
            return instance;
        }

        /// <summary>
        /// 创建默认的数据提供者
        /// </summary>
        private static void CreateDefaultCommonProvider()
        {
            // Read at type initialization only, so later configuration changes do not affect the
            // default instance.
            Lanvoza.SystemServices.Configuration.HiConfiguration config = Lanvoza.SystemServices.Configuration.HiConfiguration.GetConfig();
            Lanvoza.SystemServices.Configuration.Provider p = (Lanvoza.SystemServices.Configuration.Provider)config.Providers[SalesDataProvider.SalesDataProviderName];
            // A configured type that does not derive from this class gives null here instead of an
            // exception.
            SalesDataProvider._defaultInstance = (Lanvoza.SystemServices.DataProviders.CreateInstance(p) as SalesDataProvider);
        }
    }
}
