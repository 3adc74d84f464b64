/*
 * Names a customer lookup list and ties it to a category by id; only the name is validated.
 */
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using std=System.Collections.Generic;
using FieldInfo=System.Reflection.FieldInfo;
using BindingFlags=System.Reflection.BindingFlags;
namespace Lanvoza.Common
{
	public class CustomerLookupListInfo
	{
		private int categoryId;
		private int cLListId;
		private string name;
		public CustomerLookupListInfo()
		{
		}
		public CustomerLookupListInfo(int categoryId, int cLListId, string name)
		{
			this.categoryId = categoryId;
			this.cLListId = cLListId;
			this.name = name;
		}
		public int CategoryId
		{
			get
			{
				return this.categoryId;
			}
			set
			{
				this.categoryId = value;
			}
		}
		public int CLListId
		{
			get
			{
				return this.cLListId;
			}
			set
			{
				this.cLListId = value;
			}
		}
		/// <summary>
		/// The name must be non-null and between 1 and 100 characters long. Unlike an item's value,
		/// an empty name fails; the message comes from the Resources entry named here.
		/// </summary>
		[StringLengthValidator(1, 100, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_CustomerLookupList_Name_StringLength"), NotNullValidator]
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
	}
}
