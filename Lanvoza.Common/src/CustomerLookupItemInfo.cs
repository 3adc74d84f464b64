/*
 * Describes one item of a customer-defined lookup list: its list and item ids, its value text, an
 * optional image, and optional weight, stock and price figures. Enterprise Library validators on
 * the properties set the allowed ranges, and each failure message is looked up in Resources under
 * the names given. Nullable numbers let a figure be left unsupplied instead of being forced to
 * zero.
 */
using std=System.Collections.Generic;
using Lanvoza.SystemServices;
using IList=System.Collections.IList;
using FieldInfo=System.Reflection.FieldInfo;
using BindingFlags=System.Reflection.BindingFlags;
using DataRow=System.Data.DataRow;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
namespace Lanvoza.Common
{
	public class CustomerLookupItemInfo
	{
		private int cLListId;
		private int cLLItemId;
		private string itemValue;
		private string imageUrl;
		private int? weight;
		private int? stock;
		private decimal? costPrice;
		private decimal? marketPrice;
		private decimal? salePrice;
		public CustomerLookupItemInfo()
		{
		}
		/// <summary>
		/// Sets only the two ids; the value, image and numeric fields stay null.
		/// </summary>
		public CustomerLookupItemInfo(int cLListId, int cLLItemId)
		{
			this.cLListId = cLListId;
			this.CLLItemId = cLLItemId;
		}
		/// <summary>
		/// SalePrice has no parameter here and stays null; it is only set through its property.
		/// </summary>
		public CustomerLookupItemInfo(int cLListId, int cLLItemId, string itemValue, string imageUrl, int? weight, int? stock, decimal? costPrice, decimal? marketPrice)
		{
			this.cLListId = cLListId;
			this.cLLItemId = cLLItemId;
			this.itemValue = itemValue;
			this.imageUrl = imageUrl;
			this.weight = weight;
			this.stock = stock;
			this.costPrice = costPrice;
			this.marketPrice = marketPrice;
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
		public int CLLItemId
		{
			get
			{
				return this.cLLItemId;
			}
			set
			{
				this.cLLItemId = value;
			}
		}
		/// <summary>
		/// Must be non-null but may be empty, since lengths 0 to 100 pass. So "" is accepted, while
		/// a 101-character value fails.
		/// </summary>
		[NotNullValidator, StringLengthValidator(0, 100, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_CustomerLookupItem_ItemValue_StringLength")]
		public string ItemValue
		{
			get
			{
				return this.itemValue;
			}
			set
			{
				this.itemValue = value;
			}
		}
		/// <summary>
		/// The Or composition with IgnoreNulls lets a null URL pass; a non-null URL must be at most
		/// 255 characters.
		/// </summary>
		[Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(0, 255), Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_CustomerLookupItem_ImageUrl_StringLength")]
		public string ImageUrl
		{
			get
			{
				return this.imageUrl;
			}
			set
			{
				this.imageUrl = value;
			}
		}
		/// <summary>
		/// Null passes through IgnoreNulls; otherwise the value must lie between 0 and 2147483647
		/// inclusive, so 0 passes and -1 fails.
		/// </summary>
		[Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeValidator(0, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, 2147483647, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive), Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or), Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls(MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_CustomerLookupItem_Weight_Range")]
		public int? Weight
		{
			get
			{
				return this.weight;
			}
			set
			{
				this.weight = value;
			}
		}
		/// <summary>
		/// Same rule as Weight: either null or any value from 0 upward.
		/// </summary>
		[Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeValidator(0, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, 2147483647, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive), Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or), Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls(MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_CustomerLookupItem_Stock_Range")]
		public int? Stock
		{
			get
			{
				return this.stock;
			}
			set
			{
				this.stock = value;
			}
		}
		/// <summary>
		/// Only IgnoreNulls is attached, so a supplied price gets no range check.
		/// </summary>
		[Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls]
		public decimal? CostPrice
		{
			get
			{
				return this.costPrice;
			}
			set
			{
				this.costPrice = value;
			}
		}
		[Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls]
		public decimal? MarketPrice
		{
			get
			{
				return this.marketPrice;
			}
			set
			{
				this.marketPrice = value;
			}
		}
		/// <summary>
		/// Carries no validation attribute.
		/// </summary>
		public decimal? SalePrice
		{
			get
			{
				return this.salePrice;
			}
			set
			{
				this.salePrice = value;
			}
		}
	}
}
