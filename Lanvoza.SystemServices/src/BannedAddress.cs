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

        /// <summary>
        /// What the ban list hands back to delete this ban: the address.
        /// </summary>
        public virtual string Key
        {
            get { return this.address; }
        }

        public override string ToString()
        {
            return this.address;
        }
    }
}
