// Stand-in for the payment gateways' request plug-ins (the page that takes the buyer to Alipay, Tenpay, 99Bill ...).
// The gateway cannot be reached here, so the buyer is not taken to it: he is sent straight back to the shop's
// return address with the trade's id and amount and no payment, as a buyer who left the gateway without paying.
namespace PaymentGateways
{
    using System.Globalization;
    using System.Web;
    using Lanvoza.API.Payment;

    public class GatewayRequest : PaymentRequest
    {
        private GatewayInfo gateway;
        private TradeInfo trade;

        public GatewayRequest(PayeeInfo payee, GatewayInfo gateway, TradeInfo trade)
        {
            this.gateway = gateway;
            this.trade = trade;
        }

        public override void SendRequest()
        {
            string returnUrl = this.gateway.ReturnUrl;
            string separator = (returnUrl.IndexOf('?') < 0) ? "?" : "&";
            base.RedirectToGateway(returnUrl + separator + "out_trade_no=" + HttpUtility.UrlEncode(this.trade.OrderId)
                + "&total_fee=" + this.trade.TotalMoney.ToString("F2", CultureInfo.InvariantCulture) + "&trade_status=WAIT_BUYER_PAY");
        }
    }
}
