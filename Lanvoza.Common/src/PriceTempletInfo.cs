/*
 * Describes a price template: its number, a required name, an optional remark, whether a member
 * created it, the creating user, and another template number it applies. Two constructors cover a
 * full set of fields and the basic three. ApplyTempletId is set only through its property.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Common
{
    [Serializable]
	public class PriceTempletInfo
	{
        private int templetId;
        private string name;
        private string remark;
        private bool isMemberCreated;
        /// <summary>
        /// Null when no creating user is recorded. The three-argument constructor always leaves it
        /// null.
        /// </summary>
        private int? creatorUserId;
        /// <summary>
        /// No constructor assigns this field, so it stays null until its setter is called.
        /// </summary>
        private int? applyTempletId;

        public PriceTempletInfo() { }

        public PriceTempletInfo(int templetId, string name, string remark, bool isMemberCreated, int? creatorUserId)
        {
            this.templetId = templetId;
            this.name = name;
            this.remark = remark;
            this.isMemberCreated = isMemberCreated;
            this.creatorUserId = creatorUserId;
        }

        /// <summary>
        /// IsMemberCreated stays false and CreatorUserId stays null on this path.
        /// </summary>
        public PriceTempletInfo(int templetId, string name, string remark)
        {
            this.templetId = templetId;
            this.name = name;
            this.remark = remark;
        }

        public int TempletId
        {
            get { return templetId; }
            set { templetId = value; }
        }
       
        /// <summary>
        /// To pass validation, the name must be non-null and 1 to 50 characters long.
        /// </summary>
        [StringLengthValidator(1, 50, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_PriceTemplet_Name_StringLength")]
        [NotNullValidator]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Null passes validation; otherwise the remark may be empty or up to 500 characters.
        /// </summary>
        [ValidatorComposition(CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_PriceTemplet_Remark_StringLength")]
        [IgnoreNulls]
        [StringLengthValidator(0, 500)]
        public string Remark
        {
            get { return remark; }
            set { remark = value; }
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
        public int? ApplyTempletId
        {
            get { return applyTempletId; }
            set { applyTempletId = value; }
        }
	}
}
