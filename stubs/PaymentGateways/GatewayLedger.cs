// Stand-in for the payment gateways' own records (Alipay, Tenpay, 99Bill, Chinabank, YeePay, IPS, PayPal ...),
// services that cannot be reached here. The stand-in holds no money: no trade is ever paid by itself. Only a
// caller's own MarkPaid (a test acting as the gateway's buyer) records a trade as paid, and only such a trade
// is confirmed by GatewayNotify.
namespace PaymentGateways
{
    using System;
    using System.Collections.Generic;

    public static class GatewayLedger
    {
        private static readonly Dictionary<string, decimal> paidTrades = new Dictionary<string, decimal>(StringComparer.Ordinal);
        private static readonly object syncRoot = new object();

        /// <summary>
        /// Records the trade as paid with the given amount, as the gateway would after the buyer paid.
        /// </summary>
        public static void MarkPaid(string orderId, decimal amount)
        {
            lock (syncRoot)
            {
                paidTrades[orderId] = amount;
            }
        }

        /// <summary>
        /// True only when the trade was marked paid with exactly this amount.
        /// </summary>
        public static bool IsPaid(string orderId, decimal amount)
        {
            if (string.IsNullOrEmpty(orderId))
            {
                return false;
            }
            lock (syncRoot)
            {
                decimal paid;
                return paidTrades.TryGetValue(orderId, out paid) && (paid == amount);
            }
        }
    }
}
