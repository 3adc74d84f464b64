/*
 * Describes one rank: its id, name, description, discount rate, three counts, whether a member
 * created it and which user did. Three constructors fill different subsets of fields, and any
 * field a constructor skips keeps its default (0, null or false). Enterprise Library attributes
 * state the allowed values for the name, description and counts. Those rules are checked only when
 * that library validates an instance, never in the setters.
 */
using System;
using System.Data.SqlClient;

namespace Lanvoza.Common
{
	/// <summary>
	/// 等级实体类
	/// </summary>
	public class AgentialRankInfo
	{
        public AgentialRankInfo() { }

        /// <summary>
        /// This is the only constructor that sets IsMemberCreated and CreatorUserId. The three
        /// counts are passed in the order agential ranks, member ranks, price templates; all are
        /// ints, so a swapped pair still compiles.
        /// </summary>
        public AgentialRankInfo
            (
    	        int rankId,
		        string name,
		        string description,
		        decimal discountRate,
                int numberOfAgentialRanks,
                int numberOfMemberRanks,
                int numberOfPriceTemplets,
                bool isMemberCreated,
                int? creatorUserId
            )
        {
            this.rankId = rankId;
            this.name = name;
            this.description = description;
            this.discountRate = discountRate;
            this.isMemberCreated = isMemberCreated;
            this.creatorUserId = creatorUserId;

            this.numberOfAgentialRanks = numberOfAgentialRanks;
            this.numberOfPriceTemplets = numberOfPriceTemplets;
            this.numberOfMemberRanks = numberOfMemberRanks;
        }

        /// <summary>
        /// Same as the full form without the creator fields, so IsMemberCreated stays false and
        /// CreatorUserId stays null.
        /// </summary>
        public AgentialRankInfo
            (
            int rankId,
            string name,
            string description,
            decimal discountRate,
            int numberOfAgentialRanks,
            int numberOfMemberRanks,
            int numberOfPriceTemplets
            )
        {
            this.rankId = rankId;
            this.name = name;
            this.description = description;
            this.discountRate = discountRate;
            this.numberOfAgentialRanks = numberOfAgentialRanks;
            this.numberOfPriceTemplets = numberOfPriceTemplets;
            this.numberOfMemberRanks = numberOfMemberRanks;
        }


        /// <summary>
        /// Takes no id, so RankId stays 0; IsMemberCreated also stays false and CreatorUserId null.
        /// </summary>
        public AgentialRankInfo
            (
    	        string name,
		        string description,
		        decimal discountRate,
                int numberOfAgentialRanks,
                int numberOfMemberRanks,
                int numberOfPriceTemplets
            )
        {
            this.name = name;
            this.description = description;
            this.discountRate = discountRate;
            this.numberOfAgentialRanks = numberOfAgentialRanks;
            this.numberOfPriceTemplets = numberOfPriceTemplets;
            this.numberOfMemberRanks = numberOfMemberRanks;
        }


        #region 模型

        private int rankId;
        private string name;
        private string description;
        private decimal discountRate;
   
        private bool isMemberCreated;
        /// <summary>
        /// Nullable, so a rank with no creator user holds null here rather than an id.
        /// </summary>
        private int? creatorUserId;
        private int numberOfAgentialRanks;
        private int numberOfMemberRanks;
        private int numberOfPriceTemplets;

        /// <summary>
        /// 等级ID
        /// </summary>
        public int RankId
        {
            get
            {
                return rankId;
            }
            set
            {
                rankId = value;
            }
        }

        /// <summary>
        /// 等级名称
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 50, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_AgentialRankInfo_Name_StringLength")]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.NotNullValidator]
        public string Name
        {
            // The attributes on Name require a non-null value of 1 to 50 characters; these
            // accessors check nothing themselves.
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        /// <summary>
        /// 等级说明
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(0)]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 200)]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_AgentialRankInfo_Description_StringLength")]
        public string Description
        {
            // The Description attributes combine with Or and skip null. A value passes if it is
            // null, empty (upper bound 0) or 1 to 200 characters long. Only a string over 200
            // characters, such as one of 201, fails and reports the resource message.
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }
        /// <summary>
        /// 折扣率
        /// </summary>
        public decimal DiscountRate
        {
            get
            {
                // DiscountRate carries no validator, so this class places no range on it.
                return discountRate;
            }
            set
            {
                discountRate = value;
            }
        }
       
        /// <summary>
        /// 可授权下级代销的最小级数
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.NotNullValidator]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeValidator(0, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, Int32.MaxValue, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_AgentialRankInfo_NumberOfAgentialRanks_Error")]
        public int NumberOfAgentialRanks
        {
            // The range is 0 to Int32.MaxValue inclusive, so 0 is accepted and only negative
            // values fail.
            get { return numberOfAgentialRanks; }
            set { numberOfAgentialRanks = value; }
        }

        /// <summary>
        /// 会员级数
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.NotNullValidator]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeValidator(1, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, Int32.MaxValue, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_AgentialRankInfo_NumberOfMemberRanks_Error")]
        public int NumberOfMemberRanks
        {
            // Unlike the other two counts, the lower bound here is 1. A value of 0, which is also
            // the default, fails validation, so an instance built with 0 member ranks is rejected.
            get { return numberOfMemberRanks; }
            set { numberOfMemberRanks = value; }
        }

        /// <summary>
        /// 授权价格模板张数
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.NotNullValidator]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeValidator(0, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, Int32.MaxValue, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_AgentialRankInfo_NumberOfPriceTemplets_Error")]
        public int NumberOfPriceTemplets
        {
            // Same 0-to-Int32.MaxValue rule as NumberOfAgentialRanks, so zero price templates is
            // valid.
            get { return numberOfPriceTemplets; }
            set { numberOfPriceTemplets = value; }
        }


        /// <summary>
        /// 是否会员可以自行创建该等级
        /// </summary>
        public bool IsMemberCreated
        {
            // No validation applies; this stays false unless the full constructor or this setter
            // changes it.
            get { return isMemberCreated; }
            set { isMemberCreated = value; }
        }

        /// <summary>
        /// 创建者的会员ID
        /// </summary>
        public int? CreatorUserId
        {
            get { return creatorUserId; }
            set { creatorUserId = value; }
        }

        #endregion
	}
}
