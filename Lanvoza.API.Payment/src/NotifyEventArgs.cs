/*
 * Carries an order id and an amount to event handlers as read-only values fixed at construction.
 */
using System;

namespace Lanvoza.API.Payment
{
    public class NotifyEventArgs : EventArgs
    {
        // Fields
        private decimal amount;
        private string orderId;

        // Methods
        public NotifyEventArgs(decimal _amount, string _orderId)
        {
            this.amount = _amount;
            this.orderId = _orderId;
        }

        // Properties
        public virtual decimal Amount
        {
            get
            {
                return this.amount;
            }
        }

        public virtual string OrderId
        {
            get
            {
                return this.orderId;
            }
        }
    }
}
