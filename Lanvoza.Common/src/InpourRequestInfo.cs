/*
 * Holds one pay-in record: its id, trade date, user, gateway name, amount and verification code.
 * The properties are plain get/set pairs with no checks, so the amount can be zero or negative and
 * the strings null unless the code that fills the object prevents it. Binary serialization copies
 * every field, the verification code included.
 */
namespace Lanvoza.Common
{
    using System;

    /// <summary>
    /// A request of a user to pay money into the account through a payment gateway.
    /// </summary>
    [Serializable]
    public class InpourRequestInfo
    {
        private long inpourId;
        private DateTime tradeDate;
        private int userId;
        private string paymentGateway;
        private decimal inpourBlance;
        private string verifyCode;

        public long InpourId
        {
            get { return this.inpourId; }
            set { this.inpourId = value; }
        }

        public DateTime TradeDate
        {
            get { return this.tradeDate; }
            set { this.tradeDate = value; }
        }

        public int UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }

        public string PaymentGateway
        {
            get { return this.paymentGateway; }
            set { this.paymentGateway = value; }
        }

        /// <summary>
        /// The amount paid in.
        /// </summary>
        public decimal InpourBlance
        {
            get { return this.inpourBlance; }
            set { this.inpourBlance = value; }
        }

        public string VerifyCode
        {
            get { return this.verifyCode; }
            set { this.verifyCode = value; }
        }
    }
}
