namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A page of the user list filtered by name, status, join date, rank, agent and referrer.
    /// </summary>
    [Serializable]
    public class UserQuery : Pagination
    {
        private string searchText;
        private bool searchUsername = true;
        private bool searchEmail;
        private bool searchRealname;
        private UserAccountStatus status = UserAccountStatus.All;
        private bool includeRecordCount = true;
        private bool includeHiddenUsers;
        private bool hasJoinedDate;
        private DateTime joinedDate = DateTime.Now;
        private int joinedDateComparer;
        private int? userRank;
        private int? parentUserId;
        private int? referralUserId;
        private Guid roleId;

        public string SearchText
        {
            get { return this.searchText; }
            set { this.searchText = value; }
        }

        /// <summary>
        /// Whether SearchText is looked for in the user name, the email and the real name.
        /// </summary>
        public bool SearchUsername
        {
            get { return this.searchUsername; }
            set { this.searchUsername = value; }
        }

        public bool SearchEmail
        {
            get { return this.searchEmail; }
            set { this.searchEmail = value; }
        }

        public bool SearchRealname
        {
            get { return this.searchRealname; }
            set { this.searchRealname = value; }
        }

        public UserAccountStatus Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        public bool IncludeRecordCount
        {
            get { return this.includeRecordCount; }
            set { this.includeRecordCount = value; }
        }

        public bool IncludeHiddenUsers
        {
            get { return this.includeHiddenUsers; }
            set { this.includeHiddenUsers = value; }
        }

        public bool HasJoinedDate
        {
            get { return this.hasJoinedDate; }
            set { this.hasJoinedDate = value; }
        }

        public DateTime JoinedDate
        {
            get { return this.joinedDate; }
            set { this.joinedDate = value; }
        }

        /// <summary>
        /// -1 joined before JoinedDate, 0 on it, 1 after it.
        /// </summary>
        public int JoinedDateComparer
        {
            get { return this.joinedDateComparer; }
            set { this.joinedDateComparer = value; }
        }

        public int? UserRank
        {
            get { return this.userRank; }
            set { this.userRank = value; }
        }

        public int? ParentUserId
        {
            get { return this.parentUserId; }
            set { this.parentUserId = value; }
        }

        public int? ReferralUserId
        {
            get { return this.referralUserId; }
            set { this.referralUserId = value; }
        }

        public Guid RoleId
        {
            get { return this.roleId; }
            set { this.roleId = value; }
        }
    }
}
