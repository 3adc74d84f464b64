/*
 * Pairs a shipping mode id with a payment mode id. ShippingModeInfo.ShippingPayments holds a list
 * of these.
 */
namespace Lanvoza.SalesManagement.Components
{
    public class ShippingPaymentInfo
    {
        private int shippingModeId;
        public int ShippingModeId
        {
            get { return shippingModeId; }
            set { shippingModeId = value; }
        }

        private int paymentModeId;
        public int PaymentModeId
        {
            get { return paymentModeId; }
            set { paymentModeId = value; }
        }
    }
}
