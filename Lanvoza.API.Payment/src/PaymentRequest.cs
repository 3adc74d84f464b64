using System;
using System.Web;

namespace Lanvoza.API.Payment
{
    /// <summary>
    /// A request that sends the buyer to a payment gateway. Each gateway plug-in derives from it;
    /// the plug-in is named in the payment configuration (GatewayProvider.RequestType) and built by
    /// Instance with the constructor (PayeeInfo, GatewayInfo, TradeInfo).
    /// </summary>
    public abstract class PaymentRequest
    {
        protected PaymentRequest()
        {
        }

        /// <summary>
        /// Creates the request plug-in named by its type name ("Namespace.Class, Assembly").
        /// </summary>
        public static PaymentRequest Instance(string requestType, PayeeInfo payee, GatewayInfo gateway, TradeInfo trade)
        {
            if (string.IsNullOrEmpty(requestType))
            {
                return null;
            }
            Type type = Type.GetType(requestType, true, true);
            return (PaymentRequest)Activator.CreateInstance(type, new object[] { payee, gateway, trade });
        }

        public abstract void SendRequest();

        /// <summary>
        /// Sends the buyer's browser to the given address and ends the current response.
        /// </summary>
        protected virtual void RedirectToGateway(string url)
        {
            HttpContext.Current.Response.Redirect(url, true);
        }
    }
}
