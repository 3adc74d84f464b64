/*
 * A Serializable named relation type used to group related products. A validator requires the Name
 * to be non-null and between 1 and 100 characters long.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Lanvoza.Common
{
    [Serializable]
	public class RelatedTypeInfo
	{
		private int relatedTypeId;
		private string name;
	
		public int RelatedTypeId
		{
			get
			{
				return this.relatedTypeId;
			}
			set
			{
				this.relatedTypeId = value;
			}
		}
		[NotNullValidator, StringLengthValidator(1, 100, MessageTemplateResourceName = "IDS_Validation_RelatedType_Name_StringLength", MessageTemplateResourceType = typeof(Resources))]
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
			}
		}

		public RelatedTypeInfo()
		{
		}
		public RelatedTypeInfo(int relatedTypeId, string name)
		{
			this.relatedTypeId = relatedTypeId;
			this.name = name;
		}
	}
}
