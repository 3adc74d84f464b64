/*
 * Carries the search criteria for listing price templates: paging, a name filter, a member-created
 * flag and an optional creating user. The defaults give a non-null page object and an empty name
 * rather than null.
 */
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public class PriceTempletQuery
    {
        /// <summary>
        /// Starts as a fresh Pagination, so Page isn't null unless a caller passes or assigns null.
        /// </summary>
        Pagination page = new Pagination();
        /// <summary>
        /// Defaults to an empty string, not null. The four-argument constructor can still replace
        /// it with null.
        /// </summary>
        private string templetName = string.Empty;
        private bool isMemberCreated;
        /// <summary>
        /// Null means no creating user was given.
        /// </summary>
        private int? creatorUserId;

        public PriceTempletQuery() { }

        public PriceTempletQuery(Pagination page, string templetName, bool isMemberCreated, int? creatorUserId)
        {
            this.page = page;
            this.templetName = templetName;
            this.isMemberCreated = isMemberCreated;
            this.creatorUserId = creatorUserId;
        }

        public Lanvoza.SystemServices.Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        public string TempletName
        {
            get { return templetName; }
            set { templetName = value; }
        }

        public bool IsMemberCreated
        {
            get { return isMemberCreated; }
            set { isMemberCreated = value; }
        }

        public int? CreatorUserId
        {
            get { return creatorUserId; }
            set { creatorUserId = value; }
        }
    }
}
