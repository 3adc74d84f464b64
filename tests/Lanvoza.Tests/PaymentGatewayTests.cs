/*
 * Checks how GatewayHelper reads a payment callback: the gateway named in ext1 decides which
 * fields hold the order id and the amount, and whether the amount is in minor units.
 */
using System.Collections.Specialized;
using Lanvoza.API.Payment;
using Xunit;

namespace Lanvoza.Tests
{
    public class PaymentGatewayTests
    {
        [Fact]
        public void GatewayNamedInCallbackPicksItsOwnFieldsAndMinorUnits()
        {
            NameValueCollection callback = new NameValueCollection();
            callback["ext1"] = "99Bill";
            callback["orderId"] = "201012140001";
            // Minor units for 99Bill, so 1999 must become 19.99.
            callback["payAmount"] = "1999";
            // A common field that must be ignored once the gateway is known.
            callback["out_trade_no"] = "other";

            Assert.Equal("201012140001", GatewayHelper.GetOrderId(callback));
            Assert.Equal(19.99M, GatewayHelper.GetAmount(callback));
        }

        [Fact]
        public void UnknownGatewayFallsBackToCommonFieldsWithoutScaling()
        {
            NameValueCollection callback = new NameValueCollection();
            callback["ext1"] = "NoSuchGateway";
            callback["out_trade_no"] = "A100";
            callback["total_fee"] = "1999";

            Assert.Equal("A100", GatewayHelper.GetOrderId(callback));
            Assert.Equal(1999M, GatewayHelper.GetAmount(callback));
            // With no amount field at all, the result is null rather than zero.
            Assert.Null(GatewayHelper.GetAmount(new NameValueCollection()));
        }
    }
}
