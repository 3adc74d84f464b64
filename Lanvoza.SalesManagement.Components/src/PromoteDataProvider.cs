/*
 * Declares the abstract operations behind promotions and coupons. They list and load sales
 * promotions with their gifts and products, fill the quantity-discount, give, fee-free, discount
 * and present objects passed in, and claim or look up coupons. The Fill* methods return void, so
 * their results reach the caller only through the object it supplies. One configured subclass is
 * created by the static constructor from the "PromoteDataProvider" entry and handed out by
 * Instance().
 */
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;
using System.Data;
using System.Data.Common;

namespace Lanvoza.SalesManagement.Components
{
    public abstract class PromoteDataProvider
    {
        private const string PromoteDataProviderName = "PromoteDataProvider";
        private static PromoteDataProvider _defaultInstance;
        /// <summary>
        /// totalPromotes is an out parameter, so the total count comes back alongside the returned
        /// table.
        /// </summary>
        public abstract DataTable GetPromotes(PromoteSalesQuery query, out int totalPromotes, bool isOver);
        public abstract PromoteSalesInfo GetPromote(int activityId);
        public abstract bool PromoteSaleGiftsExists(PromoteSalesGiftInfo promoteSalesGift);
        public abstract DataTable GetPromoteSaleGifts(int activityId);

        public abstract bool PromoteSalesInProductExists(int activityId);
        public abstract PromoteSalesProductType GetPromoteSaleProductType(int activityId);
        public abstract bool PromoteSalesProductExists(PromoteSalesProductInfo promoteSales);
        public abstract DataTable GetPromoteSalesProduct(int activityId);

        public abstract DataTable GetPromoteSales();

        public abstract void FillQuantityDiscount(QuantityDiscountInfo quantityDiscount);

        public abstract void FillGive(GiveInfo give);

        public abstract void FillFeeFree(FeeFreeInfo feeFree);

        public abstract void FillDiscount(DiscountInfo discount);

        public abstract void FillPresent(PresentInfo present);

        public abstract CouponActionStatus ClaimCoupon(string claimCode, int userId);

        /// <summary>
        /// GetCouponDetails is overloaded: a string claim code returns a CouponItemInfo, and an int
        /// coupon id returns a CouponInfo.
        /// </summary>
        public abstract CouponItemInfo GetCouponDetails(string claimCode);

        public abstract CouponInfo GetCouponDetails(int couponId);

        public abstract DataTable GetCouponItems(int couponId);

        public abstract int SendCouponsCount(int couponId);

        static PromoteDataProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider provider = (Provider)config.Providers[PromoteDataProviderName];
            _defaultInstance = DataProviders.CreateInstance(provider) as PromoteDataProvider;
        }
        public static PromoteDataProvider Instance()
        {
            return _defaultInstance;
        }
    }
}
