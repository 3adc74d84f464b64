namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A client address and how many pages it asked for.
    /// </summary>
    [Serializable]
    public class Visitor
    {
        private string iPAddy;
        private int pageHitCount;

        /// <summary>
        /// The client address.
        /// </summary>
        public string IPAddy
        {
            get { return this.iPAddy; }
            set { this.iPAddy = value; }
        }

        /// <summary>
        /// Pages the address asked for since the list was last saved.
        /// </summary>
        public int PageHitCount
        {
            get { return this.pageHitCount; }
            set { this.pageHitCount = value; }
        }
    }
}
