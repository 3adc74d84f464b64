/*
 * Declares the abstract data-access contract for promotions, promotion gifts and promotion
 * products, coupons, and member and agent id lookups, and supplies two ways to reach an
 * implementation. When the type is first used, the static constructor reads the entry named by
 * PromoteManagerDataProviderName from HiConfiguration and stores the created object. Instance()
 * returns that one object to every caller. Instance(Provider) goes through a name-keyed cache
 * instead, creating an object through DataProviders.Invoke only when nothing of this type is
 * cached under the name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;
using System.Collections;
using Lanvoza.SystemServices;
namespace Lanvoza.Backstage
{
    /// <summary>
    /// 将促销类数据访问组件通用化
    /// </summary>
    public abstract class PromoteManagerDataProvider
    {
        /// <summary>
        /// Written only by CreateDefaultCommonProvider. It is null whenever the created object is
        /// not a PromoteManagerDataProvider.
        /// </summary>
        private static PromoteManagerDataProvider _defaultInstance = null;
        private const string PromoteManagerDataProviderName = "PromoteManagerDataProvider";

        static PromoteManagerDataProvider()
        {
            CreateDefaultCommonProvider();
        }



        /// <summary>
        /// 获取促销类
        /// </summary>
        /// <returns>促销类</returns>
        public static PromoteManagerDataProvider Instance()
        {
            // Performs no lookup or creation of its own, so every call returns the same object, or
            // null in the case described for the field.
            return _defaultInstance;
        }

        /// <summary>
        /// 获取促销类
        /// </summary>
        /// <param name="dataProvider">促销类配置文件对象</param>
        /// <returns>促销类</returns>
        public static PromoteManagerDataProvider Instance(Lanvoza.SystemServices.Configuration.Provider dataProvider)
        {
            if (dataProvider == null)
                throw new ArgumentNullException("dataProvider");

            // Keyed by dataProvider.Name alone. A cached value of a different type under that name
            // fails the as cast, so a fresh instance is created and stored under the name.
            PromoteManagerDataProvider provider = HiCache.Get(dataProvider.Name) as PromoteManagerDataProvider;
            if (provider == null)
            {
                // Uses DataProviders.Invoke, whereas the default instance is built with
                // DataProviders.CreateInstance.
                provider = DataProviders.Invoke(dataProvider) as PromoteManagerDataProvider;
                HiCache.Max(dataProvider.Name, provider);
            }

            return provider;
        }

        private static void CreateDefaultCommonProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider ndpProvider = (Provider)config.Providers[PromoteManagerDataProviderName];
            // Because of the as cast, a configured type of the wrong kind leaves _defaultInstance
            // null instead of failing here.
            _defaultInstance = DataProviders.CreateInstance(ndpProvider) as PromoteManagerDataProvider;
        }

        #region 编辑删除促销活动方法
        /// <summary>
        ///编辑删除促销活动方法
        /// </summary>
        /// <param name="promote">促销活动</param>
        /// <param name="action">操作方式 只能为 增 删 改</param>
        public abstract PromoteActionStatus CreateUpdateDeletePromote(PromoteSalesInfo promote, DataProviderAction action);


        /// <summary>
        /// The implementation must assign totalPromotes because it is an out parameter. isOver is
        /// passed through for the implementation to interpret.
        /// </summary>
        public abstract DataTable GetPromotes(PromoteSalesQuery query, out int totalPromotes, bool isOver);
        #endregion

        #region 编辑删除赠品
        /// <summary>
        /// 编辑删除促销赠品
        /// </summary>
        public abstract PromoteSalesGiftActionStatus CreateDeletePromoteSalesGift(PromoteSalesGiftInfo promoteSalesGift, DataProviderAction action);
        #endregion

        #region 获取某促销活动下的所有商品或某分类下所有可选择添加商品
        /// <summary>
        /// 获取某促销活动下的所有商品或某分类下所有可选择添加商品
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <returns>数据集</returns>
        public abstract RecordTable GetPromotProducts(PromoteSalesProductQuery query);
        #endregion

        #region 设置所有促销商品为直接促销商品或优惠券促销商品
        /// <summary>
        ///设置所有促销商品为直接促销商品或优惠券促销商品
        /// </summary>
        /// <param name="activityId">促销Id</param>
        /// <param name="type">直接促销商品或优惠券商品</param>
        public abstract int SetPromotProductType(int activityId, PromoteSalesProductType type);
        #endregion

        #region 编辑删除促销商品
        /// <summary>
        /// 编辑删除促销商品
        /// </summary>
        /// <param name="promoteSalesProduct">促销商品</param>
        /// <param name="action">操作方式 只能为 增 删</param>
        public abstract PromoteSalesProductActionStatus CreateDeletePromoteSalesProduct(PromoteSalesProductInfo promoteSalesProduct, DataProviderAction action);
        #endregion

        #region 获取优惠券(分页可排序)
        /// <summary>
        /// 获取优惠券
        /// </summary>
        /// <param name="query">查询条件</param>
        /// <param name="couponType">优惠券类型</param>
        /// <param name="totalCoupons">总数</param>
        /// <returns>优惠券集合</returns>
        public abstract DataTable GetCoupons(CouponsQuery query, CouponType couponType, out int totalCoupons);
        #endregion

        #region 创建优惠券
        /// <summary>
        /// 创建优惠券
        /// </summary>
        /// <param name="coupon">优惠主</param>
        /// <returns>创建结果</returns>
        public abstract CouponActionStatus CreateCoupon(CouponInfo coupon);
        #endregion

        #region 更新优惠券
        /// <summary>
        /// 更新优惠券
        /// </summary>
        /// <returns>更新结果</returns>
        public abstract CouponActionStatus UpdateCoupon(CouponInfo coupon);
        #endregion

        #region 删除优惠券
        /// <summary>
        /// Deletes a single coupon by id and reports the outcome as a bool. DeleteCoupons below
        /// takes its ids as one string and returns an int.
        /// </summary>
        public abstract bool DeleteCoupon(int couponId);
        #endregion

        #region 删除优惠券
        /// <summary>
        /// The parameter is a single string even though the method deletes in bulk. Its format is
        /// defined by the implementation.
        /// </summary>
        public abstract int DeleteCoupons(string couponId);
        #endregion

        #region 发放优惠券
        /// <summary>
        /// 发放优惠券
        /// </summary>
        /// <param name="couponId">优惠券Id</param>
        /// <param name="couponItem">优惠券项</param>
        /// <returns>生成优惠卷结果</returns>
        public abstract string SendClaimCodes(int couponId, CouponItemInfo couponItem);
        #endregion

        #region 获取会员Id
        /// <summary>
        /// Both id lookups return plain int lists: this one is driven by a MemberQuery and
        /// GetAgentId by an AgentQuery.
        /// </summary>
        public abstract IList<int> GetMemberId(MemberQuery query);
        #endregion

        #region 获取代理商Id
        /// <summary>
        /// 获取代理商Id
        /// </summary>
        public abstract IList<int> GetAgentId(AgentQuery query);
        #endregion
    }
}
