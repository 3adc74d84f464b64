/*
 * Serves as the shared, Serializable base for DiscountInfo, FeeFreeInfo, GiveInfo and PresentInfo,
 * holding the id, name, type, description, start time and closing time of a sales activity. It has
 * only the implicit default constructor, so subclasses fill these fields through the public
 * setters.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
namespace Lanvoza.Common
{
	[Serializable]
	public class PromoteSalesInfo
	{
		private int activityId;
		private string name;
		private PromoteType promoteType;
		private string description;
		private DateTime startTime;
		private DateTime closingTime;
		public int ActivityId
		{
			get
			{
				return this.activityId;
			}
			set
			{
				this.activityId = value;
			}
		}
		/// <summary>
		/// A validator rejects a null name and any length outside 1 to 100 characters, reporting
		/// the named resource message.
		/// </summary>
		[StringLengthValidator(1, 100, MessageTemplateResourceName = "IDS_Validation_PromoteSales_Name_StringLength", MessageTemplateResourceType = typeof(Resources)), NotNullValidator]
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
		public PromoteType PromoteType
		{
			get
			{
				return this.promoteType;
			}
			set
			{
				this.promoteType = value;
			}
		}
		public string Description
		{
			get
			{
				return this.description;
			}
			set
			{
				this.description = value;
			}
		}
		public DateTime StartTime
		{
			get
			{
				return this.startTime;
			}
			set
			{
				this.startTime = value;
			}
		}
		public DateTime ClosingTime
		{
			get
			{
				return this.closingTime;
			}
			set
			{
				this.closingTime = value;
			}
		}
	}
}
