/*
 * Static workflow for building and editing orders. It turns a cart into an OrderInfo, saves it as
 * a temporary order, edits gifts, line items, options, payment, shipping and coupons, and finally
 * submits it. Each multi-step write opens its own connection from the "DataHelperProvider"
 * configuration entry and runs its OrderDataProvider calls in one DbTransaction. It commits only
 * if every step succeeds; any false result or exception rolls back and returns false or an empty
 * id. Edits that change the order's contents reload the order, apply the change to the in-memory
 * copy, and call UpdateOrderInfo to recompute freight, payment charge, promotions and coupon in
 * the same transaction.
 */
namespace Lanvoza.Business
{
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices.Configuration;
    using System;
    using System.Collections.Generic;
    using System.Data.Common;

    public sealed class PlaceOrderProcessor
    {
        /// <summary>
        /// Private constructor: the class is used only through its static methods.
        /// </summary>
        private PlaceOrderProcessor()
        {
        }

        /// <summary>
        /// Builds the eight-digit yyyyMMdd form of the order date followed by seven random decimal
        /// digits, fifteen characters in all.
        /// </summary>
        private static string GenerateOrderId(DateTime orderDate)
        {
            string digits = string.Empty;
            Random random = new Random();
            for (int i = 0; i < 7; i++)
            {
                // 48 is the character code of '0', so adding a value from 0 to 9 gives the digits
                // '0' to '9'.
                char digit = (char)(48 + (ushort)(random.Next() % 10));
                digits += digit.ToString();
            }
            return orderDate.ToString("yyyyMMdd") + digits;
        }

