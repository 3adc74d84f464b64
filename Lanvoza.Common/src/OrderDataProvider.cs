/*
 * Declares the order data operations as abstract members. They cover stock updates, rechargeable
 * cards, shipping modes and areas, regions, order lookup lists and items, and order options. They
 * also cover gifts, coupons, discounts, line items, order creation and submission, status history
 * and payment modes. Many write methods take a DbTransaction from the caller, so several writes
 * can be grouped in one transaction that the caller opens and finishes. The concrete subclass
 * comes from configuration: the static constructor builds the default, and Instance(Provider)
 * returns a per-name instance cached in HiCache.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public abstract class OrderDataProvider
    {
        private const string OrderDataProviderName = "OrderDataProvider";
        /// <summary>
        /// Set once in the static constructor and never reassigned elsewhere in this class.
        /// </summary>
        private static OrderDataProvider _defaultInstance = null;

        public abstract void UpdateOrderStock(string orderId);

        public abstract void SetCardToTakeCardRecord(RechargeableCardInfo rechargeableCard, long itemId);

        public abstract RechargeableCardInfo GetRechargeableCard(int productId);

        public abstract IList<ShippingModeInfo> GetShippingModes();

        public abstract bool AddArea(string name);

        public abstract IList<ShippingAreaInfo> GetShippingAreas();

        public abstract bool DeleteShippingAreas(int areaId);

        public abstract bool UpdateShippingArea(ShippingAreaInfo area);

        public abstract ShippingAreaInfo GetShippingArea(int areaId);

        public abstract DataTable GetRegions();

        public abstract DataSet GetAreaRegion();

        /// <summary>
        /// The DataProviderAction argument picks the operation, and an OrderLookupListActionStatus
        /// is returned instead of a bool.
        /// </summary>
        public abstract OrderLookupListActionStatus CreateUpdateDeleteOrderLookupList(OrderLookupListInfo orderLookupList, DataProviderAction action);

        public abstract IList<OrderLookupListInfo> GetOrderLookupLists();

        public abstract IList<OrderLookupListInfo> GetUsableOrderLookupLists();

        public abstract bool OrderLookupListExitis(string name, int lookupListId);

        public abstract OrderLookupListInfo GetOrderLookupList(int lookupListId);

        /// <summary>
        /// This parameterless overload returns a DataSet, whereas GetOrderLookupList(int) returns a
        /// single OrderLookupListInfo.
        /// </summary>
        public abstract DataSet GetOrderLookupList();

        public abstract OrderLookupItemActionStatus CreateUpdateDeleteOrderLookupItem(OrderLookupItemInfo orderLookupItem, DataProviderAction action);

        public abstract bool OrderLookupItemExitis(string name, int lookupListId);

        public abstract IList<OrderLookupItemInfo> GetOrderLookupItems(int lookupListId);

        public abstract OrderLookupItemInfo GetOrderLookupItem(int lookupItemId);

        public abstract IList<OrderOptionInfo> GetOrderOptions(string orderId);

        /// <summary>
        /// AddOptionItemToOrder, AddChargeFreeToOrder, AddGiftToOrder and AddLineItemToOrder all
        /// take the order id plus the caller's transaction, so they can run inside the same
        /// transaction as CreateOrder.
        /// </summary>
        public abstract int AddOptionItemToOrder(string orderId, IList<OrderOptionInfo> orderOptions, DbTransaction dbTran);

        public abstract bool AddChargeFreeToOrder(string orderId, OrderChargeFreeInfo orderChargeFree, DbTransaction dbTran);

        public abstract OrderChargeFreeInfo GetChargeFree(string orderId);

        public abstract int AddGiftToOrder(string orderId, IList<OrderGiftInfo> orderGifts, DbTransaction dbTran);

        public abstract IList<OrderGiftInfo> GetGift(string orderId);

        public abstract bool AddClaimedCoupun(Dictionary<string, OrderCouponInfo> orderCoupons, DbTransaction dbTran);

        public abstract IList<OrderDiscountInfo> GetOrderDiscounts(string orderId);

        public abstract int AddLineItemToOrder(string orderId, IList<LineItemInfo> lineItemInfos, DbTransaction dbTran);

        public abstract IList<LineItemInfo> GetOrderLineItems(string orderId);

        public abstract bool CreateOrder(OrderInfo orderInfo, DbTransaction dbTran);

        public abstract bool SubmitOrder(OrderInfo orderInfo, DbTransaction dbTran);

        public abstract void SaveTemporaryCustomer(OrderInfo orderInfo, DbTransaction dbTran);

        public abstract bool AddCouponUseRecord(int userId, string couponCode, DateTime useDate, DbTransaction dbTran);

        /// <summary>
        /// SaveShippingInfo and SavePaymentInfo take no transaction parameter, so they cannot join
        /// one the caller has open.
        /// </summary>
        public abstract bool SaveShippingInfo(OrderInfo order);

        public abstract bool SavePaymentInfo(OrderInfo order);

        public abstract bool RemoveLineItem(long lineItemId, DbTransaction dbTran);

        /// <summary>
        /// Quantity and shipmentQuantity are passed separately, so the two can be set to different
        /// values in one call.
        /// </summary>
        public abstract bool UpdateLineItemQuantity(long lineItemId, int quantity, int shipmentQuantity, string remark, DbTransaction dbTran);

        public abstract bool UpdateOrderInfo(OrderInfo order, DbTransaction dbTran);

        public abstract void UpdateStock(OrderInfo order, DbTransaction dbTran);

        public abstract OrderInfo GetOrderInfo(string orderId);

        public abstract IList<TakeCardRecordInfo> GetOrderCards(string orderId);

        public abstract int DeleteOrder(string orderId);

        public abstract int DeleteFormalOrder(string orderId);

        public abstract RefundOrderInfo GetRefundOrderInfo(string orderId);

        public abstract DataSet GetRefundOrderItemsInfo(string orderId);

        public abstract DataTable GetOrderStatusChanges(string orderId);

        public abstract DataTable GetOrderActionHistorys(string orderId);

        public abstract string GetCurrentOrderStatu(string orderId);

        /// <summary>
        /// Takes the caller's transaction, so a status change can be committed or rolled back
        /// together with other order writes.
        /// </summary>
        public abstract bool ChangeOrderStatus(string orderId, OrderStatus status, DbTransaction dbTran);

        public abstract bool SavePaymentMethod(OrderInfo order);

        public abstract bool SaveShippingMethod(OrderInfo order);

        public abstract int SaveOptions(OrderInfo order, DbTransaction dbTran);

        /// <summary>
        /// Unlike the neighbouring Save methods, this takes the order id and address parts directly
        /// rather than an OrderInfo.
        /// </summary>
        public abstract bool SaveShippingAddress(string orderId, ShippingAddressInfo shippingAddress, string shippingRegion, decimal adjustedFreight);

        public abstract bool SaveCouponInfo(OrderInfo order);

        public abstract CouponInfo GetCoupon(string claimCode);

        public abstract bool AddGift(string orderId, OrderGiftInfo gift, DbTransaction dbTran);

        public abstract bool SetOrderOfficial(string orderId);

        public abstract void RemoveOrderOption(string orderId, DbTransaction dbTran);

        public abstract bool RemoveOrderGift(string orderId, int giftId, DbTransaction dbTran);

        public abstract ShippingModeInfo GetShippingMode(int modeId, bool includeDetail);

        /// <summary>
        /// Two overloads find a payment mode either by numeric id or by gateway string.
        /// </summary>
        public abstract PaymentModeInfo GetPaymentMode(int modeId);

        public abstract PaymentModeInfo GetPaymentMode(string gateway);

        public abstract RegionsInfo GetRegionsInfo(int regionId);

        /// <summary>
        /// Runs once per AppDomain before first static access, so the configuration must be
        /// readable by then.
        /// </summary>
        static OrderDataProvider()
        {
            CreateDefaultCommonProvider();
        }

        public static OrderDataProvider Instance()
        {
            return _defaultInstance;
        }

        /// <summary>
        /// Rejects a null provider with ArgumentNullException before its Name is read.
        /// </summary>
        public static OrderDataProvider Instance(Provider dataProvider)
        {
            if (dataProvider == null)
            {
                throw new ArgumentNullException("dataProvider");
            }
            OrderDataProvider instance = HiCache.Get(dataProvider.Name) as OrderDataProvider;
            if (instance == null)
            {
                instance = DataProviders.Invoke(dataProvider) as OrderDataProvider;
                HiCache.Max(dataProvider.Name, instance);
            }
            return instance;
        }

        private static void CreateDefaultCommonProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider dataProvider = config.Providers[OrderDataProviderName] as Provider;
            // An object of the wrong type becomes null through the as cast, which leaves
            // Instance() returning null.
            _defaultInstance = DataProviders.CreateInstance(dataProvider) as OrderDataProvider;
        }
    }
}
