namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A page of the member list filtered by name, email, real name, status, join date, rank, agent and referrer.
    /// </summary>
    [Serializable]
    public class MemberQuery : UserLookupQuery
    {
        private int? memberRankId;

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
