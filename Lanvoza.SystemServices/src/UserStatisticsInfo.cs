namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// How many users live in one region.
    /// </summary>
    [Serializable]
    public class UserStatisticsInfo
    {
        private int regionId;
        private string regionName;
        private int usercounts;
        private decimal allUserCounts;

        public int RegionId
        {
            get { return this.regionId; }
            set { this.regionId = value; }
        }

        public string RegionName
        {
            get { return this.regionName; }
            set { this.regionName = value; }
        }

        /// <summary>
        /// The number of users in the region.
        /// </summary>
        public int Usercounts
        {
            get { return this.usercounts; }
            set { this.usercounts = value; }
        }

        /// <summary>
        /// The number of users in all regions.
        /// </summary>
        public decimal AllUserCounts
        {
            get { return this.allUserCounts; }
            set { this.allUserCounts = value; }
        }
    }
}
