namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A page of the user list filtered by name, status, join date, rank, agent and referrer.
    /// </summary>
    [Serializable]
    public class UserQuery : UserLookupQuery
    {
        private bool includeRecordCount = true;
        private int? userRank;
        private Guid roleId;

        public bool IncludeRecordCount
        {
            get { return this.includeRecordCount; }
            set { this.includeRecordCount = value; }
        }

        public int? UserRank
        {
            get { return this.userRank; }
            set { this.userRank = value; }
        }

        public Guid RoleId
        {
            get { return this.roleId; }
            set { this.roleId = value; }
        }
    }
}