        /// <summary>
        /// Stamps the order with the current user, UTC time, temporary flag and a new id before any
        /// database work. The caller's object keeps these values even when an empty string is
        /// returned.
        /// </summary>
        public static string CreateTemporaryOrder(OrderInfo newOrder)
        {
            User user = Users.GetUser();
            newOrder.OrderDate = DateTime.UtcNow;
            newOrder.UserId = user.UserId;
            newOrder.Username = user.Username;
            newOrder.IsManagerCreated = false;
            newOrder.IsTemporary = true;
            newOrder.OrderId = GenerateOrderId(newOrder.OrderDate);
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider dataProvider = (Provider)config.Providers["DataHelperProvider"];
            using (DbConnection connection = DataHelperProvider.Instance(dataProvider).Database.CreateConnection())
            {
                connection.Open();
                DbTransaction dbTran = connection.BeginTransaction();
                try
                {
                    OrderDataProvider provider = OrderDataProvider.Instance();
                    // Promotions are applied before CreateOrder so the stored order row already
                    // reflects them.
                    PromoteProcessor.ProcessOrder(newOrder);
                    if (!provider.CreateOrder(newOrder, dbTran))
                    {
                        dbTran.Rollback();
                        return string.Empty;
                    }
                    // An order without line items is rolled back, so a header with no items is
                    // never committed here.
                    if ((newOrder.LineItems != null) && (newOrder.LineItems.Count > 0))
                    {
                        provider.AddLineItemToOrder(newOrder.OrderId, newOrder.LineItems, dbTran);
                    }
                    else
                    {
                        dbTran.Rollback();
                        return string.Empty;
                    }
                    dbTran.Commit();
                    return newOrder.OrderId;
                }
                catch
                {
                    dbTran.Rollback();
                    connection.Close();
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns false for a null gift without touching the database.
        /// </summary>
        public static bool AddGift(string orderId, OrderGiftInfo gift)
        {
            if (gift == null)
            {
                return false;
            }
            gift.OrderId = orderId;
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider dataProvider = (Provider)config.Providers["DataHelperProvider"];
            using (DbConnection connection = DataHelperProvider.Instance(dataProvider).Database.CreateConnection())
            {
                connection.Open();
                DbTransaction dbTran = connection.BeginTransaction();
                try
                {
                    OrderDataProvider provider = OrderDataProvider.Instance();
                    // Loaded so the gift can be added to the in-memory order and the totals
                    // recomputed from it.
                    OrderInfo order = Order.GetOrderInfo(orderId);
                    if (!provider.AddGift(orderId, gift, dbTran))
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    // Keeps the in-memory copy in step with the row just inserted, so
                    // UpdateOrderInfo prices the order with the gift included.
                    order.Gifts.Add(gift);
                    if (!UpdateOrderInfo(order, dbTran))
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    dbTran.Commit();
                    return true;
                }
                catch
                {
                    dbTran.Rollback();
                    connection.Close();
                    return false;
                }
            }
        }

        /// <summary>
        /// Runs each item's CheckQuantity and collects the items whose OutStockQuantity is above
        /// zero, so an empty list means nothing is short. No connection or transaction is opened
        /// here.
        /// </summary>
        public static IList<LineItemInfo> CheckOrderStock(OrderInfo order)
        {
            IList<LineItemInfo> outStockItems = new List<LineItemInfo>();
            foreach (LineItemInfo item in order.LineItems)
            {
                item.CheckQuantity();
                if (item.OutStockQuantity > 0)
                {
                    outStockItems.Add(item);
                }
            }
            return outStockItems;
        }

        public static OrderInfo ConvertShoppingCartToOrder(ShoppingCartInfo shoppingCart)
        {
            // A null cart, a null item list or an empty cart all give null rather than an empty
            // order.
            if ((shoppingCart == null) || (shoppingCart.LineItems == null) || (shoppingCart.LineItems.Count == 0))
            {
                return null;
            }
            OrderInfo order = new OrderInfo();
            // The order type comes from the first cart item only: NormalProduct gives Normal and
            // any other type gives Virtual, whatever the later items are.
            order.OrderType = (shoppingCart.LineItems[0].ProductType == ProductType.NormalProduct) ? OrderType.Normal : OrderType.Virtual;
            foreach (ShoppingCartItemInfo cartItem in shoppingCart.LineItems)
            {
                LineItemInfo item = new LineItemInfo();
                item.ProductId = cartItem.ProductId;
                item.Quantity = cartItem.Quantity;
                // Units to ship include free units: 3 bought with 1 given yields Quantity 3 and
                // ShipmentQuantity 4.
                item.ShipmentQuantity = cartItem.Quantity + cartItem.GiveQuantity;
                item.AuctionType = (int)cartItem.AuctionType;
                item.ItemDescription = cartItem.Name;
                item.SKU = cartItem.SKU;
                item.ItemCostPrice = cartItem.ItemCostPrice;
                item.ItemWeight = cartItem.ItemWeight;
                item.Points = cartItem.Points;
                item.ItemListPrice = cartItem.ItemPrice;
                // The adjusted price starts equal to the list price.
                item.ItemAdjustedPrice = item.ItemListPrice;
                item.ThumbnailsUrl = cartItem.ImageUrl;
                // Each selected option becomes a lookup list item on the line, with its adjusted
                // price likewise starting at its list price.
                foreach (ShoppingCartItemOptionInfo option in cartItem.Options)
                {
                    OrderItemLookupListItemInfo lookupItem = new OrderItemLookupListItemInfo();
                    lookupItem.CLLItemId = option.CLLItemId;
                    lookupItem.ListPrice = option.Price;
                    lookupItem.AdjustedPrice = lookupItem.ListPrice;
                    lookupItem.Weight = option.Weight;
                    lookupItem.ItemDescription = option.CLLItemName;
                    lookupItem.ListDescription = option.CLListName;
                    lookupItem.ImageUrl = option.ImageUrl;
                    lookupItem.CostPrice = option.CostPrice;
                    item.LookupListItems.Add(lookupItem);
                }
                order.LineItems.Add(item);
            }
            return order;
        }

        /// <summary>
        /// Same transaction pattern as AddGift: delete the gift row, drop it from the loaded order,
        /// then recompute and save the order.
        /// </summary>
        public static bool RemoveGift(string orderId, int giftId)
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider dataProvider = (Provider)config.Providers["DataHelperProvider"];
            using (DbConnection connection = DataHelperProvider.Instance(dataProvider).Database.CreateConnection())
            {
                connection.Open();
                DbTransaction dbTran = connection.BeginTransaction();
                try
                {
                    OrderDataProvider provider = OrderDataProvider.Instance();
                    OrderInfo order = Order.GetOrderInfo(orderId);
                    if (!provider.RemoveOrderGift(orderId, giftId, dbTran))
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    // Removes only the first gift with this id. If none matches in memory, the
                    // order is still recomputed and saved.
                    for (int i = 0; i < order.Gifts.Count; i++)
                    {
                        if (order.Gifts[i].GiftId == giftId)
                        {
                            order.Gifts.RemoveAt(i);
                            break;
                        }
                    }
                    if (!UpdateOrderInfo(order, dbTran))
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    dbTran.Commit();
                    return true;
                }
                catch
                {
                    dbTran.Rollback();
                    connection.Close();
                    return false;
                }
            }
        }

        /// <summary>
        /// The orderId is used only to load the order for recomputation, because the row delete
        /// goes by lineItemId alone.
        /// </summary>
        public static bool RemoveLineItem(string orderId, long lineItemId)
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider dataProvider = (Provider)config.Providers["DataHelperProvider"];
            using (DbConnection connection = DataHelperProvider.Instance(dataProvider).Database.CreateConnection())
            {
                connection.Open();
                DbTransaction dbTran = connection.BeginTransaction();
                try
                {
                    OrderDataProvider provider = OrderDataProvider.Instance();
                    OrderInfo orderInfo = Order.GetOrderInfo(orderId);
                    if (!provider.RemoveLineItem(lineItemId, dbTran))
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    // Only the first matching item is removed from the in-memory list before
                    // totals are recomputed.
                    for (int i = 0; i < orderInfo.LineItems.Count; i++)
                    {
                        if (orderInfo.LineItems[i].ItemId == lineItemId)
                        {
                            orderInfo.LineItems.RemoveAt(i);
                            break;
                        }
                    }
                    if (!UpdateOrderInfo(orderInfo, dbTran))
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    dbTran.Commit();
                    return true;
                }
                catch
                {
                    dbTran.Rollback();
                    connection.Close();
                    return false;
                }
            }
        }

        public static bool SaveOptions(OrderInfo order)
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider dataProvider = (Provider)config.Providers["DataHelperProvider"];
            using (DbConnection connection = DataHelperProvider.Instance(dataProvider).Database.CreateConnection())
            {
                connection.Open();
                DbTransaction dbTran = connection.BeginTransaction();
                try
                {
                    OrderDataProvider provider = OrderDataProvider.Instance();
                    // Existing options are deleted first and then written again, so the stored set
                    // is replaced rather than merged. With no options, the order ends up with none
                    // and true is returned.
                    provider.RemoveOrderOption(order.OrderId, dbTran);
                    // The write counts as successful only when SaveOptions returns one more than
                    // the option count, e.g. 4 for 3 options. Any other count also rolls back the
                    // delete.
                    if (((order.OrderOptions != null) && (order.OrderOptions.Count > 0)) && (provider.SaveOptions(order, dbTran) != (order.OrderOptions.Count + 1)))
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    dbTran.Commit();
                    return true;
                }
                catch
                {
                    dbTran.Rollback();
                    connection.Close();
                    return false;
                }
            }
        }

