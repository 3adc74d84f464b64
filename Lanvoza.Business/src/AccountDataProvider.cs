/*
 * Defines the abstract data-access contract for member accounts (favorites, balances, points,
 * shipping addresses, payment modes, refunds, coupons, orders and group purchases) and hands out
 * concrete implementations. A default instance is built once in the static constructor from the
 * "AccountDataProvider" entry of HiConfiguration and returned by Instance(). Instance(Provider)
 * instead looks an instance up in HiCache by provider name and creates and stores one on a miss.
 * FavoriteDataMapper is a shared row mapper that turns one favorite query row into a
 * FavoriteBrowseItem, choosing the sale price that applies. Subclasses supply every abstract
 * operation.
 */
namespace Lanvoza.Business
{
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices.Configuration;
    using Lanvoza.SystemServices;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;

    public abstract class AccountDataProvider
    {
        private const string AccountDataProviderName = "AccountDataProvider";
        /// <summary>
        /// Set only by the static constructor. It stays null if the configured type is not an
        /// AccountDataProvider, because the result is taken with as.
        /// </summary>
        private static AccountDataProvider _defaultInstance;

        /// <summary>
        /// The runtime runs this once, before the first use of the type, so the default instance
        /// exists before any Instance() call. An exception thrown here makes the type unusable for
        /// the rest of the application domain.
        /// </summary>
        static AccountDataProvider()
        {
            CreateDefaultCommonProvider();
        }

        public abstract long AddInpourBlance(InpourRequestInfo inpourRequest);
        public abstract int AddProductToFavorite(int userId, int productId, string tags, string remark);
        public abstract bool AddBalanceDetail(BalanceDetailsInfo balanceDetails);
        public abstract int AddUserPoint(UserPointsInfo point);
        public abstract bool BalanceDrawRequest(BalanceDrawRequestInfo balanceDrawRequest);
        public abstract bool PayForOrder(OrderInfo order);
        public abstract void ChangeMemberRank(UserMember user, int createId);
        public abstract RecordSet<int, FavoriteBrowseItem> GetFavoriteByAgent(int userId, string tags, Pagination page);
        public abstract RecordSet<int, FavoriteBrowseItem> GetFavoriteByMember(int userId, string tags, Pagination page);
        public abstract bool GroupPurchaseDestined(GroupPurchaseDestinedInfo groupPurchaseDetined);
        /// <summary>
        /// Returns the shared default built at type initialization. It does not consult HiCache, so
        /// it never returns instances made by Instance(Provider).
        /// </summary>
        public static AccountDataProvider Instance()
        {
            return _defaultInstance;
        }
        public abstract bool DeleteInpourBlance(long inpourId);
        public abstract int UpdateFavorite(int favoriteId, string tags, string remark);
        public abstract int DeleteFavorite(int favoriteId);
        /// <summary>
        /// Unboxing DBNull into int, string, bool, decimal or an enum throws InvalidCastException.
        /// The unchecked columns (FavoriteId, ProductId, UserId, Tags, ProductName,
        /// ParticipateInDiscount, AuctionType, and SalePrice when it is the fallback) must
        /// therefore be non-null in the row. The checked columns are left at their default when
        /// null.
        /// </summary>
        public static FavoriteBrowseItem FavoriteDataMapper(IDataRecord reader)
        {
            // A null reader yields null rather than an exception.
            if (reader == null)
            {
                return null;
            }
            FavoriteBrowseItem item = new FavoriteBrowseItem();
            if (reader["Stock"] != DBNull.Value)
            {
                item.Stock = new int?((int) reader["Stock"]);
            }
            if (reader["ClosingTime"] != DBNull.Value)
            {
                item.ClosingTime = new DateTime?((DateTime) reader["ClosingTime"]);
            }
            item.FavoriteId = (int) reader["FavoriteId"];
            item.ProductId = (int) reader["ProductId"];
            item.UserId = (int) reader["UserId"];
            item.Tags = (string) reader["Tags"];
            if (reader["Remark"] != DBNull.Value)
            {
                item.Remark = (string) reader["Remark"];
            }
            item.ProductName = (string) reader["ProductName"];
            if (reader["MarketPrice"] != DBNull.Value)
            {
                item.MarketPrice = new decimal?((decimal) reader["MarketPrice"]);
            }
            // Read even when a template or rank price wins, so this column must always be present
            // and non-null.
            bool participateInDiscount = (bool) reader["ParticipateInDiscount"];
            // SalePrice precedence is TemplatePrice, then RankPrice, then DiscountPrice only when
            // the product participates in discount, else the base SalePrice. Example:
            // TemplatePrice null and RankPrice 80 gives 80. With RankPrice also null,
            // DiscountPrice 70 and ParticipateInDiscount false, DiscountPrice is skipped and
            // SalePrice is used.
            if (reader["TemplatePrice"] != DBNull.Value)
            {
                item.SalePrice = (decimal) reader["TemplatePrice"];
            }
            else if (reader["RankPrice"] != DBNull.Value)
            {
                item.SalePrice = (decimal) reader["RankPrice"];
            }
            else if (participateInDiscount && (reader["DiscountPrice"] != DBNull.Value))
            {
                item.SalePrice = (decimal) reader["DiscountPrice"];
            }
            else
            {
                item.SalePrice = (decimal) reader["SalePrice"];
            }
            if (reader["ShortDescription"] != DBNull.Value)
            {
                item.ShortDescription = (string) reader["ShortDescription"];
            }
            if (reader["ThumbnailsUrl"] != DBNull.Value)
            {
                item.ThumbnailsUrl = (string) reader["ThumbnailsUrl"];
            }
            // Unboxes the stored value straight into the enum, so a number with no matching
            // AuctionType member is still accepted.
            item.AuctionType = (Lanvoza.Common.AuctionType) reader["AuctionType"];
            return item;
        }
        private static void CreateDefaultCommonProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            // The configuration key is the literal "AccountDataProvider", and the entry is cast to
            // Provider before being handed to DataProviders.CreateInstance.
            Provider dataProvider = (Provider) config.Providers["AccountDataProvider"];
            _defaultInstance = DataProviders.CreateInstance(dataProvider) as AccountDataProvider;
        }
        /// <summary>
        /// Caches per provider name, so two Provider objects with the same Name share one instance.
        /// The default from Instance() is not involved.
        /// </summary>
        public static AccountDataProvider Instance(Provider dataProvider)
        {
            if (dataProvider == null)
            {
                throw new ArgumentNullException("dataProvider");
            }
            // A cached object of another type under the same name reads as null here because of
            // as, and a new instance is then created.
            AccountDataProvider provider = HiCache.Get(dataProvider.Name) as AccountDataProvider;
            if (provider == null)
            {
                provider = DataProviders.Invoke(dataProvider) as AccountDataProvider;
                HiCache.Max(dataProvider.Name, provider);
            }
            return provider;
        }
        public abstract ShippingAddressActionStatus CreateUpdateDeleteShippingAddress(ShippingAddressInfo shippingAddress, DataProviderAction action);
        public abstract bool IsInFavorite(int userId, int productId);
        public abstract PaymentModeInfo GetPaymentMode(int modeId, int userId);
        public abstract IList<PaymentModeInfo> GetPaymentModes(int userId);
        public abstract int GetUserProductReviewsCount();
        public abstract IList<ShippingAddressInfo> GetShippingAddress(int userId);
        public abstract RegionsInfo GetRegionByShipping(int shippingId);
        public abstract ShippingAddressInfo GetUserShippingAddress(int shippingId);
        public abstract bool HaveShippingAddress(int userId);
        public abstract bool MondifyAddress(string orderId, string shippingRegion, decimal adjustedFreight, ShippingAddressInfo address);
        public abstract PaymentModeActionStatus CreateUpdateDeletePaymentMode(PaymentModeInfo paymentMode, DataProviderAction action);
        /// <summary>
        /// RequestRefundOrderItems, RequestRefundOrders and DeleteRefundOrder take a DbTransaction,
        /// so their writes join a transaction opened by the caller.
        /// </summary>
        public abstract bool RequestRefundOrderItems(ArrayList refundOrderItems, DbTransaction dbTran);
        public abstract bool RequestRefundOrders(RefundOrderInfo refundOrder, DbTransaction dbTran);
        public abstract bool DeleteRefundOrder(string orderId, DbTransaction dbTran);
        public abstract DataTable GetUserCoupons(int userId);
        /// <summary>
        /// Paged queries report their full row count through the out parameter alongside the
        /// returned data.
        /// </summary>
        public abstract DataSet GetUserPoints(UserPointsQuery query, out int total);
        public abstract DataTable GetUserOrder(int userId, OrdersQuery query, out int totalUserOrders);
        public abstract decimal GetUserOrderTotalAmount(int userId);
        public abstract int GetUserOrderCount(int userId);
        public abstract DataSet GetUserProductReviewsAndReplys(UserProductReviewsAndReplysQuery query, out int total);

