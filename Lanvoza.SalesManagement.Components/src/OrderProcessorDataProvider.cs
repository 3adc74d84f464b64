/*
 * Declares the abstract write operations used while building and editing an order: creating it,
 * adding line items, gifts, options and coupon-use records, changing quantities and updating
 * stock. All of them but SaveCouponInfo take a DbTransaction from the caller, so several can run
 * as one unit. The concrete class comes from the "OrderProcessorDataProvider" configuration entry,
 * is created once in the static constructor and is returned by Instance().
 */
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices.Configuration;
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace Lanvoza.SalesManagement.Components
{
    public abstract class OrderProcessorDataProvider
    {
        public static OrderProcessorDataProvider Instance()
        {
            return _defaultInstance;
        }

        public abstract bool CreateOrder(OrderInfo orderInfo, DbTransaction dbTran);
        public abstract void UpdateStock(OrderInfo order, DbTransaction dbTran);
        public abstract bool AddCouponUseRecord(int userId, string couponCode, DateTime useDate, DbTransaction dbTran);

        /// <summary>
        /// AddLineItemToOrder and AddGiftToOrder take a whole list for one orderId and return an
        /// int instead of a bool.
        /// </summary>
        public abstract int AddLineItemToOrder(string orderId, IList<LineItemInfo> lineItemInfos, DbTransaction dbTran);

        public abstract int AddGiftToOrder(string orderId, IList<OrderGiftInfo> orderGifts, DbTransaction dbTran);

        public abstract bool RemoveLineItem(long lineItemId, DbTransaction dbTran);

        public abstract bool UpdateLineItemQuantity(long lineItemId, int quantity, int shipmentQuantity, string remark, DbTransaction dbTran);

        public abstract bool UpdateOrderInfo(OrderInfo order, DbTransaction dbTran);

        /// <summary>
        /// 删除订单的所有可选项
        /// </summary>
        public abstract void RemoveOrderOption(string orderId, DbTransaction dbTran);

        public abstract int SaveOptions(OrderInfo order, DbTransaction dbTran);

        public abstract bool RemoveOrderGift(string orderId, int giftId, DbTransaction dbTran);

        public abstract bool SaveCouponInfo(OrderInfo order);

        public const string OrderDataProviderName = "OrderProcessorDataProvider";
        private static readonly OrderProcessorDataProvider _defaultInstance;

        /// <summary>
        /// Does the same lookup as OrderDataProvider under this class's own key. The as-cast yields
        /// null when the configured type does not derive from this class, and Instance() then
        /// returns null.
        /// </summary>
        static OrderProcessorDataProvider()
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider provider = (Provider)config.Providers[OrderDataProviderName];
            _defaultInstance = DataProviders.CreateInstance(provider) as OrderProcessorDataProvider;
        }
    }
}
