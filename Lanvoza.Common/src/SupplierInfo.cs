/*
 * Holds a supplier's id, name, phone numbers, address, remark and contact person. Name must be
 * non-null and 1 to 100 characters long. Each optional text field follows the same rule:
 * IgnoreNulls lets null pass, and otherwise an Or composition accepts either the
 * StringLengthValidator(0) rule or a 1 to N length rule. The composition reports one resource
 * message per field. The constructors allow four ways to build a supplier: empty, id only, every
 * field but the id, or every field.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
namespace Lanvoza.Common
{
	public class SupplierInfo
	{
		private int supplierId;
		private string name;
		private string telPhone;
		private string cellPhone;
		private string address;
		private string remark;
		private string contact;
		public int SupplierId
		{
			get
			{
				return this.supplierId;
			}
			set
			{
				this.supplierId = value;
			}
		}
		[NotNullValidator, StringLengthValidator(1, 100, MessageTemplateResourceName = "IDS_Validation_Supplier_Name_StringLength", MessageTemplateResourceType = typeof(Resources))]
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
		/// <summary>
		/// A null phone passes; otherwise the value must satisfy StringLengthValidator(0) or be 1
		/// to 20 characters long, so a 21-character number fails.
		/// </summary>
		[IgnoreNulls, ValidatorComposition(CompositionType.Or, MessageTemplateResourceName = "IDS_Validation_Supplier_TelPhone_StringLength", MessageTemplateResourceType = typeof(Resources)), StringLengthValidator(0), StringLengthValidator(1, 20)]
		public string TelPhone
		{
			get
			{
				return this.telPhone;
			}
			set
			{
				this.telPhone = value;
			}
		}
		/// <summary>
		/// Follows the same null-or-length rule as TelPhone, with the same limit of 20 characters.
		/// </summary>
		[IgnoreNulls, ValidatorComposition(CompositionType.Or, MessageTemplateResourceName = "IDS_Validation_Supplier_CellPhone_StringLength", MessageTemplateResourceType = typeof(Resources)), StringLengthValidator(0), StringLengthValidator(1, 20)]
		public string CellPhone
		{
			get
			{
				return this.cellPhone;
			}
			set
			{
				this.cellPhone = value;
			}
		}
		/// <summary>
		/// Follows the same rule with a 500-character limit, so a 501-character address fails.
		/// </summary>
		[IgnoreNulls, ValidatorComposition(CompositionType.Or, MessageTemplateResourceName = "IDS_Validation_Supplier_Address_StringLength", MessageTemplateResourceType = typeof(Resources)), StringLengthValidator(0), StringLengthValidator(1, 500)]
		public string Address
		{
			get
			{
				return this.address;
			}
			set
			{
				this.address = value;
			}
		}
		/// <summary>
		/// Follows the same rule with a 1000-character limit.
		/// </summary>
		[IgnoreNulls, ValidatorComposition(CompositionType.Or, MessageTemplateResourceName = "IDS_Validation_Supplier_Remark_StringLength", MessageTemplateResourceType = typeof(Resources)), StringLengthValidator(0), StringLengthValidator(1, 1000)]
		public string Remark
		{
			get
			{
				return this.remark;
			}
			set
			{
				this.remark = value;
			}
		}
		/// <summary>
		/// Follows the same rule with a 50-character limit.
		/// </summary>
		[IgnoreNulls, ValidatorComposition(CompositionType.Or, MessageTemplateResourceName = "IDS_Validation_Supplier_Contact_StringLength", MessageTemplateResourceType = typeof(Resources)), StringLengthValidator(0), StringLengthValidator(1, 50)]
		public string Contact
		{
			get
			{
				return this.contact;
			}
			set
			{
				this.contact = value;
			}
		}
		public SupplierInfo()
		{
		}
		/// <summary>
		/// Sets only the id; every text field stays null, which the IgnoreNulls fields accept but
		/// Name does not.
		/// </summary>
		public SupplierInfo(int supplierId)
		{
			this.supplierId = supplierId;
		}
		/// <summary>
		/// Leaves supplierId at 0, since this constructor does not assign it.
		/// </summary>
		public SupplierInfo(string name, string telPhone, string cellPhone, string address, string remark, string contact)
		{
			this.name = name;
			this.telPhone = telPhone;
			this.cellPhone = cellPhone;
			this.address = address;
			this.remark = remark;
			this.contact = contact;
		}
		public SupplierInfo(int supplierId, string name, string telPhone, string cellPhone, string address, string remark, string contact)
		{
			this.supplierId = supplierId;
			this.name = name;
			this.telPhone = telPhone;
			this.cellPhone = cellPhone;
			this.address = address;
			this.remark = remark;
			this.contact = contact;
		}
	}
}
