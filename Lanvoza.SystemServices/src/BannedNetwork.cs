namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A range of IP addresses (Address to EndAddress) that may not use the site.
    /// </summary>
    [Serializable]
    public class BannedNetwork : BannedAddress
    {
        private int bannedId;
        private string endAddress;

        public int BannedId
        {
            get { return this.bannedId; }
            set { this.bannedId = value; }
        }

        public string EndAddress
        {
            get { return this.endAddress; }
            set { this.endAddress = value; }
        }

        /// <summary>
        /// A range is deleted by its id.
        /// </summary>
        public override string Key
        {
            get { return this.bannedId.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public override string ToString()
        {
            return this.Address + " - " + this.EndAddress;
        }
    }
}
