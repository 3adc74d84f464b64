/*
 * Redirects the buyer to the bank payment page for an order; the only value kept from the trade
 * passed to the constructor is its order id.
 */
namespace Lanvoza.Common
{
    using System.Globalization;
    using System.Web;
    using Lanvoza.API.Payment;
    using Lanvoza.SystemServices.Configuration;
    using Lanvoza.SystemServices;

    public class BankRequest : PaymentRequest
    {
        private string orderId;

        public BankRequest(PayeeInfo payee, GatewayInfo gateway, TradeInfo trade)
        {
            this.orderId = trade.OrderId;
        }

        public override void SendRequest()
        {
            // If the "Bank" provider is missing or is not a GatewayProvider, SendRequest does
            // nothing. Otherwise the order id fills {0} of urlFormat.
            GatewayProvider provider = PayConfiguration.GetConfig().Providers["Bank"] as GatewayProvider;
            if (provider != null)
            {
                base.RedirectToGateway(Globals.ApplicationPath + "/" + string.Format(CultureInfo.InvariantCulture, provider.Attributes["urlFormat"], new object[] { this.orderId }));
            }
        }
    }
}
