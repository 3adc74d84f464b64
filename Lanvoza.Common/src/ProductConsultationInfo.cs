/*
 * Holds one product question: who asked, when, the question text and e-mail, and an optional reply
 * with its date and replying user. The validation attributes apply only when the object is
 * validated with the named rule set, so validating with the default rule set checks none of them.
 */
namespace Lanvoza.Common
{
    using System;
    using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

    /// <summary>
    /// A question a customer asked about a product, and the shop's reply. The storefront's question
    /// form validates it with the rule set "RulesetProductConsultation".
    /// </summary>
    [Serializable]
    public class ProductConsultationInfo
    {
        private int consultationId;
        private int productId;
        private int userId;
        private string userName;
        private string consultationText;
        private DateTime consultationDate;
        private string userEmail;
        private string replyText;
        private DateTime? replyDate;
        private int? replyUserId;

        public int ConsultationId
        {
            get { return this.consultationId; }
            set { this.consultationId = value; }
        }

        public int ProductId
        {
            get { return this.productId; }
            set { this.productId = value; }
        }

        public int UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }

        /// <summary>
        /// Requires 1 to 50 characters, so an empty name fails.
        /// </summary>
        [StringLengthValidator(1, 50, Ruleset = "RulesetProductConsultation", MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_ProductConsultation_UserName_StringLength")]
        public string UserName
        {
            get { return this.userName; }
            set { this.userName = value; }
        }

        /// <summary>
        /// An empty question fails, and so does one of 301 characters.
        /// </summary>
        [StringLengthValidator(1, 300, Ruleset = "RulesetProductConsultation", MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_ProductConsultation_ConsultationText_StringLength")]
        public string ConsultationText
        {
            get { return this.consultationText; }
            set { this.consultationText = value; }
        }

        public DateTime ConsultationDate
        {
            get { return this.consultationDate; }
            set { this.consultationDate = value; }
        }

        [RegexValidator("^([a-zA-Z\\.0-9_-])+@([a-zA-Z0-9_-])+((\\.[a-zA-Z0-9_-]{2,4}){1,2})$", Ruleset = "RulesetProductConsultation", MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_ProductConsultation_UserEmail_Error")]
        [StringLengthValidator(1, 256, Ruleset = "RulesetProductConsultation", MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_ProductConsultation_UserEmail_StringLength")]
        public string UserEmail
        {
            get { return this.userEmail; }
            set { this.userEmail = value; }
        }

        public string ReplyText
        {
            get { return this.replyText; }
            set { this.replyText = value; }
        }

        /// <summary>
        /// ReplyDate and ReplyUserId are both nullable, so a consultation with no reply can be
        /// stored; nothing here keeps either of them in step with ReplyText.
        /// </summary>
        public DateTime? ReplyDate
        {
            get { return this.replyDate; }
            set { this.replyDate = value; }
        }

        public int? ReplyUserId
        {
            get { return this.replyUserId; }
            set { this.replyUserId = value; }
        }
    }
}
