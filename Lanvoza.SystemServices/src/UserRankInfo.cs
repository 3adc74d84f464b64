namespace Lanvoza.SystemServices
{
    using System;
    using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

    /// <summary>
    /// A member or agent rank (Lanvoza_UserRanks) and the price it gives. The admin's rank pages
    /// validate a member rank with the rule set "ValMember" and an agent rank with "ValAgent".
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

        [StringLengthValidator(1, 200, Ruleset = "ValMember", MessageTemplateResourceType = typeof(GlobalResources.Resources), MessageTemplateResourceName = "IDS_Validation_MemberRankInfo_Name_StringLength")]
        [StringLengthValidator(1, 50, Ruleset = "ValAgent", MessageTemplateResourceType = typeof(GlobalResources.Resources), MessageTemplateResourceName = "IDS_Validation_AgentialRankInfo_Name_StringLength")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        [StringLengthValidator(200, Ruleset = "ValMember", MessageTemplateResourceType = typeof(GlobalResources.Resources), MessageTemplateResourceName = "IDS_Validation_MemberRankInfo_Description_StringLength")]
        [StringLengthValidator(200, Ruleset = "ValAgent", MessageTemplateResourceType = typeof(GlobalResources.Resources), MessageTemplateResourceName = "IDS_Validation_AgentialRankInfo_Description_StringLength")]
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        /// <summary>
        /// The points a member needs to reach this rank (0 when the row holds none).
        /// </summary>
        [NotNullValidator(Ruleset = "ValMember", MessageTemplateResourceType = typeof(GlobalResources.MemberRanks), MessageTemplateResourceName = "IDS_ErrorMessage_Point")]
        public int? Point
        {
            get { return this.point; }
            set { this.point = value; }
        }

        /// <summary>
        /// For an agent rank: how many member ranks an agent of this rank may create.
        /// </summary>
        [RangeValidator(1, RangeBoundaryType.Inclusive, int.MaxValue, RangeBoundaryType.Inclusive, Ruleset = "ValAgent", MessageTemplateResourceType = typeof(GlobalResources.Resources), MessageTemplateResourceName = "IDS_Validation_AgentialRankInfo_NumberOfMemberRanks_Error")]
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
