namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// Counts of the site's users.
    /// </summary>
    [Serializable]
    public class SiteStatistics
    {
        /// <summary>
        /// The version of this program (the newer parts name themselves 5.4.2, e.g. in the export to
        /// other shop formats).
        /// </summary>
        public const string LanvozaVersionInfo = "5.4.2";

        private int totalUsers;
        private int newestUserId;
        private string newestUser;
        private int newUsersInPast24Hours;

        public int TotalUsers
        {
            get { return this.totalUsers; }
            set { this.totalUsers = value; }
        }

        public int NewestUserId
        {
            get { return this.newestUserId; }
            set { this.newestUserId = value; }
        }

        public string NewestUser
        {
            get { return this.newestUser; }
            set { this.newestUser = value; }
        }

        /// <summary>
        /// Users who joined in the last 24 hours.
        /// </summary>
        public int NewUsersInPast24Hours
        {
            get { return this.newUsersInPast24Hours; }
            set { this.newUsersInPast24Hours = value; }
        }
    }
}
