/*
 * Carries one trade's data as plain properties for a gateway request: its id, amount, time, the
 * texts shown to the buyer and an optional token. There is no logic, so every value is stored
 * exactly as the caller assigns it, and nothing checks that the amount is positive or that an id
 * is present.
 */
using System;

namespace Lanvoza.API.Payment
{
    /// <summary>
    /// One trade sent to a gateway: the order (or top-up) id, its amount and the texts shown to the
    /// buyer. Token is the quick-login token a gateway may need.
    /// </summary>
    public class TradeInfo
    {
        private string orderId;
        /// <summary>
        /// A decimal keeps base-10 amounts exact, so 0.10 + 0.20 is exactly 0.30 with no binary
        /// rounding. An unset amount reads as 0.
        /// </summary>
        private decimal totalMoney;
        /// <summary>
        /// DateTime is a struct, so an unset Date reads as DateTime.MinValue rather than null.
        /// Callers that need "no date" must test for that value.
        /// </summary>
        private DateTime date;
        private string subject;
        private string body;
        private string showurl;
        private string buyerEmailAddress;
        private string token;

        public string OrderId
        {
            get
            {
                return this.orderId;
            }
            set
            {
                this.orderId = value;
            }
        }

        public decimal TotalMoney
        {
            get
            {
                return this.totalMoney;
            }
            set
            {
                this.totalMoney = value;
            }
        }

        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
            }
        }

        public string Subject
        {
            get
            {
                return this.subject;
            }
            set
            {
                this.subject = value;
            }
        }

        public string Body
        {
            get
            {
                return this.body;
            }
            set
            {
                this.body = value;
            }
        }

        public string Showurl
        {
            get
            {
                return this.showurl;
            }
            set
            {
                this.showurl = value;
            }
        }

        public string BuyerEmailAddress
        {
            get
            {
                return this.buyerEmailAddress;
            }
            set
            {
                this.buyerEmailAddress = value;
            }
        }

        public string Token
        {
            get
            {
                return this.token;
            }
            set
            {
                this.token = value;
            }
        }
    }
}