        public abstract int GetUserPoint(int userId);
        public abstract int GetUserCreateId(int userId);
        public abstract int InsertClaimCodeToUser(string claimCode, int userId);
        public abstract bool IsExitCouponClaimCode(string claimCode);
        public abstract InpourRequestInfo GetInpouRequest(long inpourId);
        public abstract IList<TakeCardRecordInfo> GetCardRecordByOrderId(string orderId);
        public abstract IList<TakeCardRecordInfo> GetCardRecord(long itemId);
        public abstract RecordTable GetOrderCardItem(int userId, Pagination pagin);

        public abstract bool UpdateOrderPayment(OrderInfo order);
        public abstract bool UpdateOrderShippingMode(OrderInfo order);
        /// <summary>
        /// UserOptionOrder, like DeleteGroupPurchaseRecords below, takes the caller's DbTransaction
        /// rather than opening its own.
        /// </summary>
        public abstract bool UserOptionOrder(string orderId, OrderStatus statusCode, string statusMessage, OrderActions actionCode, int userId, string userName, DbTransaction dbTran);

        public abstract int UpdateUserAccount(OrderInfo order);

        public abstract IList<GroupPurchaseRecordsInfo> GetGroupPurchaseProductLists(GroupPurchaseStatus status, int userId);
        public abstract int DeleteGroupPurchaseRecords(IList<LineItemInfo> lineItemInfos, int userId, DbTransaction dbTran);

        public abstract IList<GroupPurchaseRecordsInfo> GetGroupPurchaseRecords(int productId);
        public abstract GroupPurchaseRecordsInfo GetGroupPurchaseRecord(int productId,int userId);
        public abstract IList<GroupPurchaseRecordsInfo> GetGroupPurchaseAllRecords();
        public abstract bool HaveBalanceFreeze(GroupPurchaseRecordsInfo group);
        public abstract void DeleteBalanceFreeze(GroupPurchaseRecordsInfo group);
    }
}
