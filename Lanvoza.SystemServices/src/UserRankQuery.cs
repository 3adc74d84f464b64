namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// Which ranks to list: agent or member ranks, and those an agent created.
    /// </summary>
    [Serializable]
    public class UserRankQuery
    {
        private bool isAgentRank;
        private bool isMemberCreated;
        private int? creatorUserId;

        public bool IsAgentRank
        {
            get { return this.isAgentRank; }
            set { this.isAgentRank = value; }
        }

        public bool IsMemberCreated
        {
            get { return this.isMemberCreated; }
            set { this.isMemberCreated = value; }
        }

        public int? CreatorUserId
        {
            get { return this.creatorUserId; }
            set { this.creatorUserId = value; }
        }
    }
}
