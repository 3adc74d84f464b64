/*
 * Holds a brand's id, name, logo, company link and description, with Enterprise Library validation
 * attached to the name only.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
namespace Lanvoza.Common
{
	public class BrandCategoryInfo
	{
		private int brandId;
		private string brandName;
		private string logo;
		private string companyUrl;
		private string description;
		public BrandCategoryInfo(int brandId, string brandName, string logo, string companyUrl, string description)
		{
			this.brandId = brandId;
			this.brandName = brandName;
			this.logo = logo;
			this.companyUrl = companyUrl;
			this.description = description;
		}
		/// <summary>
		/// Leaves every field at zero or null, so BrandName fails validation until it is set.
		/// </summary>
		public BrandCategoryInfo()
		{
		}
		public int BrandId
		{
			get
			{
				return this.brandId;
			}
			set
			{
				this.brandId = value;
			}
		}
		/// <summary>
		/// These checks run only when validating under the "RuleSetBrand" ruleset. The name must be
		/// non-null and 1 to 64 characters long, so "" fails and a 64-character name passes; the
		/// failure message comes from the Resources entry named here.
		/// </summary>
		[NotNullValidator(Ruleset = "RuleSetBrand"), StringLengthValidator(1, 64, Ruleset = "RuleSetBrand", MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_BrandCategory_Name_StringLength")]
		public string BrandName
		{
			get
			{
				return this.brandName;
			}
			set
			{
				this.brandName = value;
			}
		}
		public string Logo
		{
			get
			{
				return this.logo;
			}
			set
			{
				this.logo = value;
			}
		}
		public string CompanyUrl
		{
			get
			{
				return this.companyUrl;
			}
			set
			{
				this.companyUrl = value;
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
	}
}
