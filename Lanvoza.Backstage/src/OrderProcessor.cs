namespace Lanvoza.Backstage {
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices.Configuration;

    /// <summary>
    /// Orders an administrator places for a customer: built from a cart, kept as temporary while
    /// shipping, payment, options, gifts and coupon are set, then submitted. Unlike the storefront's
    /// PlaceOrderProcessor it books the order to the customer the caller put on it, not to the
    /// signed-in manager. Each method that writes several rows runs in its own transaction, so a
    /// failing step undoes the earlier ones.
    /// </summary>
    public sealed class OrderProcessor {
        private OrderProcessor() {
        }

        private delegate bool OrderStep(OrderDataProvider provider, DbTransaction dbTran);

        /// <summary>
        /// Runs the step in one transaction: committed when it returns true, rolled back when it
        /// returns false or throws (false then).
        /// </summary>
        private static bool RunInTransaction(OrderStep step) {
            HiConfiguration config = HiConfiguration.GetConfig();
            Provider dataProvider = (Provider)config.Providers["DataHelperProvider"];
            using (DbConnection connection = DataHelperProvider.Instance(dataProvider).Database.CreateConnection()) {
                connection.Open();
                DbTransaction dbTran = connection.BeginTransaction();
                try {
                    if (!step(OrderDataProvider.Instance(), dbTran)) {
                        dbTran.Rollback();
                        return false;
                    }
                    dbTran.Commit();
                    return true;
                }
                catch {
                    dbTran.Rollback();
                    return false;
                }
            }
        }

        /// <summary>
        /// The order date as yyyyMMdd followed by seven random digits.
        /// </summary>
        private static string GenerateOrderId(DateTime orderDate) {
            Random random = new Random();
            string digits = string.Empty;
            for (int i = 0; i < 7; i++) {
                digits += random.Next(10).ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return orderDate.ToString("yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture) + digits;
        }

        /// <summary>
        /// Stores the order, with its line items, as a temporary order created by a manager. The
        /// customer (UserId, Username) and the promotions are the caller's. Returns the new order
        /// id, or an empty string when nothing was stored (also for an order without line items).
        /// </summary>
        public static string CreateTemporaryOrder(OrderInfo newOrder) {
            if (newOrder == null || newOrder.LineItems == null || newOrder.LineItems.Count == 0) {
                return string.Empty;
            }
            if (newOrder.OrderDate == DateTime.MinValue) {
                newOrder.OrderDate = DateTime.UtcNow;
            }
            newOrder.IsManagerCreated = true;
            newOrder.IsTemporary = true;
            newOrder.OrderId = GenerateOrderId(newOrder.OrderDate);
            bool created = RunInTransaction(delegate(OrderDataProvider provider, DbTransaction dbTran) {
                if (!provider.CreateOrder(newOrder, dbTran)) {
                    return false;
                }
                provider.AddLineItemToOrder(newOrder.OrderId, newOrder.LineItems, dbTran);
                return true;
            });
            return created ? newOrder.OrderId : string.Empty;
        }

        /// <summary>
        /// The line items the stock cannot cover (OutStockQuantity above zero); empty when all can.
        /// </summary>
        public static IList<LineItemInfo> CheckOrderStock(OrderInfo order) {
            IList<LineItemInfo> outStockItems = new List<LineItemInfo>();
            foreach (LineItemInfo item in order.LineItems) {
                item.CheckQuantity();
                if (item.OutStockQuantity > 0) {
                    outStockItems.Add(item);
                }
            }
            return outStockItems;
        }

        /// <summary>
        /// An order holding the cart's items at their list prices; null for a null or empty cart.
        /// The order type follows the first item.
        /// </summary>
        public static OrderInfo ConvertShoppingCartToOrder(ShoppingCartInfo shoppingCart) {
            if ((shoppingCart == null) || (shoppingCart.LineItems == null) || (shoppingCart.LineItems.Count == 0)) {
                return null;
            }
            OrderInfo order = new OrderInfo();
            order.OrderType = (shoppingCart.LineItems[0].ProductType == ProductType.Common) ? OrderType.Common : OrderType.Card;
            foreach (ShoppingCartItemInfo cartItem in shoppingCart.LineItems) {
                LineItemInfo item = new LineItemInfo();
                item.ProductId = cartItem.ProductId;
                item.Quantity = cartItem.Quantity;
                item.ShipmentQuantity = cartItem.Quantity + cartItem.GiveQuantity;
                item.AuctionType = (int)cartItem.AuctionType;
                item.ItemDescription = cartItem.Name;
                item.SKU = cartItem.SKU;
                item.ItemCostPrice = cartItem.ItemCostPrice;
                item.ItemWeight = cartItem.ItemWeight;
                item.Points = cartItem.Points;
                item.ItemListPrice = cartItem.ItemPrice;
                item.ItemAdjustedPrice = item.ItemListPrice;
                item.ThumbnailsUrl = cartItem.ImageUrl;
                foreach (ShoppingCartItemOptionInfo option in cartItem.Options) {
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
        /// Adds a gift to the order and recomputes its charges; false for a null gift.
        /// </summary>
        public static bool AddGift(string orderId, OrderGiftInfo gift) {
            if (gift == null) {
                return false;
            }
            gift.OrderId = orderId;
            return RunInTransaction(delegate(OrderDataProvider provider, DbTransaction dbTran) {
                OrderInfo order = Order.GetOrderInfo(orderId);
                if (!provider.AddGift(orderId, gift, dbTran)) {
                    return false;
                }
                order.Gifts.Add(gift);
                return UpdateOrderInfo(order, dbTran);
            });
        }

        public static bool RemoveGift(string orderId, int giftId) {
            return RunInTransaction(delegate(OrderDataProvider provider, DbTransaction dbTran) {
                OrderInfo order = Order.GetOrderInfo(orderId);
                if (!provider.RemoveOrderGift(orderId, giftId, dbTran)) {
                    return false;
                }
                for (int i = 0; i < order.Gifts.Count; i++) {
                    if (order.Gifts[i].GiftId == giftId) {
                        order.Gifts.RemoveAt(i);
                        break;
                    }
                }
                return UpdateOrderInfo(order, dbTran);
            });
        }

        public static bool RemoveLineItem(string orderId, long lineItemId) {
            return RunInTransaction(delegate(OrderDataProvider provider, DbTransaction dbTran) {
                OrderInfo order = Order.GetOrderInfo(orderId);
                if (!provider.RemoveLineItem(lineItemId, dbTran)) {
                    return false;
                }
                for (int i = 0; i < order.LineItems.Count; i++) {
                    if (order.LineItems[i].ItemId == lineItemId) {
                        order.LineItems.RemoveAt(i);
                        break;
                    }
                }
                return UpdateOrderInfo(order, dbTran);
            });
        }

        /// <summary>
        /// Sets a line's quantity (and shipment quantity) and recomputes promotions and charges; a
        /// quantity of 0 removes the line. False when the order has no such line.
        /// </summary>
        public static bool UpdateLineItemQuantity(string orderId, long lineItemId, int quantity) {
            if (quantity == 0) {
                return RemoveLineItem(orderId, lineItemId);
            }
            return RunInTransaction(delegate(OrderDataProvider provider, DbTransaction dbTran) {
                OrderInfo order = Order.GetOrderInfo(orderId);
                LineItemInfo line = null;
                foreach (LineItemInfo item in order.LineItems) {
                    if (item.ItemId == lineItemId) {
                        line = item;
                        break;
                    }
                }
                if (line == null) {
                    return false;
                }
                line.Quantity = line.ShipmentQuantity = quantity;
                PromoteProcessor.ProcessOrder(order);
                if (!provider.UpdateLineItemQuantity(lineItemId, line.Quantity, line.ShipmentQuantity, line.Remark, dbTran)) {
                    return false;
                }
                return UpdateOrderInfo(order, dbTran);
            });
        }

        /// <summary>
        /// Replaces the order's options with order.OrderOptions.
        /// </summary>
        public static bool SaveOptions(OrderInfo order) {
            return RunInTransaction(delegate(OrderDataProvider provider, DbTransaction dbTran) {
                provider.RemoveOrderOption(order.OrderId, dbTran);
                // The provider reports one more than the number of options it saved.
                return (order.OrderOptions == null) || (order.OrderOptions.Count == 0) || (provider.SaveOptions(order, dbTran) == (order.OrderOptions.Count + 1));
            });
        }

        /// <summary>
        /// Saves the payment of order.PaymentGateway. The payment charge is the mode's; the
        /// adjusted charge the caller set is kept. The advance account and bank transfer carry no
        /// charge. False for an unknown gateway.
        /// </summary>
        public static bool SavePaymentInfo(OrderInfo order) {
            if ((order.PaymentGateway == "AdvanceAccount") || (order.PaymentGateway == "Bank")) {
                order.PayCharge = 0M;
                order.AdjustedPayCharge = 0M;
                return OrderDataProvider.Instance().SavePaymentInfo(order);
            }
            PaymentModeInfo paymentMode = Order.GetPaymentMode(order.PaymentGateway);
            if (paymentMode == null) {
                return false;
            }
            order.PayCharge = paymentMode.CalcPayCharge(order.GetAmount());
            return OrderDataProvider.Instance().SavePaymentInfo(order);
        }

        /// <summary>
        /// Saves the shipping of order.ShippingModeId. The freight is the mode's for the order's
        /// region and weight; the adjusted freight the caller set is kept. A card order ships
        /// nothing and succeeds without saving. False for an unknown mode.
        /// </summary>
        public static bool SaveShippingInfo(OrderInfo order) {
            if (order.OrderType == OrderType.Card) {
                return true;
            }
            ShippingModeInfo shippingMode = Order.GetShippingMode(order.ShippingModeId, true);
            if (shippingMode == null) {
                return false;
            }
            order.Freight = shippingMode.CalcFreight(order.RegionId, order.Weight);
            return OrderDataProvider.Instance().SaveShippingInfo(order);
        }

        /// <summary>
        /// Turns the temporary order into a real one for its customer: waiting for payment (or for
        /// shipping when the site confirms orders automatically), stock taken for common orders,
        /// the coupon's use recorded, and the customer's shipping details kept for the next order
        /// placed for the same name.
        /// </summary>
        public static bool SubmitOrder(OrderInfo order) {
            return RunInTransaction(delegate(OrderDataProvider provider, DbTransaction dbTran) {
                if (!provider.SubmitOrder(order, dbTran)) {
                    return false;
                }
                OrderStatus orderStatus = HiContext.Current.SiteSettings.AutoConfirmOrder ? OrderStatus.WAIT_SELLER_SEND_GOODS : OrderStatus.WAIT_BUYER_PAY;
                if (!provider.ChangeOrderStatus(order.OrderId, orderStatus, dbTran)) {
                    return false;
                }
                if (order.OrderType == OrderType.Common) {
                    provider.UpdateStock(order, dbTran);
                }
                if (!string.IsNullOrEmpty(order.CouponCode) && !provider.AddCouponUseRecord(order.UserId, order.CouponCode, order.OrderDate, dbTran)) {
                    return false;
                }
                provider.SaveTemporaryCustomer(order, dbTran);
                return true;
            });
        }

        /// <summary>
        /// Applies a coupon when the order amount reaches its minimum; false for an empty or
        /// unknown code or an amount below the minimum.
        /// </summary>
        public static bool UseCoupon(OrderInfo order, string claimCode) {
            if (string.IsNullOrEmpty(claimCode)) {
                return false;
            }
            CouponInfo coupon = OrderDataProvider.Instance().GetCoupon(claimCode);
            if (coupon == null) {
                return false;
            }
            if (coupon.Amount.HasValue && (order.GetAmount() < coupon.Amount.Value)) {
                return false;
            }
            order.CouponAmount = coupon.Amount.HasValue ? coupon.Amount.Value : 0M;
            order.CouponCode = claimCode;
            order.CouponName = coupon.Name;
            order.CouponValue = coupon.DiscountValue;
            return OrderDataProvider.Instance().SaveCouponInfo(order);
        }

        /// <summary>
        /// After items or gifts changed: freight (common orders) and payment charge recomputed from
        /// their modes, promotions applied again, a coupon the order no longer reaches dropped, and
        /// the order saved in the caller's transaction.
        /// </summary>
        private static bool UpdateOrderInfo(OrderInfo order, DbTransaction dbTran) {
            if (order.OrderType == OrderType.Common) {
                ShippingModeInfo shippingMode = Order.GetShippingMode(order.ShippingModeId, true);
                if (shippingMode != null) {
                    order.Freight = shippingMode.CalcFreight(order.RegionId, order.Weight);
                    order.AdjustedFreight = order.Freight;
                }
            }
            PaymentModeInfo paymentMode = Order.GetPaymentMode(order.PaymentGateway);
            if (paymentMode != null) {
                order.PayCharge = paymentMode.CalcPayCharge(order.GetAmount());
                order.AdjustedPayCharge = order.PayCharge;
            }
            PromoteProcessor.ProcessOrder(order);
            if (!string.IsNullOrEmpty(order.CouponCode)) {
                CouponInfo coupon = OrderDataProvider.Instance().GetCoupon(order.CouponCode);
                if ((coupon == null) || (coupon.Amount.HasValue && (order.GetAmount() < coupon.Amount.Value))) {
                    order.CouponAmount = 0M;
                    order.CouponCode = string.Empty;
                    order.CouponName = string.Empty;
                    order.CouponValue = 0M;
                }
            }
            return OrderDataProvider.Instance().UpdateOrderInfo(order, dbTran);
        }
    }
}
