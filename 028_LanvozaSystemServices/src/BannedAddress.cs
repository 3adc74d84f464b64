namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// An IP address that may not use the site.
    /// </summary>
    [Serializable]
    public class BannedAddress
    {
        private string address;
        private DateTime date;

        public string Address
        {
            get { return this.address; }
            set { this.address = value; }
        }

        public DateTime Date
        {
            get { return this.date; }
            set { this.date = value; }
        }
    }
}
