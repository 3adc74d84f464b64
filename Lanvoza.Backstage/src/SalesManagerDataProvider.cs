/*
 * Declares the abstract data-access contract for agent purchase prices, payment modes, regions,
 * votes, advertisements, friendly links, sales and member statistics, and online service entries,
 * and exposes its implementation in two ways. The static constructor runs once, looks up
 * SalesManagerDataProviderName in the configuration and keeps the created object in
 * _defaultInstance, which Instance() returns on every call. Instance(Provider) instead consults a
 * shared name-keyed cache, creating and storing an implementation only when none of this type is
 * found under the provider's name. Every data member is abstract, so results, counts and ordering
 * are decided by the configured concrete class.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Lanvoza.SystemServices;
using System.Collections;
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;


namespace Lanvoza.Backstage
{
    /// <summary>
    /// 将销售类数据访问组件通用化
    /// </summary>
    public abstract class SalesManagerDataProvider
    {
        /// <summary>
        /// Holds the default implementation for the life of the application domain. It is assigned
        /// once by the static constructor and is null if the configured type is not a
        /// SalesManagerDataProvider.
        /// </summary>
        private static SalesManagerDataProvider _defaultInstance = null;
        /// <summary>
        /// Name of the configuration entry read by CreateDefaultCommonProvider. Renaming it without
        /// changing the configuration breaks default creation.
        /// </summary>
        private const string SalesManagerDataProviderName = "SalesManagerDataProvider";

        /// <summary>
        /// C# guarantees this runs once, before the first static access, so the default instance is
        /// ready before any caller reaches Instance(). A failure here turns every later access into
        /// TypeInitializationException.
        /// </summary>
        static SalesManagerDataProvider()
        {
            CreateDefaultCommonProvider();
        }


        /// <summary>
        /// 获取销售类
        /// </summary>
        /// <returns>销售类</returns>
        public static SalesManagerDataProvider Instance()
        {
            // Returns the field as it is, without creating anything, so the configuration is
            // consulted only once.
            return _defaultInstance;
        }

        /// <summary>
        /// 获取销售类
        /// </summary>
        /// <param name="dataProvider">销售类配置文件对象</param>
        /// <returns>销售类</returns>
        public static SalesManagerDataProvider Instance(Lanvoza.SystemServices.Configuration.Provider dataProvider)
        {
            // Thrown before the cache is touched, because reading the name on the next line would
            // otherwise raise NullReferenceException.
            if (dataProvider == null)
                throw new ArgumentNullException("dataProvider");

            // Example: the first call with a Provider named A finds nothing, so it builds an
            // instance and caches it under A. A second call with any Provider named A returns that
            // cached object without calling DataProviders.Invoke.
            SalesManagerDataProvider provider = HiCache.Get(dataProvider.Name) as SalesManagerDataProvider;
            if (provider == null)
            {
                // If Invoke returns an object of another type, the as cast yields null, and that
                // null is passed to HiCache.Max and returned.
                provider = DataProviders.Invoke(dataProvider) as SalesManagerDataProvider;
                // Stores the instance under the provider's name so the lookup above succeeds next
                // time.
                HiCache.Max(dataProvider.Name, provider);
            }

            return provider;
        }

        private static void CreateDefaultCommonProvider()
        {
            // The configuration is read only here. Later configuration changes do not affect
            // _defaultInstance, because the static constructor does not run again and nothing else
            // assigns the field.
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider ndpProvider = (Provider)config.Providers[SalesManagerDataProviderName];
            // With the as cast, a configured object of the wrong type does not throw here; it
            // leaves _defaultInstance null instead.
            _defaultInstance = DataProviders.CreateInstance(ndpProvider) as SalesManagerDataProvider;
        }


        #region 产品分类代理商采购价
        /// <summary>
        /// 产品分类代理商采购价
        /// </summary>
        /// <param name="rankId">分类Id</param>
        /// <param name="query">查询条件</param>
        /// <returns>代理商分类采购价查询结果集</returns>
        public abstract RecordTable GetProductAgentPriceSettings(int rankId, ProductQuery query);
        #endregion

        #region 保存产品分类代理商采购价
        /// <summary>
        /// 保存产品分类代理商采购价
        /// </summary>
        /// <param name="rankId">分类Id</param>
        /// <param name="agentPrices">采购价设置集</param>
        /// <returns>更改条数</returns>
        public abstract int SaveProductAgentPriceSettings(int rankId, IList<ProductAgentPriceInfo> agentPrices);
        #endregion

        #region 商品属性列表代理商采购价
        /// <summary>
        /// 商品属性列表代理商采购价
        /// </summary>
        /// <param name="rankId">分类Id</param>
        /// <param name="query">查询条件</param>
        /// <returns>代理商属性列表采购价查询结果集</returns>
        public abstract ProductLookupListPriceSet GetLookupListAgentPriceSettings(int rankId, ProductQuery query);
        #endregion

        #region 保存商品属性列表代理商采购价
        /// <summary>
        /// 保存商品属性列表代理商采购价
        /// </summary>
        /// <param name="rankId">分类Id</param>
        /// <param name="agentPrices">采购价设置集</param>
        /// <returns>更改条数</returns>
        public abstract int SaveLookupListAgentPriceSettings(int rankId, IList<ProductLookupListAgentPriceInfo> agentPrices);
        #endregion

        #region 上移 下移
		/// <summary>
		/// 上移 下移
		/// </summary>
		/// <param name="modeId">编号</param>
		/// <param name="action">方式</param>
        public abstract void SortPaymentMode(int modeId, SortAction action);
        #endregion

        #region 增删该支付方式
        /// <summary>
        /// 增删该支付方式
        /// </summary>
        /// <param name="paymentMode">要更新的支付方式对象</param>
        /// <param name="action">增删改方式</param>
        public abstract PaymentModeActionStatus CreateUpdateDeletePaymentMode(PaymentModeInfo paymentMode,DataProviderAction action);
        #endregion

        #region 获取指定的支付方式
        /// <summary>
        /// 获取指定的支付方式
        /// </summary>
        /// <param name="modeId">支付方式ID</param>
        public abstract PaymentModeInfo GetPaymentMode(int modeId);
        #endregion

        #region 创建 编辑 删除区域地区
        /// <summary>
        /// 创建 编辑 删除区域地区
        /// </summary>
        /// <param name="regionsInfo">要创建 编辑 删除的区域地区</param>
        /// <param name="action">增 删 改 方式</param>
        /// <returns>结果集合</returns>
        public abstract RegionsActionStatus CreateUpdateDeleteRegion(RegionsInfo regionsInfo, DataProviderAction action);
        #endregion

        #region 返回下级地区
        /// <summary>
        /// 返回下级地区
        /// </summary>
        /// <param name="parentId">要获得下级地区的上级地区编号</param>
        /// <param name="pagin">分页数据</param>
        /// <returns>数据表,含有地区编号，名称，排序</returns>
        public abstract RecordTable GetSubRegions(int parentId, Pagination pagin);
        #endregion

        #region 用于判断某会员地址是否是地区
        /// <summary>
        /// 用于判断某会员地址是否是地区
        /// </summary>
        /// <param name="userId">用户ID</param>
        /// <param name="regionId">地区ID</param>
        /// <returns>该会员地址是否属于该地区</returns>
        public abstract bool ShippingAddressRegionExitis(int userId, int regionId);
        #endregion

        #region 返回顶级地区
        /// <summary>
        /// 返回顶级地区
        /// </summary>
        ///<param name="pagin">分页数据</param>
        /// <returns>数据表,含有地区编号，名称，排序</returns>
        public abstract RecordTable GetMainRegions(Pagination pagin);
        #endregion

        #region 排序
        /// <summary>
        /// 排序
        /// </summary>
        /// <param name="regionId">地区Id.</param>
        /// <param name="action">方向</param>
        public abstract void UpdateRegionsDisplaySequence(int regionId, SortAction action);
        #endregion

        #region 删除地区
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="regionsId">地区Id</param>
        public abstract int DeleteRegions(IList<int> regionsId);
        #endregion

        #region 调查维护
        /// <summary>
        /// Returns a DataSet and passes the total count back through the out parameter, which the
        /// implementation must assign before returning.
        /// </summary>
        public abstract DataSet GetVotes(VoteQuery voteQuery,out int totalVote);
        public abstract int SetVoteIsBackup(long voteId);
        /// <summary>
        /// CreateVote returns a long, matching the long ids taken by SetVoteIsBackup and
        /// DeleteVote. The vote-item methods create and update with an int result and delete by a
        /// long id.
        /// </summary>
        public abstract long CreateVote(VoteInfo vote);
        public abstract int UpdateVote(VoteInfo vote);
        public abstract int DeleteVote(long voteId);
        public abstract int CreateVoteItem(VoteItemInfo voteItem);
        public abstract int UpdateVoteItem(VoteItemInfo voteItem);
        public abstract int DeleteVoteItem(long voteItemId);
        #endregion

        #region 广告维护
        /// <summary>
        /// Advertisement positions are only listed and updated. Advertisements themselves are
        /// created, updated and deleted, with deletion by a long id.
        /// </summary>
        public abstract IList<AdvPositionInfo> GetAdvPositions();
        public abstract int UpdateAdvPosition(AdvPositionInfo advPosition);
        public abstract int CreateAdvertisement(AdvertisementInfo advertisement);
        public abstract int UpdateAdvertisement(AdvertisementInfo advertisement);
        public abstract int DeleteAdvertisement(long advertisementId);
        #endregion

        #region 友情链接维护
        public abstract IList<FriendlyLinksInfo> GetFriendlyLinks();
        public abstract FriendlyLinksInfo GetFriendlyLink(int linkId);
        /// <summary>
        /// Changes driven by an action go through CreateUpdateDeleteFriendlyLink, which returns a
        /// status. FriendlyLinkDelete removes a link by id and returns an int.
        /// </summary>
        public abstract FriendlyLinksActionStatus CreateUpdateDeleteFriendlyLink(FriendlyLinksInfo friendlyLink, DataProviderAction action);
        public abstract void UpdateFriendlyLinkDisplaySequence(int linkId, SortAction action);
        public abstract int FriendlyLinkDelete(int linkId);
        #endregion



        #region 统计
        #region 商品销售统计
        /// <summary>
        /// 商品销售统计
        /// </summary>
        /// <param name="productSale">商品销售统计查询条件对象</param>
        /// <param name="totalProductSales">输出记录数</param>
        /// <returns>商品销售统计集合</returns>
        public abstract DataTable GetProductSales(SaleStatisticsQuery productSale, out int totalProductSales);
        #endregion

        #region 会员访问统计
        /// <summary>
        /// 会员访问统计
        /// </summary>
        /// <param name="page">分页信息和排序信息</param>
        /// <param name="totalProductSaleVisits">输出记录数</param>
        /// <returns>会员访问统计集合</returns>
        public abstract IList<UserStatisticsInfo> GetUserStatistics(Pagination page, out int totalProductSaleVisits);
        #endregion

        #region 订单统计
        /// <summary>
        /// 订单统计
        /// </summary>
        /// <param name="userOrder">订单统计查询条件对象</param>
        /// <param name="totalUserOrders">输出记录数</param>
        /// <returns>订单统计集合</returns>
        public abstract DataTable GetUserOrders(SaleStatisticsQuery userOrder, out int totalUserOrders);
        #endregion

        #region 统计概要
        /// <summary>
        /// 统计概要
        /// </summary>
        /// <returns>统计概要对象</returns>
        public abstract StatisticsInfo GetStatistics();
        #endregion

        #region 本周、上周每日成交统计
        /// <summary>
        /// Takes no date arguments, so the implementation fixes the period covered, not the caller.
        /// </summary>
        public abstract DataTable GetWeekSaleTota(SaleStatisticsType saleStatisticsType);
        #endregion

        #region 获取当月每天的销售额
        /// <summary>
        /// The overload taking a year and month returns a DataTable, while the overload that also
        /// takes a day returns a single decimal. GetMonthSaleTotal pairs a year-only DataTable with
        /// a year-and-month decimal in the same way.
        /// </summary>
        public abstract DataTable GetDaySaleTotal(int year, int month, SaleStatisticsType saleStatisticsType);
        /// <summary>
        /// 获取某年某月某天的销售额
        /// </summary>
        /// <param name="year">年份</param>
        /// <param name="month">月份</param>
        /// <param name="day">天</param>
        /// <param name="saleStatisticsType">订单状态</param>
        public abstract decimal GetDaySaleTotal(int year, int month, int day, SaleStatisticsType saleStatisticsType);
        #endregion

        #region 获取指定月份的销售额
        /// <summary>
        /// 获取指定月份的销售额
        /// </summary>
        /// <param name="year">年份</param>
        /// <param name="month">月份</param>
        /// <param name="saleStatisticsType">订单状态</param>
        public abstract decimal GetMonthSaleTotal(int year, int month, SaleStatisticsType saleStatisticsType);
        #endregion

        #region 指定年份每个月的订单情况
        /// <summary>
        /// 指定年份每个月的订单情况
        /// </summary>
        /// <param name="year">年份</param>
        /// <param name="saleStatisticsType">订单状态</param>
        public abstract DataTable GetMonthSaleTotal(int year, SaleStatisticsType saleStatisticsType);
        #endregion

        #region 获取指定年份的销售额
        /// <summary>
        /// 获取指定年份的销售额
        /// </summary>
        /// <param name="year">年份</param>
        /// <param name="saleStatisticsType">订单状态</param>
        public abstract decimal GetYearSaleTotal(int year, SaleStatisticsType saleStatisticsType);
        #endregion

        #region 指定年份每个月的新会员新增量
        /// <summary>
        /// 指定年份每个月的新会员新增量
        /// </summary>
        /// <param name="year">年份</param>
        public abstract DataTable GetMonthUserAdd(int year);
        #endregion

        #region 获取指定年份的新增量
        /// <summary>
        /// 获取指定年份的新增量
        /// </summary>
        /// <param name="year">年份</param>
        public abstract decimal GetAddUserTotal(int year);
        #endregion
        #endregion

        #region 在线客服设置
        /// <summary>
        /// Online service entries use long ids, unlike the int ids used for friendly links and
        /// payment modes.
        /// </summary>
        public abstract OnlineServiceInfo GetOnlineServiceItemById(long serviceId);

        public abstract IList<OnlineServiceInfo> GetOnlineServiceItemList();

        /// <summary>
        /// Returns an int rather than an action status enum, so callers read the outcome from a
        /// value whose meaning the implementation defines.
        /// </summary>
        public abstract int CreateUpdateDeleteOnlineServiceItem(OnlineServiceInfo onlineServiceItem, DataProviderAction action);

        /// <summary>
        /// Reorders with the same SortAction used for payment modes, regions and friendly links,
        /// but keyed by a long service id.
        /// </summary>
        public abstract void UpdateOnlineServiceItemDisplaySequence(long serviceId, SortAction action);

        #endregion



    }
}