        public static bool SavePaymentInfo(OrderInfo order)
        {
            // AdvanceAccount and Bank carry no payment charge, so both charges are zeroed and no
            // payment mode is looked up. This method saves through a single call without a
            // transaction.
            if ((order.PaymentGateway == "AdvanceAccount") || (order.PaymentGateway == "Bank"))
            {
                order.PayCharge = 0M;
                order.AdjustedPayCharge = 0M;
                return OrderDataProvider.Instance().SavePaymentInfo(order);
            }
            PaymentModeInfo paymentMode = Order.GetPaymentMode(order.PaymentGateway);
            if (paymentMode != null)
            {
                // The charge is computed from the order amount at this moment, and the adjusted
                // charge starts equal to it. An unknown gateway falls through and returns false
                // without saving.
                order.PayCharge = paymentMode.CalcPayCharge(order.GetAmount());
                order.AdjustedPayCharge = order.PayCharge;
                return OrderDataProvider.Instance().SavePaymentInfo(order);
            }
            return false;
        }

        public static bool SaveShippingInfo(OrderInfo order)
        {
            // Virtual orders need no shipping, so true is returned and nothing is saved.
            if (order.OrderType == OrderType.Virtual)
            {
                return true;
            }
            ShippingModeInfo shippingMode = Order.GetShippingMode(order.ShippingModeId, true);
            if (shippingMode != null)
            {
                // Freight depends on the order's region and weight. An unknown shipping mode
                // returns false without saving.
                order.Freight = shippingMode.CalcFreight(order.RegionId, order.Weight);
                order.AdjustedFreight = order.Freight;
                return OrderDataProvider.Instance().SaveShippingInfo(order);
            }
            return false;
        }

