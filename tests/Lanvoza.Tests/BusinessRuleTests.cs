/*
 * Checks in-memory calculations of orders, carts and product listings: order totals after
 * discount, freight, pay charge and coupon; the saving a product shows; and which actions
 * CheckAction allows as payment and activity status change. OrderOf builds the single-line orders
 * that most tests start from.
 */
using Lanvoza.Promotions.Components;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Shopping.Components;
using Xunit;

namespace Lanvoza.Tests
{
    /// <summary>
    /// Price, discount and order-state rules of the newer sales, promotion and shopping parts, and the saving a product
    /// list shows; none touch a database.
    /// </summary>
    public class BusinessRuleTests
    {
        /// <summary>
        /// One line item at the given adjusted price and quantity, on an otherwise default
        /// OrderInfo, which the order-state test starts from.
        /// </summary>
        private static OrderInfo OrderOf(decimal price, int quantity)
        {
            OrderInfo order = new OrderInfo();
            LineItemInfo item = new LineItemInfo();
            item.ItemAdjustedPrice = price;
            item.Quantity = quantity;
            order.LineItems.Add(item);
            return order;
        }

        [Fact]
        public void OrderTotal_AppliesTenthsDiscount_Freight_PayCharge_AndCouponOnlyWithCode()
        {
            // Goods: 50 × 4 = 200.
            OrderInfo order = OrderOf(50M, 4);
            order.DiscountName = "八折";
            order.DiscountAmount = 100M;
            order.DiscountValue = 8M;
            order.DiscountValueType = DiscountValueType.Percent;
            order.AdjustedFreight = 10M;
            order.AdjustedPayCharge = 2M;
            order.CouponValue = 20M;
            // 172 = 160 (200 at 8 tenths) + 10 freight + 2 pay charge; the coupon's 20 is not
            // taken off while there is no coupon code.
            Assert.Equal(172M, order.GetTotal());
            order.CouponCode = "C1";
            // With a code set, the 20 comes off: 172 − 20 = 152.
            Assert.Equal(152M, order.GetTotal());
        }

        [Fact]
        public void ProductSaving_IsTheOriginalPriceLessTheSalePrice()
        {
            Lanvoza.Common.ProductBrowseItem product = new Lanvoza.Common.ProductBrowseItem();
            product.Price = 100M;
            product.OriginalPrice = 120M;
            product.MarketPrice = 150M;
            // 120 − 100 = 20; MarketPrice 150 plays no part.
            Assert.Equal(20M, product.SaveMoney);
        }

        [Fact]
        public void NewOrder_CanBePaidOnce_ThenOnlyRefunded_AndClosedOrderRefusesAll()
        {
            OrderInfo order = OrderOf(10M, 1);
            Assert.True(order.CheckAction(OrderActions.BUYER_PAY));
            Assert.False(order.CheckAction(OrderActions.BUYER_REFUND));
            // Once prepaid, paying is refused and a refund can be requested.
            order.PaymentStatus = PaymentStatus.Prepaid;
            Assert.False(order.CheckAction(OrderActions.BUYER_PAY));
            Assert.True(order.CheckAction(OrderActions.BUYER_REFUND));
            // A closed order refuses the refund as well.
            order.ActivityStatus = ActivityStatus.Closed;
            Assert.False(order.CheckAction(OrderActions.BUYER_REFUND));
        }

        [Fact]
        public void CartTotal_TakesCashDiscountOffProducts_AndAddsNonProductLines()
        {
            ShoppingCartInfo cart = new ShoppingCartInfo();
            ShoppingCartItemInfo product = new ShoppingCartItemInfo();
            product.ItemType = CartItemType.Product;
            product.BasePrice = 30M;
            product.SkuPrice = 5M;
            product.Quantity = 3;
            cart.LineItems.Add(product);
            // A package line next to the product line, at 7 for one unit.
            ShoppingCartItemInfo package = new ShoppingCartItemInfo();
            package.ItemType = CartItemType.Package;
            package.BasePrice = 7M;
            package.Quantity = 1;
            cart.LineItems.Add(package);
            cart.DiscountName = "满100减15";
            cart.DiscountAmount = 100M;
            cart.DiscountValue = 15M;
            cart.DiscountValueType = DiscountValueType.减现;
            // The expected 97 includes the package line's 7 for its one unit.
            Assert.Equal(97M, cart.GetTotal());
        }
    }
}
