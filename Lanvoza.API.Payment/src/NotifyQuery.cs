using System;
using System.Collections.Specialized;

namespace Lanvoza.API.Payment
{
    /// <summary>
    /// The answer of a gateway (return page or server notify) as the gateway plug-in reads it. The
    /// plug-in is named in the payment configuration (GatewayProvider.NotifyType) and built by
    /// Instance with the constructor (PayeeInfo, NameValueCollection). VerifyNotify checks the answer
    /// with the gateway and raises one of the events; an answer that cannot be verified raises only
    /// NotifyVerifyFaild, so the order stays unpaid.
    /// </summary>
    public abstract class NotifyQuery
    {
        /// <summary>The buyer paid into the gateway's own account (an assured trade).</summary>
        public event EventHandler<NotifyEventArgs> PaidToIntermediary;

        /// <summary>The money reached the merchant.</summary>
        public event EventHandler<NotifyEventArgs> PaidToMerchant;

        /// <summary>The buyer cancelled the payment.</summary>
        public event EventHandler<NotifyEventArgs> CancelPay;

        /// <summary>The answer was not confirmed by the gateway.</summary>
        public event EventHandler<NotifyEventArgs> NotifyVerifyFaild;

        protected NotifyQuery()
        {
        }

        public static NotifyQuery Instance(string notifyType, PayeeInfo payee, NameValueCollection parameters)
        {
            if (string.IsNullOrEmpty(notifyType))
            {
                return null;
            }
            Type type = Type.GetType(notifyType, true, true);
            return (NotifyQuery)Activator.CreateInstance(type, new object[] { payee, parameters });
        }

        /// <summary>
        /// Verifies the answer, waiting at most timeout milliseconds for the gateway.
        /// </summary>
        public abstract void VerifyNotify(int timeout);

        protected virtual void OnPaidToIntermediary(NotifyEventArgs e)
        {
            if (this.PaidToIntermediary != null)
            {
                this.PaidToIntermediary(this, e);
            }
        }

        protected virtual void OnPaidToMerchant(NotifyEventArgs e)
        {
            if (this.PaidToMerchant != null)
            {
                this.PaidToMerchant(this, e);
            }
        }

        protected virtual void OnCancelPay(NotifyEventArgs e)
        {
            if (this.CancelPay != null)
            {
                this.CancelPay(this, e);
            }
        }

        protected virtual void OnNotifyVerifyFaild(NotifyEventArgs e)
        {
            if (this.NotifyVerifyFaild != null)
            {
                this.NotifyVerifyFaild(this, e);
            }
        }
    }
}