        /// <summary>
        /// Submission, status change, stock update and coupon-use record share one transaction, so
        /// either all of them are committed or none is.
        /// </summary>
        public static bool SubmitOrder(OrderInfo order)
        {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider dataProvider = (Provider)config.Providers["DataHelperProvider"];
            using (DbConnection connection = DataHelperProvider.Instance(dataProvider).Database.CreateConnection())
            {
                connection.Open();
                DbTransaction dbTran = connection.BeginTransaction();
                try
                {
                    OrderDataProvider provider = OrderDataProvider.Instance();
                    if (!provider.SubmitOrder(order, dbTran))
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    // With AutoConfirmOrder on, the order goes straight to WAIT_SELLER_SEND_GOODS;
                    // otherwise it waits for payment as WAIT_BUYER_PAY.
                    OrderStatus orderStatus = HiContext.Current.SiteSettings.AutoConfirmOrder ? OrderStatus.WAIT_SELLER_SEND_GOODS : OrderStatus.WAIT_BUYER_PAY;
                    if (!provider.ChangeOrderStatus(order.OrderId, orderStatus, dbTran))
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    // Stock is adjusted only for Normal orders, so Virtual orders leave stock
                    // untouched.
                    if (order.OrderType == OrderType.Normal)
                    {
                        provider.UpdateStock(order, dbTran);
                    }
                    // A coupon use is recorded only when a code is set, and failing to record it
                    // undoes the whole submission.
                    if (!string.IsNullOrEmpty(order.CouponCode) && !provider.AddCouponUseRecord(order.UserId, order.CouponCode, order.OrderDate, dbTran))
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    dbTran.Commit();
                    return true;
                }
                catch
                {
                    dbTran.Rollback();
                    connection.Close();
                    return false;
                }
            }
        }

        public static bool UpdateLineItemQuantity(string orderId, long lineItemId, int quantity)
        {
            // A quantity of zero deletes the line instead, through RemoveLineItem with its own
            // connection and transaction.
            if (quantity == 0)
            {
                return RemoveLineItem(orderId, lineItemId);
            }
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider dataProvider = (Provider)config.Providers["DataHelperProvider"];
            using (DbConnection connection = DataHelperProvider.Instance(dataProvider).Database.CreateConnection())
            {
                connection.Open();
                DbTransaction dbTran = connection.BeginTransaction();
                try
                {
                    OrderDataProvider provider = OrderDataProvider.Instance();
                    OrderInfo orderInfo = Order.GetOrderInfo(orderId);
                    LineItemInfo itemInfo = null;
                    foreach (LineItemInfo item in orderInfo.LineItems)
                    {
                        if (item.ItemId == lineItemId)
                        {
                            // An unchanged quantity is a no-op that still returns true.
                            if (item.Quantity == quantity)
                            {
                                dbTran.Rollback();
                                return true;
                            }
                            // ShipmentQuantity is reset to the same number, so extra given units
                            // counted at cart conversion are not kept. Promotions are then rerun
                            // on the whole order.
                            item.Quantity = item.ShipmentQuantity = quantity;
                            PromoteProcessor.ProcessOrder(orderInfo);
                            itemInfo = item;
                            break;
                        }
                    }
                    // If no line matches lineItemId, itemInfo is still null here. The dereference
                    // then throws, and the catch block rolls back and returns false.
                    if (!provider.UpdateLineItemQuantity(lineItemId, itemInfo.Quantity, itemInfo.ShipmentQuantity, itemInfo.Remark, dbTran))
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    // Totals are recomputed after the line is stored, inside the same transaction.
                    if (!UpdateOrderInfo(orderInfo, dbTran))
                    {
                        dbTran.Rollback();
                        return false;
                    }
                    dbTran.Commit();
                    return true;
                }
                catch
                {
                    dbTran.Rollback();
                    connection.Close();
                    return false;
                }
            }
        }

