/*
 * Holds the filter values for one page of a user list, on top of the paging that Pagination
 * supplies; each property only stores and returns its field, with no checks or logic of its own.
 */
namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A page of a user list filtered by search text, account status, hidden users and join date.
    /// </summary>
    [Serializable]
    public abstract class UserListQuery : Pagination
    {
        private string searchText;
        /// <summary>
        /// Starts at UserAccountStatus.All rather than at the enum's default value.
        /// </summary>
        private UserAccountStatus status = UserAccountStatus.All;
        private bool includeHiddenUsers;
        private bool hasJoinedDate;
        /// <summary>
        /// Defaults to the moment the query is built, so an unset date is that time and not
        /// DateTime.MinValue.
        /// </summary>
        private DateTime joinedDate = DateTime.Now;
        /// <summary>
        /// Starts at 0, the "on JoinedDate" case; nothing here keeps it to -1, 0 or 1.
        /// </summary>
        private int joinedDateComparer;

        public string SearchText
        {
            get { return this.searchText; }
            set { this.searchText = value; }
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
    }
}
