/*
 * Turns a cart into an order and saves it. ConvertShoppingCartToOrder maps product lines and gift
 * lines into order entries, applying each line's discount rate and agent profit. CreatOrder writes
 * the order and its line items, gifts, options and coupon use in one database transaction.
 * UseCoupon decides whether a claim code's coupon applies to an order amount.
 */
namespace Lanvoza.Shopping.Components
{
    using Lanvoza.Promotions.Components;
    using Lanvoza.SalesManagement.Components;
    using Lanvoza.SystemServices;
    using System.Data.Common;

    public sealed class ShoppingProcessor
    {
        /// <summary>
        /// Returns false, after rolling back, as soon as any provider step reports failure. An
        /// exception rolls back, closes the connection and is rethrown. Collections that are null
        /// or empty, and a blank coupon code, skip their step instead of failing.
        /// </summary>
        public static bool CreatOrder(OrderInfo orderInfo)
        {
            if (orderInfo == null)
            {
                return false;
            }
            bool result = false;
            using (DbConnection connection = CoreDataProvider.Instance().Database.CreateConnection())
            {
                connection.Open();
                // Every provider call receives this same transaction, so either the order and all
                // its parts commit together or nothing is kept.
                DbTransaction trans = connection.BeginTransaction();
                try
                {
                    ShoppingDataProvider provider = ShoppingDataProvider.Instance();
                    if (!provider.CreatOrder(orderInfo, trans))
                    {
                        trans.Rollback();
                        return false;
                    }
                    if (((orderInfo.LineItems != null) && (orderInfo.LineItems.Count > 0)) && !provider.AddOrderLineItems(orderInfo.OrderId, orderInfo.LineItems, trans))
                    {
                        trans.Rollback();
                        return false;
                    }
                    if (((orderInfo.Gifts != null) && (orderInfo.Gifts.Count > 0)) && !provider.AddOrderGifts(orderInfo.OrderId, orderInfo.Gifts, trans))
                    {
                        trans.Rollback();
                        return false;
                    }
                    if (((orderInfo.OrderOptions != null) && (orderInfo.OrderOptions.Count > 0)) && !provider.AddOrderOptions(orderInfo.OrderId, orderInfo.OrderOptions, trans))
                    {
                        trans.Rollback();
                        return false;
                    }
                    if (!string.IsNullOrEmpty(orderInfo.CouponCode) && !provider.AddCouponUseRecord(orderInfo.UserId, orderInfo.CouponCode, orderInfo.OrderDate, trans))
                    {
                        trans.Rollback();
                        return false;
                    }
                    trans.Commit();
                    result = true;
                }
                catch
                {
                    trans.Rollback();
                    connection.Close();
                    throw;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null for a missing or empty cart. Lines that are neither products nor gifts are
        /// skipped.
        /// </summary>
        public static OrderInfo ConvertShoppingCartToOrder(ShoppingCartInfo shoppingCart)
        {
            if (((shoppingCart == null) || (shoppingCart.LineItems == null)) || (shoppingCart.LineItems.Count == 0))
            {
                return null;
            }
            OrderInfo orderInfo = new OrderInfo();
            foreach (ShoppingCartItemInfo cartItem in shoppingCart.LineItems)
            {
                Lanvoza.SystemServices.User user;
                if (cartItem.ItemType == CartItemType.Product)
                {
                    LineItemInfo item = new LineItemInfo();
                    item.ProductId = cartItem.ItemId;
                    item.Quantity = cartItem.Quantity;
                    // Free units from buy-and-get promotions ship but are not charged: for
                    // example, Quantity 7 with GiveQuantity 2 ships 9.
                    item.ShipmentQuantity = cartItem.Quantity + cartItem.GiveQuantity;
                    item.ItemDescription = cartItem.Name;
                    item.ItemAttribute = cartItem.AttributeFill;
                    if (!string.IsNullOrEmpty(cartItem.SkuList))
                    {
                        item.ItemAttribute = item.ItemAttribute + "；" + cartItem.SkuList + "：" + Sales.FormatMoney(Sales.ScaleMoney(cartItem.SkuPrice));
                    }
                    item.SKU = (string) cartItem.Identity;
                    item.ItemCostPrice = cartItem.CostPrice;
                    item.ItemWeight = cartItem.Weight;
                    item.ItemListPrice = cartItem.Price;
                    item.ItemAdjustedPrice = cartItem.Price;
                    if (cartItem.DiscountRate.HasValue)
                    {
                        // The rate is on a base of 10: a price of 100 with DiscountRate 8 gives
                        // 80.
                        item.ItemAdjustedPrice = cartItem.Price * (cartItem.DiscountRate.Value / 10M);
                    }
                    item.ThumbnailsUrl = cartItem.ImageUrl;
                    item.Remark = cartItem.Remark;
                    // Agent profit is set only when the current user has a parent user and that
                    // parent can be loaded. It is looked up from the product and both users'
                    // ranks, and the ranks' Value calls throw if either is null.
                    if (HiContext.Current.User.ParentUserId.HasValue)
                    {
                        int? parentUserId = HiContext.Current.User.ParentUserId;
                        user = Users.GetUser(parentUserId.Value, false);
                        if (user != null)
                        {
                            item.Deduct = new decimal?(OrderDataProvider.Instance().GetAgentProfit(item.ProductId, HiContext.Current.User.UserRank.Value, user.UserRank.Value));
                        }
                    }
                    orderInfo.LineItems.Add(item);
                }
                if (cartItem.ItemType == CartItemType.Gift)
                {
                    OrderGiftInfo gift = new OrderGiftInfo();
                    gift.GiftId = cartItem.ItemId;
                    gift.GiftName = cartItem.Name;
                    gift.CostPrice = cartItem.CostPrice;
                    gift.AdjustedPrice = cartItem.Price;
                    gift.Weight = cartItem.Weight;
                    orderInfo.Gifts.Add(gift);
                }
            }
            return orderInfo;
        }

        /// <summary>
        /// Returns null for a blank claim code. When the coupon has a positive Amount, the order
        /// must reach it. Otherwise the order must strictly exceed DiscountValue: for example, with
        /// DiscountValue 20, an order of 20 gets null and an order of 21 gets the coupon.
        /// </summary>
        public static CouponInfo UseCoupon(decimal orderAmount, string claimCode)
        {
            if (string.IsNullOrEmpty(claimCode))
            {
                return null;
            }
            CouponInfo coupon = Promotion.GetCoupon(claimCode);
            decimal? amount = coupon.Amount;
            if ((amount.HasValue && (amount.Value > 0M)) && (orderAmount >= amount.Value))
            {
                return coupon;
            }
            if ((!amount.HasValue || (amount.Value == 0M)) && (orderAmount > coupon.DiscountValue))
            {
                return coupon;
            }
            return null;
        }
    }
}
