namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A user list query whose SearchText is looked for in the user name (SearchUsername, on by
    /// default), the email and the real name, narrowed to the users of one agent or one referrer.
    /// </summary>
    [Serializable]
    public abstract class UserLookupQuery : UserListQuery
    {
        private bool searchUsername = true;
        private bool searchEmail;
        private bool searchRealname;
        private int? parentUserId;
        private int? referralUserId;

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
    }
}
