namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A page of the back-office users filtered by name and role.
    /// </summary>
    [Serializable]
    public class ManagerQuery : Pagination
    {
        private string searchText;
        private Guid roleId;
        private UserAccountStatus status = UserAccountStatus.All;
        private bool includeHiddenUsers;
        private bool hasJoinedDate;
        private DateTime joinedDate = DateTime.Now;
        private int joinedDateComparer;

        public string SearchText
        {
            get { return this.searchText; }
            set { this.searchText = value; }
        }

        public Guid RoleId
        {
            get { return this.roleId; }
            set { this.roleId = value; }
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

        public int JoinedDateComparer
        {
            get { return this.joinedDateComparer; }
            set { this.joinedDateComparer = value; }
        }
    }
}
