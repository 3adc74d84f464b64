using System;
using Lanvoza.Common;
using DiscountValueType = Lanvoza.Promotions.Components.DiscountValueType;
using OrderActions = Lanvoza.SalesManagement.Components.OrderActions;
using Xunit;

namespace Lanvoza.Tests
{
    /// <summary>
    /// Rules of the older order model (Lanvoza.Common): the order total with its discount and
    /// coupon, and the order status kept as its name in StatusCode.
    /// </summary>
    public class OlderStackRuleTests
    {
        [Fact]
        public void OrderTotal_TakesMoneyDiscountOff_ReadsOtherDiscountsInTenths_AndCouponOnlyWithCode()
        {
            OrderInfo order = new OrderInfo();
            LineItemInfo item = new LineItemInfo();
            item.ItemAdjustedPrice = 100M;
            item.Quantity = 2;
            order.LineItems.Add(item);
            order.AdjustedFreight = 10M;
            order.DiscountName = "满减";
            order.DiscountAmount = 150M;
            order.DiscountValue = 20M;
            order.DiscountValueType = DiscountValueType.Money;
            order.CouponValue = 15M;
            Assert.Equal(190M, order.GetTotal());

            order.CouponCode = "C1";
            Assert.Equal(175M, order.GetTotal());

            order.DiscountValue = 8M;
            order.DiscountValueType = DiscountValueType.Percent;
            Assert.Equal(160M + 10M - 15M, order.GetTotal());
        }

        [Fact]
        public void OrderStatus_IsWrittenAndReadBackByItsOneName()
        {
            // Paying writes this text into Lanvoza_OrderStatusChanges.StatusCode; the pages and the
            // SQL compare it with the names again.
            Assert.Equal("WAIT_SELLER_SEND_GOODS", ActionToStatusMapper.GetActionStatus(OrderActions.BUYER_PAY).ToString());
            foreach (OrderStatus status in Enum.GetValues(typeof(OrderStatus)))
            {
                Assert.Equal(status, (OrderStatus)Enum.Parse(typeof(OrderStatus), status.ToString()));
                Assert.Single(Array.FindAll(Enum.GetNames(typeof(OrderStatus)), n => Enum.Parse(typeof(OrderStatus), n).Equals(status)));
            }
        }
    }
}
