namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A page of the member list filtered by name, email, real name, status, join date, rank, agent and referrer.
    /// </summary>
    [Serializable]
    public class MemberQuery : Pagination
    {
        private string searchText;
        private bool searchUsername = true;
        private bool searchEmail;
        private bool searchRealname;
        private UserAccountStatus status = UserAccountStatus.All;
        private bool includeHiddenUsers;
        private bool hasJoinedDate;
        private DateTime joinedDate = DateTime.Now;
        private int joinedDateComparer;
        private int? parentUserId;
        private int? referralUserId;
        private int? memberRankId;

        public string SearchText
        {
            get { return this.searchText; }
            set { this.searchText = value; }
        }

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

        public int? MemberRankId
        {
            get { return this.memberRankId; }
            set { this.memberRankId = value; }
        }

        /// <summary>
        /// The paging of the query (the query itself).
        /// </summary>
        public Pagination Page
        {
            get { return this; }
        }
    }
}
