/*
 * Carries a merchant's gateway account as six plain string properties, with no methods, checks or
 * defaults. Each field stays null until a caller sets it, and the object is filled and read only
 * through these properties.
 */
namespace Lanvoza.API.Payment
{
    /// <summary>
    /// The merchant's account at a gateway, taken from the payment mode: the keys a request is signed
    /// with and an answer is verified with.
    /// </summary>
    public class PayeeInfo
    {
        /// <summary>
        /// Each property below reads and writes its own field directly. Values are stored as given,
        /// untrimmed and unchecked, and reading one returns exactly what was last assigned.
        /// </summary>
        private string emailAddress;
        private string partner;
        private string password;
        private string primaryKey;
        private string secondKey;
        private string sellerAccount;

        public string EmailAddress
        {
            get
            {
                return this.emailAddress;
            }
            set
            {
                this.emailAddress = value;
            }
        }

        public string Partner
        {
            get
            {
                return this.partner;
            }
            set
            {
                this.partner = value;
            }
        }

        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }

        public string PrimaryKey
        {
            get
            {
                return this.primaryKey;
            }
            set
            {
                this.primaryKey = value;
            }
        }

        public string SecondKey
        {
            get
            {
                return this.secondKey;
            }
            set
            {
                this.secondKey = value;
            }
        }

        public string SellerAccount
        {
            get
            {
                return this.sellerAccount;
            }
            set
            {
                this.sellerAccount = value;
            }
        }
    }
}
