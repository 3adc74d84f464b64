/*
 * Redirects the buyer to the advance-account payment page for an order, built from the order id,
 * which is the only value the constructor keeps from its arguments.
 */
namespace Lanvoza.Common
{
    using System.Globalization;
    using System.Web;
    using Lanvoza.API.Payment;
    using Lanvoza.SystemServices.Configuration;
    using Lanvoza.SystemServices;

    public class AdvanceRequest : PaymentRequest
    {
        private string orderId;

        public AdvanceRequest(PayeeInfo payee, GatewayInfo gateway, TradeInfo trade)
        {
            this.orderId = trade.OrderId;
        }

        public override void SendRequest()
        {
            // When the "AdvanceAccount" provider is absent or not a GatewayProvider, nothing
            // happens. Otherwise the order id fills {0} of urlFormat, and the result is prefixed
            // with ApplicationPath and "/".
            GatewayProvider provider = PayConfiguration.GetConfig().Providers["AdvanceAccount"] as GatewayProvider;
            if (provider != null)
            {
                base.RedirectToGateway(Globals.ApplicationPath + "/" + string.Format(CultureInfo.InvariantCulture, provider.Attributes["urlFormat"], new object[] { this.orderId }));
            }
        }
    }
}
