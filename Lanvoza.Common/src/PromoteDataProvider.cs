namespace Lanvoza.Common
{
    /// <summary>
    /// 促销数据提供者
    /// </summary>
    public abstract class PromoteDataProvider
    {
        /// <summary>
        /// Must match the entry name in the configuration's Providers collection, because
        /// CreateDefaultCommonProvider looks the default provider up by this string.
        /// </summary>
        private const string PromoteDataProviderName = "PromoteDataProvider";
        /// <summary>
        /// Set once by the static constructor. It is null when the configured type is not a
        /// PromoteDataProvider.
        /// </summary>
        private static PromoteDataProvider _defaultInstance;

        /// <summary>
        /// 获取促销基本信息
        /// </summary>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public abstract PromoteSalesInfo GetPromote(int activityId);


        /// <summary>
        /// 确定一个赠品是否已存在于某个活动中
        /// </summary>
        /// <param name="promoteSalesGift">赠品</param>
        /// <returns></returns>
        public abstract bool PromoteSaleGiftsExists(PromoteSalesGiftInfo promoteSalesGift);

        /// <summary>
        /// 获取活动可以使用的赠品信息
        /// </summary>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public abstract System.Data.DataTable GetPromoteSaleGifts(int activityId);


        /// <summary>
        /// 商品是否已存在活动中
        /// </summary>
        /// <param name="activityId">活动Id</param>
        /// <returns></returns>
        public abstract bool PromoteSalesInProductExists(int activityId);

        /// <summary>
        /// 获取activityId活动的商品类型
        /// </summary>
        /// <param name="activityId">活动Id</param>
        /// <returns></returns>
        public abstract PromoteSalesProductType GetPromoteSaleProductType(int activityId);

        /// <summary>
        /// 某件商品是否已存在某个活动中
        /// </summary>
        /// <param name="promoteSales">活动</param>
        /// <returns></returns>
        public abstract bool PromoteSalesProductExists(PromoteSalesProductInfo promoteSales);

        /// <summary>
        /// 获取活动activityId中的商品
        /// </summary>
        /// <param name="activityId"></param>
        /// <returns></returns>
        public abstract System.Data.DataTable GetPromoteSalesProduct(int activityId);


        /// <summary>
        /// 获取促销活动
        /// </summary>
        /// <returns></returns>
        public abstract System.Data.DataTable GetPromoteSales();

        /// <summary>
        /// 查询数量折扣的详细信息
        /// </summary>
        /// <param name="quantityDiscount">数量折扣</param>
        public abstract void FillQuantityDiscount(QuantityDiscountInfo quantityDiscount);

        /// <summary>
        /// 查询满赠的详细信息
        /// </summary>
        /// <param name="give">满赠</param>
        public abstract void FillGive(GiveInfo give);

        /// <summary>
        /// 查询满减的详细信息
        /// </summary>
        /// <param name="feeFree">满减</param> 
        public abstract void FillFeeFree(FeeFreeInfo feeFree);

        /// <summary>
        /// 查询限时限量购的详细信息
        /// </summary>
        /// <param name="discount">限时限量购</param>
        public abstract void FillDiscount(DiscountInfo discount);

        /// <summary>
        /// 查询买就赠的详细信息
        /// </summary>
        /// <param name="present">买就赠</param>
        public abstract void FillPresent(PresentInfo present);


        /// <summary>
        /// 优惠券的领取
        /// </summary>
        /// <param name="claimCode">领取代码</param>
        /// <param name="userId">领取人</param>
        /// <returns></returns>
        public abstract CouponActionStatus ClaimCoupon(string claimCode, int userId);


        /// <summary>
        /// 获取优惠券明细
        /// </summary>
        /// <param name="claimCode"></param>
        /// <returns></returns>
        public abstract CouponItemInfo GetCouponDetails(string claimCode);

        /// <summary>
        /// 获取优惠券明细
        /// </summary>
        /// <param name="couponId"></param>
        /// <returns></returns>
        public abstract CouponInfo GetCouponDetails(int couponId);

        /// <summary>
        /// 获取优惠券的绑定码
        /// </summary>
        /// <param name="couponId"></param>
        /// <returns></returns>
        public abstract System.Data.DataTable GetCouponItems(int couponId);

        /// <summary>
        /// 发放了的优惠券数量
        /// </summary>
        /// <param name="couponId"></param>
        /// <returns></returns>
        public abstract int SendCouponsCount(int couponId);

        /// <summary>
        /// 静态构造器
        /// </summary>
        static PromoteDataProvider()
        {
            // Runs once per AppDomain. A failure here makes every later use of the type throw
            // TypeInitializationException.
            PromoteDataProvider.CreateDefaultCommonProvider();
        }

        /// <summary>
        /// 获取默认的实例
        /// </summary>
        /// <returns></returns>
        public static PromoteDataProvider Instance()
        {
            // Can return null (see the as cast below).
            return PromoteDataProvider._defaultInstance;
        }

        /// <summary>
        /// 获取特定数据提供者的实例
        /// </summary>
        /// <param name="dataProvider"></param>
        /// <returns></returns>
        public static PromoteDataProvider Instance(Lanvoza.SystemServices.Configuration.Provider dataProvider)
        {
            if (dataProvider == null)
            {
                throw new System.ArgumentNullException("dataProvider");
            }
            // Cache key is the provider Name. The entry is reused only when it is a
            // PromoteDataProvider, and is otherwise rebuilt.
            PromoteDataProvider instance = Lanvoza.SystemServices.HiCache.Get(dataProvider.Name) as PromoteDataProvider;
            if (instance == null)
            {
                instance = (Lanvoza.SystemServices.DataProviders.Invoke(dataProvider) as PromoteDataProvider);
                // Kept under the same Name, so subsequent calls skip Invoke. A null result from
                // the cast is passed on as is.
                Lanvoza.SystemServices.HiCache.Max(dataProvider.Name, instance);
            }
            return instance;
        }

        /// <summary>
        /// 创建默认的数据提供者
        /// </summary>
        private static void CreateDefaultCommonProvider()
        {
            Lanvoza.SystemServices.Configuration.HiConfiguration config = Lanvoza.SystemServices.Configuration.HiConfiguration.GetConfig();
            // Configuration is read only once, at type initialization.
            Lanvoza.SystemServices.Configuration.Provider p = (Lanvoza.SystemServices.Configuration.Provider)config.Providers[PromoteDataProvider.PromoteDataProviderName];
            // A configured type that does not derive from this class yields null rather than an
            // exception.
            PromoteDataProvider._defaultInstance = (Lanvoza.SystemServices.DataProviders.CreateInstance(p) as PromoteDataProvider);
        }
    }
}
