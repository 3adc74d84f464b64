namespace Lanvoza.API.Payment
{
    /// <summary>
    /// Where the gateway sends the buyer back (ReturnUrl) and where it posts its server notify
    /// (NotifyUrl). The older parts call the return address Returnurl; both names hold one value.
    /// </summary>
    public class GatewayInfo
    {
        private string returnUrl;
        private string notifyUrl;

        public string ReturnUrl
        {
            get
            {
                return this.returnUrl;
            }
            set
            {
                this.returnUrl = value;
            }
        }

        public string Returnurl
        {
            get
            {
                return this.returnUrl;
            }
            set
            {
                this.returnUrl = value;
            }
        }

        public string NotifyUrl
        {
            get
            {
                return this.notifyUrl;
            }
            set
            {
                this.notifyUrl = value;
            }
        }
    }
}
