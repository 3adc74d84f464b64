/*
 * Exposes vote, advertising, price-template, online-service and region lookups, plus promotion and
 * coupon lookups, as static methods. Each method passes its arguments unchanged to the default
 * instance of SalesDataProvider or PromoteDataProvider and returns that provider's result as is.
 * Each default instance is built from configuration by its provider's static constructor, on the
 * first call that touches that provider. No state is held here.
 */
namespace Lanvoza.Common
{
    /// <summary>
    /// 销售：投票、广告、价格模板、在线客服、地区（SalesDataProvider）和促销、优惠券（PromoteDataProvider）的读取
    /// </summary>
    public sealed class Sales
    {
        /// <summary>
        /// The private constructor blocks instantiation, so the type is used only through its
        /// static members.
        /// </summary>
        private Sales()
        {
        }

        public static VoteInfo GetVoteById(long voteId)
        {
            // Instance() returns null when the configured type does not derive from
            // SalesDataProvider, and every Sales method that uses it then throws
            // NullReferenceException here instead of a clearer error.
            return SalesDataProvider.Instance().GetVoteById(voteId);
        }

        public static System.Collections.Generic.IList<VoteItemInfo> GetVoteItems(long voteId)
        {
            return SalesDataProvider.Instance().GetVoteItems(voteId);
        }

        public static int VoteCounts(long voteId)
        {
            return SalesDataProvider.Instance().VoteCounts(voteId);
        }

        public static AdvPositionInfo GetAdvPositionById(long advPositionId)
        {
            return SalesDataProvider.Instance().GetAdvPositionById(advPositionId);
        }

        public static System.Collections.Generic.IList<AdvertisementInfo> GetAdvertisements(long advPositionId)
        {
            return SalesDataProvider.Instance().GetAdvertisements(advPositionId);
        }

        public static AdvertisementInfo GetAdvertisementById(long advertisementId)
        {
            return SalesDataProvider.Instance().GetAdvertisementById(advertisementId);
        }

        public static PriceTempletInfo GetPriceTemplet(int templetId)
        {
            return SalesDataProvider.Instance().GetPriceTemplet(templetId);
        }

        public static Lanvoza.SystemServices.RecordTable GetProductTempletPriceSettings(int templetId, ProductQuery query)
        {
            // templetId selects the template and query filters the products. The RecordTable built
            // by the provider comes back unchanged, including its records and total count.
            return SalesDataProvider.Instance().GetProductTempletPriceSettings(templetId, query);
        }

        public static ProductLookupListPriceSet GetLookupListTempletPriceSettings(int templetId, ProductQuery query)
        {
            return SalesDataProvider.Instance().GetLookupListTempletPriceSettings(templetId, query);
        }

        public static Lanvoza.SystemServices.RecordTable GetProductMemberPriceSettings(int rankId, ProductQuery query)
        {
            return SalesDataProvider.Instance().GetProductMemberPriceSettings(rankId, query);
        }

        public static ProductLookupListPriceSet GetLookupListMemberPriceSettings(int rankId, ProductQuery query)
        {
            return SalesDataProvider.Instance().GetLookupListMemberPriceSettings(rankId, query);
        }

        public static System.Collections.Generic.IList<OnlineServiceInfo> GetEffectiveOnlineServiceItemList()
        {
            return SalesDataProvider.Instance().GetEffectiveOnlineServiceItemList();
        }

        /// <summary>
        /// A null parentId is passed on as null. Which regions it selects is decided by the
        /// provider.
        /// </summary>
        public static System.Collections.Generic.IList<RegionsInfo> GetRegions(int? parentId)
        {
            return SalesDataProvider.Instance().GetRegions(parentId);
        }

        public static RegionsInfo GetRegionsInfo(int regionsId)
        {
            return SalesDataProvider.Instance().GetRegionsInfo(regionsId);
        }

        public static PromoteSalesInfo GetPromote(int activityId)
        {
            // The first call into PromoteDataProvider runs its static constructor, which reads
            // configuration. If that throws, this and every other promotion or coupon method here
            // throws TypeInitializationException.
            return PromoteDataProvider.Instance().GetPromote(activityId);
        }

        public static bool PromoteSaleGiftsExists(PromoteSalesGiftInfo promoteSalesGift)
        {
            return PromoteDataProvider.Instance().PromoteSaleGiftsExists(promoteSalesGift);
        }

        public static System.Data.DataTable GetPromoteSaleGifts(int activityId)
        {
            return PromoteDataProvider.Instance().GetPromoteSaleGifts(activityId);
        }

        public static bool PromoteSalesProductExists(PromoteSalesProductInfo promoteSales)
        {
            return PromoteDataProvider.Instance().PromoteSalesProductExists(promoteSales);
        }

        public static System.Data.DataTable GetPromoteSalesProduct(int activityId)
        {
            return PromoteDataProvider.Instance().GetPromoteSalesProduct(activityId);
        }

        /// <summary>
        /// Overload resolution picks by argument type: a string claim code returns a
        /// CouponItemInfo, while the int overload below returns a CouponInfo.
        /// </summary>
        public static CouponItemInfo GetCouponDetails(string claimCode)
        {
            return PromoteDataProvider.Instance().GetCouponDetails(claimCode);
        }

        public static CouponInfo GetCouponDetails(int couponId)
        {
            return PromoteDataProvider.Instance().GetCouponDetails(couponId);
        }

        public static int SendCouponsCount(int couponId)
        {
            // The count comes from the provider as is; nothing here checks that couponId exists.
            return PromoteDataProvider.Instance().SendCouponsCount(couponId);
        }
    }
}
