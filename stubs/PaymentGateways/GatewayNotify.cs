// Stand-in for the payment gateways' notify plug-ins (the check of a gateway's return or server notify with the
// gateway). Here the gateway's answer is checked against GatewayLedger: a trade confirms as paid to the merchant
// only when it was marked paid there with the same amount; every other answer fails verification, so the order
// or top-up stays unpaid.
namespace PaymentGateways
{
    using System.Collections.Specialized;
    using Lanvoza.API.Payment;

    public class GatewayNotify : NotifyQuery
    {
        private NameValueCollection parameters;

        public GatewayNotify(PayeeInfo payee, NameValueCollection parameters)
        {
            this.parameters = parameters;
        }

        public override void VerifyNotify(int timeout)
        {
            string orderId = GatewayHelper.GetOrderId(this.parameters);
            decimal? amount = GatewayHelper.GetAmount(this.parameters);
            if ((amount != null) && GatewayLedger.IsPaid(orderId, amount.Value))
            {
                this.OnPaidToMerchant(new NotifyEventArgs(amount.Value, orderId));
            }
            else
            {
                this.OnNotifyVerifyFaild(new NotifyEventArgs(amount ?? 0M, orderId));
            }
        }
    }
}
