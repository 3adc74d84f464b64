/*
 * Defines the abstract data-access contract for the promotion features (full-amount promotions,
 * coupons and their claim codes, bundled gifts, the gift catalogue, group buys, per-product
 * promotions and countdown sales) and picks one concrete implementation from configuration. The
 * static constructor looks up the provider entry named by PromoteManagerDataProviderName, builds
 * it with DataProviders.CreateInstance and caches it, and Instance() returns that cached object,
 * so callers reach every abstract operation through it. Write operations report their outcome
 * through the status enums, and several reads return DataTable or DbQueryResult with totals passed
 * back through out parameters. The Popup helpers map the current row of a data reader into
 * GiftInfo, CouponInfo, PromoteSalesInfo or GroupBuyInfo.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Lanvoza.Customers.Components;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace Lanvoza.Promotions.Components
{
    /// <summary>
    /// Abstract base for promotion storage. A concrete subclass, named in configuration, supplies
    /// every abstract operation, while the static members pick and hold that subclass and the Popup
    /// helpers provide shared row-to-object mapping.
    /// </summary>
    public abstract class PromotionDataProvider
    {
        /// <summary>
        /// Key used to find this provider's entry in the configured Providers collection. It must
        /// match the configuration entry's name exactly, or the static constructor looks up a
        /// different entry.
        /// </summary>
        private const string PromoteManagerDataProviderName = "PromotionDataProvider";

        /// <summary>
        /// Single shared provider, set once by the static constructor and returned unchanged by
        /// every Instance() call.
        /// </summary>
        private static PromotionDataProvider _defaultInstance;

        #region 满额促销

        //判断是否重复条件
        public abstract bool IsConditionRepeat(PromoteSalesInfo promote);
        /// <summary>
        /// 创建编辑删除促销活动
        /// </summary>
        /// <param name="promote">对象</param>
        /// <param name="action">操作</param>
        /// <returns>返回操作状态</returns>
        public abstract PromoteActionStatus CreateUpdateDeletePromote(PromoteSalesInfo promote, DataProviderAction action);

        /// <summary>
        /// 批量创建促销赠品
        /// </summary>
        /// <param name="promoteSalesGifts">对象集</param>
        /// <returns>返回操作的件数</returns>
        public abstract int AddPromoteSalesGifts(IList<PromoteSalesGiftInfo> promoteSalesGifts);

        /// <summary>
        /// 批量删除促销赠品,将记录状态置为-1
        /// </summary>
        /// <param name="promoteSalesGifts">对象集</param>
        /// <returns>返回操作的件数</returns>
        public abstract int DeletePromoteSalesGifts(IList<PromoteSalesGiftInfo> promoteSalesGifts);

        /// <summary>
        /// 批量创建促销商品
        /// </summary>
        /// <param name="promoteSalesProducts">对象集</param>
        /// <returns>返回操作的件数</returns>
        public abstract int AddPromoteSalesProducts(IList<PromoteSalesProductInfo> promoteSalesProducts);

        /// <summary>
        /// 批量删除促销商品,将记录状态置为-1
        /// </summary>
        /// <param name="promoteSalesProducts">对象集</param>
        /// <returns>返回操作的件数</returns>
        public abstract int DeletePromoteSalesProducts(IList<PromoteSalesProductInfo> promoteSalesProducts);
        #endregion

        #region 促销卷

        /// <summary>
        ///  查询促销卷信息
        /// </summary>
        /// <param name="query">查询对象</param>
        /// <param name="totalCoupons">总条数</param>
        /// <returns>DataTable</returns>
        public abstract DataTable GetCoupons(CouponsQuery query, CouponType couponType, out int totalCoupons);

        /// <summary>
        /// 获取促销卷
        /// </summary>
        /// <param name="couponCode">促销卷编号</param>
        /// <returns>促销卷对象</returns>
        public abstract CouponInfo GetCoupon(string couponCode);

        /// <summary>
        /// 创建代金券
        /// </summary>
        /// <param name="coupon">代金券</param>
        /// <returns>操作状态</returns>
        public abstract CouponActionStatus CreateCoupon(CouponInfo coupon);

        /// <summary>
        /// 修改代金券
        /// </summary>
        /// <param name="coupon">代金券</param>
        /// <returns>操作状态</returns>
        public abstract CouponActionStatus UpdateCoupon(CouponInfo coupon);

        /// <summary>
        /// 删除代金券
        /// </summary>
        /// <param name="couponId">代金券编号</param>
        /// <returns>是否删除</returns>
        public abstract bool DeleteCoupon(int couponId);

        /// <summary>
        /// 批量删除代金券
        /// </summary>
        /// <param name="couponId">代金券编号集合</param>
        public abstract int DeleteCoupons(string couponId);
     
        /// <summary>
        /// 发放优惠卷
        /// </summary>
        /// <returns>发放成功或失败的人数列表</returns>
        public abstract string SendClaimCodes(int couponId, CouponItemInfo couponItem);

        public abstract IList<int> GetMemberId(UserSearchQuery query);
        #endregion

        #region 优惠活动捆绑商品赠品

        /// <summary>
        /// 获取优惠促销信息列表
        /// </summary>
        /// <param name="query">查询对象</param>
        /// <param name="totalPromotes">总记录数</param>
        /// <returns>DataTable</returns>
        public abstract DataTable GetPromotes(PromoteSalesQuery query,  out int totalPromotes, bool isOver);


        public abstract DataTable GetAllEngatedPromotes();
        /// <summary>
        /// 获取优惠促销信息对象
        /// </summary>
        /// <param name="activityId">活动编号</param>
        /// <returns>优惠促销对象</returns>
        public abstract PromoteSalesInfo GetPromote(int activityId);

        /// <summary>
        /// 促销赠品信息列表查询
        /// </summary>
        /// <param name="activityId">活动编号</param>
        /// <returns>促销赠品集合对象</returns>
        public abstract DbQueryResult GetPromoteSaleGifts(int activityId, int pageIndex, int pageSize);

        /// <summary>
        /// 促销商品信息列表查询
        /// </summary>
        /// <param name="activityId">活动编号</param>
        /// <returns>促销商品信息集合对象</returns>
        public abstract DbQueryResult GetPromoteSalesProducts(int activityId, int pageIndex, int pageSize);
        
        #endregion

        #region 促销卷领取统计

        /// <summary>
        /// 获取单张促销卷详细信息(统计明细)
        /// </summary>
        /// <param name="couponId">促销卷编号</param>
        /// <returns>促销卷详细信息(统计明细)</returns>
        public abstract CouponInfo GetCouponDetails(int couponId);

        /// <summary>
        /// 获取促销卷领取明细
        /// </summary>
        /// <param name="couponId">促销卷编号</param>
        public abstract DataTable GetCouponItems(int couponId);

        /// <summary>
        /// 获取促销卷已发放数量
        /// </summary>
        /// <param name="couponId">促销卷编号</param>
        /// <returns>已发放数量</returns>
        public abstract int SendCouponsCount(int couponId);

        #endregion

        /// <summary>
        /// 获取上一条或下一条促销信息
        /// </summary>
        /// <param name="activityId">活动编号</param>
        /// <param name="promoteType">活动类型</param>
        /// <param name="type">上一条或下一条</param>
        /// <returns>上一条或下一条活动类型</returns>
        public abstract PromoteSalesInfo GetFrontOrNextPromoteInfo(int activityId, PromoteType promoteType, string type);


        #region 赠品

        /// <summary>
        /// 创建更新删除赠品
        /// </summary>
        /// <param name="gift">赠品</param>
        /// <param name="action">操作</param>
        /// <returns>操作状态</returns>
        public abstract GiftActionStatus CreateUpdateDeleteGift(GiftInfo gift, DataProviderAction action);

        /// <summary>
        /// 查询赠品
        /// </summary>
        /// <param name="query">查询对象</param>
        /// <returns>赠品对象</returns>
        public abstract DbQueryResult SearchGift(GiftQuery query);

        /// <summary>
        /// 批量获取赠品
        /// </summary>
        /// <param name="giftIds">赠品编号</param>
        /// <returns>赠品对象集合</returns>
        public abstract IList<GiftInfo> GetGifts(IList<int> giftIds);


        /// <summary>
        /// 获取赠品
        /// </summary>
        /// <param name="giftId">赠品编号</param>
        /// <returns>赠品对象</returns>
        public abstract GiftInfo GetGiftDetails(int giftId);


        /// <summary>
        /// 获取会员优惠卷（代金券）
        /// </summary>
        /// <param name="userId">用户Id</param>
        /// <returns>可领用的优惠卷集合</returns>
        public abstract DataTable GetUserCoupons(int userId);

        /// <summary>
        /// 获取可兑换优惠券
        /// </summary>
        /// <returns>优惠券集合</returns>
        public abstract DataTable GetChangeCoupons();

        /// <summary>
        /// 判断领取码是否存在与优惠券领取明细
        /// </summary>
        /// <param name="claimCode">领取码</param>
        /// <returns>是否存在</returns>
        public abstract bool IsExitCouponClaimCode(string claimCode);

        /// <summary>
        /// 插入优惠卷领取明细并更新会员积分
        /// </summary>
        /// <param name="claimCode">领取码</param>
        /// <param name="userId">用户Id</param>
        /// <returns>插入行数</returns>
        public abstract int InsertClaimCodeToUser(string claimCode, int userId);

        #endregion
        #region 团购

        /// <summary>
        /// 添加团购产品
        /// </summary>
        /// <param name="groupBuy">团购对象</param>
        /// <returns>是否成功</returns>
        public abstract bool AddGroupBuy(GroupBuyInfo groupBuy);

        /// <summary>
        /// 获取团购列表
        /// </summary>
        /// <param name="query">查询对象</param>
        /// <returns>DbQueryResult</returns>
        public abstract DbQueryResult GetGroupBuyList(GroupBuyQuery query);

        /// <summary>
        /// 批量删除团购产品
        /// </summary>
        /// <param name="groupBuyIdList">团购编号Id列表</param>
        /// <returns>成功个数</returns>
        public abstract int DeleteGroupBuy(IList<int> groupBuyIdList);

        /// <summary>
        ///  获取产品的团购信息
        /// </summary>
        /// <param name="productId">产品Id</param>
        /// <returns>团购对象</returns>
        public abstract GroupBuyInfo GetProductGroupBuyInfo(int productId);

        /// <summary>
        /// 判断该产品是否已添加到团购
        /// </summary>
        /// <param name="productId">产品Id</param>
        /// <returns>是否存在</returns>
        public abstract bool ProductGroupBuyExist(int productId);

        /// <summary>
        /// 更改团购排序顺序
        /// </summary>
        /// <param name="groupBuyId">团购Id</param>
        /// <param name="action">排序方向：上升 UP，下降 DOWN</param>
        public abstract void UpdateGroupBuyDisplaySequence(int groupBuyId, SortAction action);

        /// <summary>
        /// 获取团购信息
        /// </summary>
        /// <param name="groupBuyId">团购编号</param>
        /// <returns>团购对象</returns>
        public abstract GroupBuyInfo GetGroupBuy(int groupBuyId);

        /// <summary>
        /// 获取团购订单数量
        /// </summary>
        /// <param name="groupBuyId">团购编号</param>
        public abstract int GetOrderCount(int groupBuyId);

        /// <summary>
        /// 设置团购状态
        /// </summary>
        /// <param name="groupBuyId">团购Id</param>
        /// <param name="status">团购状态</param>
        /// <returns>是否成功</returns>
        public abstract bool SetGroupBuyStatus(int groupBuyId, GroupBuyStatus status);

        /// <summary>
        /// 设置团购过期但未处理状态
        /// </summary>
        /// <param name="groupBuyId">团购Id</param>
        /// <returns>是否成功</returns>
        public abstract bool SetGroupBuyEndUntreated(int groupBuyId);

        /// <summary>
        /// 更新团购
        /// </summary>
        /// <param name="groupBuy">团购对象</param>
        /// <returns>是否成功</returns>
        public abstract bool UpdateGroupBuy(GroupBuyInfo groupBuy);
        #endregion

        #region 单品促销
        /// <summary>
        /// 填充数量折扣促销
        /// </summary>
        /// <param name="quantityDiscount">数量折扣促销</param>
        public abstract void FillQuantityDiscount(QuantityDiscountInfo quantityDiscount);

        /// <summary>
        /// 填充买二免一促销
        /// </summary>
        /// <param name="give">买二免一促销</param>
        public abstract void FillGive(GiveInfo give);

        /// <summary>
        /// 填充免运费促销
        /// </summary>
        /// <param name="feeFree">免运费促销</param>
        public abstract void FillFeeFree(FeeFreeInfo feeFree);

        /// <summary>
        /// 填充金额折扣促销
        /// </summary>
        /// <param name="discount">金额折扣促销</param>
        public abstract void FillDiscount(DiscountInfo discount);

        /// <summary>
        /// 填充赠品促销
        /// </summary>
        /// <param name="present">赠品促销</param>
        public abstract void FillPresent(PresentInfo present);
        #endregion

        #region 限时抢购

        /// <summary>
        /// 添加限时抢购
        /// </summary>
        /// <param name="countDownInfo">限时抢购对象</param>
        /// <returns>是否成功</returns>
        public abstract bool AddCountDown(CountDownInfo countDownInfo);

        /// <summary>
        /// 删除限时抢购
        /// </summary>
        /// <param name="countDownId">限时抢购编号</param>
        /// <returns>是否成功</returns>
        public abstract bool DeleteCountDown(int countDownId);

        /// <summary>
        /// 获取限时抢购列表
        /// </summary>
        /// <param name="query">查询对象</param>
        /// <returns>DbQueryResult</returns>
        public abstract DbQueryResult SearchCountDowns(GroupBuyQuery query);

        /// <summary>
        /// 获取限时抢购信息
        /// </summary>
        /// <param name="countDownId">限时抢购编号</param>
        /// <returns>限时抢购对象</returns>
        public abstract CountDownInfo GetCountDownInfo(int countDownId);

        /// <summary>
        /// 更新限时抢购
        /// </summary>
        /// <param name="countDownInfo">限时抢购对象</param>
        /// <returns>是否成功</returns>
        public abstract bool UpdateCountDown(CountDownInfo countDownInfo);

        /// <summary>
        /// 判断该产品是否已添加到限时抢购
        /// </summary>
        /// <param name="productId">产品Id</param>
        /// <returns>是否存在</returns>
        public abstract bool ProductCountDownExist(int productId);

        /// <summary>
        /// 交换限时抢购顺序
        /// </summary>
        /// <param name="countDownId">限时抢购编号</param>
        /// <param name="replaceCountDownId">限时抢购编号</param>
        public abstract void SwapCountDownSequence(int countDownId, int replaceCountDownId);

        /// <summary>
        /// 获取产品的限时抢购
        /// </summary>
        /// <param name="productId">产品Id</param>
        /// <returns>产品限时抢购对象</returns>
        public abstract CountDownInfo GetCountDownInfoByProductId(int productId);
        #endregion

        /// <summary>
        /// The runtime runs this once, before the first use of the class, and does so
        /// thread-safely, so the cached instance needs no locking. If reading the configuration or
        /// creating the provider throws, type initialization fails and every later use of
        /// PromotionDataProvider throws TypeInitializationException.
        /// </summary>
        static PromotionDataProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            var providerConfig = (Provider)config.Providers[PromoteManagerDataProviderName];
            // The "as" conversion gives null instead of throwing when the created object is not a
            // PromotionDataProvider, so a misconfigured type shows up later as a null from
            // Instance().
            _defaultInstance = DataProviders.CreateInstance(providerConfig) as PromotionDataProvider;
        }

        /// <summary>
        /// Returns the same cached object on every call and does no lookup of its own. Callers get
        /// null when the static constructor's "as" conversion failed.
        /// </summary>
        public static PromotionDataProvider Instance()
        {
            return _defaultInstance;
        }

        #region 增加模板开发时的读取

        /// <summary>
        /// Maps the row the reader is currently positioned on, so the caller must have called
        /// Read() and got true first. There is no null check on the reader here. All reads are
        /// unboxing casts, so each column's SQL type must match exactly: int columns to int, and
        /// decimal or money columns to decimal. A float column read as decimal throws
        /// InvalidCastException.
        /// </summary>
        public GiftInfo PopupGift(IDataReader reader)
        {
            var gift = new GiftInfo();
            gift.GiftId = (int)reader["GiftId"];
            // Text columns turn a database NULL into a null string. Without the DBNull test,
            // casting DBNull.Value to string would throw.
            gift.Name = DBNull.Value == reader["Name"] ? null : (string)reader["Name"];
            gift.ShortDescription = DBNull.Value == reader["ShortDescription"] ? null : (string)reader["ShortDescription"];
            gift.Unit = DBNull.Value == reader["Unit"] ? null : (string)reader["Unit"];
            gift.LongDescription = DBNull.Value == reader["LongDescription"] ? null : (string)reader["LongDescription"];
            gift.Title = DBNull.Value == reader["Title"] ? null : (string)reader["Title"];
            gift.Meta_Description = DBNull.Value == reader["Meta_Description"] ? null : (string)reader["Meta_Description"];
            gift.Meta_Keywords = DBNull.Value == reader["Meta_Keywords"] ? null : (string)reader["Meta_Keywords"];

            gift.ThumbnailsUrl = DBNull.Value == reader["ThumbnailsUrl"] ? null : (string)reader["ThumbnailsUrl"];
            gift.InFocusImageUrl = DBNull.Value == reader["InFocusImageUrl"] ? null : (string)reader["InFocusImageUrl"];

            // Price columns fall back to 0 on NULL. A NULL CostPrice therefore reads the same as a
            // stored 0.
            gift.CostPrice = DBNull.Value == reader["CostPrice"] ? 0 : (decimal)reader["CostPrice"];
            gift.MarketPrice = DBNull.Value == reader["MarketPrice"] ? 0 : (decimal)reader["MarketPrice"];
            gift.SalePrice = DBNull.Value == reader["SalePrice"] ? 0 : (decimal)reader["SalePrice"];

            // Stock is assigned only when not NULL, so a NULL leaves whatever value a new GiftInfo
            // already holds. Weight, on the next line, is set to 0 explicitly instead.
            if (reader["Stock"] != DBNull.Value)
            {
                gift.Stock = (int)reader["Stock"];
            }
            gift.Weight = DBNull.Value == reader["Weight"] ? 0 : (int)reader["Weight"];
            // Enabled and NeedPoint have no NULL test, so a NULL in either column makes the cast
            // throw and no gift is returned.
            gift.Enabled = (bool)reader["Enabled"];
            gift.NeedPoint = (int)reader["NeedPoint"];

            return gift;
        }

        /// <summary>
        /// Returns null when given a null reader. Otherwise it maps the current row like PopupGift
        /// does and expects the reader to be positioned on a row.
        /// </summary>
        public CouponInfo PopupCoupon(IDataReader reader)
        {
            if (reader == null) return null;

            var coupon = new CouponInfo();
            // CouponId, Name, EnabledTimes and ClosingTime are read without NULL tests and must
            // hold values. A NULL Name makes the string cast throw rather than give null.
            coupon.CouponId = (int)reader["CouponId"];
            coupon.Name = (string)reader["Name"];
            coupon.EnabledTimes = (int)reader["EnabledTimes"];
            coupon.ClosingTime = (DateTime)reader["ClosingTime"];

            // Description and Amount are optional. On NULL they are skipped, and the coupon keeps
            // its constructor defaults for those properties.
            if (reader["Description"] != DBNull.Value)
            {
                coupon.Description = (string)reader["Description"];
            }
            if (reader["Amount"] != DBNull.Value)
            {
                coupon.Amount = (decimal)reader["Amount"];
            }
            // DiscountValue and NeedPoint are required. A NULL in either throws, even though
            // Amount above tolerates NULL.
            coupon.DiscountValue = (decimal)reader["DiscountValue"];
            coupon.NeedPoint = (int)reader["NeedPoint"];

            return coupon;
        }

        /// <summary>
        /// Static, unlike PopupGift and PopupCoupon, and typed on IDataRecord, so any IDataReader
        /// positioned on a row can be passed. A null record gives null. Only the listed columns are
        /// read, so other properties of PromoteSalesInfo stay at their defaults.
        /// </summary>
        public static PromoteSalesInfo PopupPromoteSale(IDataRecord reader)
        {
            if (reader == null)
            {
                return null;
            }
            PromoteSalesInfo info = new PromoteSalesInfo();
            info.ActivityId = (int)reader["ActivityId"];
            info.Name = (string)reader["Name"];
            // Unboxes the stored number straight into PromoteType, which relies on the column
            // holding an int. With the enum's declared values, 1 becomes Present, 2 Discount, 3
            // Fee, 4 Give and 5 QuantityDiscount. A number outside these still converts, with no
            // error.
            info.PromoteType = (PromoteType)reader["PromoteType"];

            // Only Description may be NULL. ActivityId, Name, StartTime and ClosingTime are cast
            // directly and throw on NULL.
            if (DBNull.Value != reader["Description"])
            {
                info.Description = (string)reader["Description"];
            }
            info.StartTime = (DateTime)reader["StartTime"];
            info.ClosingTime = (DateTime)reader["ClosingTime"];
            return info;
        }

        /// <summary>
        /// Maps a group-buy row and gives null for a null record. NeedPrice and Content are the
        /// only columns checked for NULL, and every other column must hold a value of the exact CLR
        /// type being cast to.
        /// </summary>
        public static GroupBuyInfo PopupGroupBuy(IDataRecord reader)
        {
            if (reader == null) return null;

            GroupBuyInfo groupBuy = new GroupBuyInfo();
            groupBuy.GroupBuyId = (int)reader["GroupBuyId"];
            groupBuy.ProductId = (int)reader["ProductId"];
            // A NULL NeedPrice leaves the property at its GroupBuyInfo default instead of forcing
            // 0.
            if (DBNull.Value != reader["NeedPrice"])
            {
                groupBuy.NeedPrice = (decimal)reader["NeedPrice"];
            }
            groupBuy.MaxCount = (int)reader["MaxCount"];
            groupBuy.EndDate = (DateTime)reader["EndDate"];
            if (DBNull.Value != reader["Content"])
            {
                groupBuy.Content = (string)reader["Content"];
            }
            // Unboxes to int first and then converts to GroupBuyStatus. For example, a stored 2
            // becomes EndUntreated and 3 becomes Success. A value outside 0 to 4 converts without
            // error to an unnamed status.
            groupBuy.Status = (GroupBuyStatus)(int)reader["Status"];
            // Count and Price have no NULL test, so a NULL in either throws and the whole row
            // fails to map.
            groupBuy.Count = (int)reader["Count"];
            groupBuy.Price = (decimal)reader["Price"];

            return groupBuy;
        }
        #endregion
    }
}