        /// <summary>
        /// Recomputes derived order amounts in a fixed order, then writes the order row with the
        /// caller's transaction, leaving commit or rollback to the caller.
        /// </summary>
        private static bool UpdateOrderInfo(OrderInfo order, DbTransaction dbTran)
        {
            // Freight is recalculated only for Normal orders with a known shipping mode; otherwise
            // the freight on the order is left as it is.
            if (order.OrderType == OrderType.Normal)
            {
                ShippingModeInfo shippingMode = Order.GetShippingMode(order.ShippingModeId, true);
                if (shippingMode != null)
                {
                    order.Freight = shippingMode.CalcFreight(order.RegionId, order.Weight);
                    order.AdjustedFreight = order.Freight;
                }
            }
            PaymentModeInfo paymentMode = Order.GetPaymentMode(order.PaymentGateway);
            if (paymentMode != null)
            {
                // The payment charge is taken from GetAmount before ProcessOrder runs below.
                order.PayCharge = paymentMode.CalcPayCharge(order.GetAmount());
                order.AdjustedPayCharge = order.PayCharge;
            }
            PromoteProcessor.ProcessOrder(order);
            // The coupon is checked again after promotions. A code that no longer resolves, or a
            // minimum the order now falls below, clears all four coupon fields. Example: a minimum
            // of 100 with an amount that dropped to 80 removes the coupon.
            if (!string.IsNullOrEmpty(order.CouponCode))
            {
                CouponInfo coupon = OrderDataProvider.Instance().GetCoupon(order.CouponCode);
                if ((coupon == null) || ((coupon.Amount.HasValue && (order.GetAmount() < coupon.Amount.Value))))
                {
                    order.CouponAmount = 0M;
                    order.CouponCode = string.Empty;
                    order.CouponName = string.Empty;
                    order.CouponValue = 0M;
                }
            }
            return OrderDataProvider.Instance().UpdateOrderInfo(order, dbTran);
        }

        /// <summary>
        /// Applies a coupon by claim code and saves it with a single call outside any transaction.
        /// </summary>
        public static bool UseCoupon(OrderInfo order, string claimCode)
        {
            if (string.IsNullOrEmpty(claimCode))
            {
                return false;
            }
            CouponInfo coupon = OrderDataProvider.Instance().GetCoupon(claimCode);
            if (coupon == null)
            {
                return false;
            }
            // A coupon with no Amount has no minimum; otherwise the order amount must reach it.
            // For example, a minimum of 100 and an amount of 120 applies the coupon with
            // CouponAmount 100 and CouponValue from DiscountValue. An amount of 90 returns false
            // and leaves the order unchanged.
            if (!coupon.Amount.HasValue || (order.GetAmount() >= coupon.Amount.Value))
            {
                order.CouponAmount = coupon.Amount.HasValue ? coupon.Amount.Value : 0M;
                order.CouponCode = claimCode;
                order.CouponName = coupon.Name;
                order.CouponValue = coupon.DiscountValue;
                return OrderDataProvider.Instance().SaveCouponInfo(order);
            }
            return false;
        }
    }
}
