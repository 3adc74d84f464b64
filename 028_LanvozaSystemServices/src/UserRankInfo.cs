namespace Lanvoza.SystemServices
{
    using System;

    /// <summary>
    /// A member or agent rank (Lanvoza_UserRanks) and the price it gives.
    /// </summary>
    [Serializable]
    public class UserRankInfo
    {
        private int rankId;
        private string name;
        private string description;
        private int? point;
        private int? numberOfMemberRanks;
        private bool isDefault;
        private string priceType;
        private string priceOperations;
        private decimal priceValue;
        private bool isAgentRank;
        private bool isMemberCreated;
        private int? creatorUserId;

        public int RankId
        {
            get { return this.rankId; }
            set { this.rankId = value; }
        }

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        /// <summary>
        /// The points a member needs to reach this rank (0 when the row holds none).
        /// </summary>
        public int? Point
        {
            get { return this.point; }
            set { this.point = value; }
        }

        /// <summary>
        /// For an agent rank: how many member ranks an agent of this rank may create.
        /// </summary>
        public int? NumberOfMemberRanks
        {
            get { return this.numberOfMemberRanks; }
            set { this.numberOfMemberRanks = value; }
        }

        public bool IsDefault
        {
            get { return this.isDefault; }
            set { this.isDefault = value; }
        }

        /// <summary>
        /// The price column the rank price is computed from, e.g. SalePrice.
        /// </summary>
        public string PriceType
        {
            get { return this.priceType; }
            set { this.priceType = value; }
        }

        /// <summary>
        /// The operator applied to the price column: +, - or *.
        /// </summary>
        public string PriceOperations
        {
            get { return this.priceOperations; }
            set { this.priceOperations = value; }
        }

        public decimal PriceValue
        {
            get { return this.priceValue; }
            set { this.priceValue = value; }
        }

        public bool IsAgentRank
        {
            get { return this.isAgentRank; }
            set { this.isAgentRank = value; }
        }

        /// <summary>
        /// True for a member rank an agent created for its own members.
        /// </summary>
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
