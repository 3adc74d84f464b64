namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A page of the agent list filtered by name, email, real name, status, join date and agent rank.
    /// </summary>
    [Serializable]
    public class AgentQuery : UserLookupQuery
    {
        private int? agentialRankId;

        public int? AgentialRankId
        {
            get { return this.agentialRankId; }
            set { this.agentialRankId = value; }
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
