/*
 * Stores one category's fields in a serializable object, with Enterprise Library validation
 * attributes setting the allowed lengths and ranges for the properties they mark. Nearly every
 * member just stores and returns its field. TopCategoryId is the only derived value, and it works
 * out the root category from Depth and Path.
 */
using System;
namespace Lanvoza.Common
{
	[Serializable]
	public class CategoryInfo
	{
		private int categoryId;
		private string name;
		private int displaySequence;
		private string iconUrl;
		private string indexChar;
		private string meta_Description;
		private string meta_Keywords;
		private string description;
		private string notes;
		private int? parentCategoryId;
		/// <summary>
		/// Depth and Path are stored as given and are never checked against each other.
		/// TopCategoryId relies on them agreeing: it treats Depth 1 as a root and reads the root id
		/// from the start of Path.
		/// </summary>
		private int depth;
		private string path;
		private bool displayRecommend;
		private bool displayLatest;
		private bool displayHotsale;
		private bool displaySpecial;
		/// <summary>
		/// No constructor sets this field, so it stays null until the property is assigned.
		/// </summary>
		private string rewriteName;
		public CategoryInfo()
		{
		}
		/// <summary>
		/// Sets only the id. Every other field keeps its default: null strings and parent, zero
		/// depth and sequence, and false flags.
		/// </summary>
		public CategoryInfo(int categoryId)
		{
			this.categoryId = categoryId;
		}
		/// <summary>
		/// Copies each argument as given, with no validation. The validator attributes take effect
		/// only when a validator is run on the object.
		/// </summary>
		public CategoryInfo(int categoryId, string name, int displaySequence, string iconUrl, string indexChar, string meta_Description, string meta_Keywords, string description, string notes, int? parentCategoryId, int depth, string path, bool displayRecommend, bool displayLatest, bool displayHotsale, bool displaySpecial)
		{
			this.categoryId = categoryId;
			this.name = name;
			this.displaySequence = displaySequence;
			this.iconUrl = iconUrl;
			this.indexChar = indexChar;
			this.meta_Description = meta_Description;
			this.meta_Keywords = meta_Keywords;
			this.description = description;
			this.notes = notes;
			this.parentCategoryId = parentCategoryId;
			this.depth = depth;
			this.path = path;
			this.displayRecommend = displayRecommend;
			this.displayLatest = displayLatest;
			this.displayHotsale = displayHotsale;
			this.displaySpecial = displaySpecial;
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
		/// <summary>
		/// Name must be non-null and 1 to 100 characters long. A failing check takes its message
		/// from the named resource.
		/// </summary>
		[Microsoft.Practices.EnterpriseLibrary.Validation.Validators.NotNullValidator, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 100, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Category_Name_StringLength")]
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
		/// The inclusive range 1 to Int32.MaxValue makes 0, the default of an unset field, fail
		/// validation, as do negative values.
		/// </summary>
		[Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeValidator(1, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, 2147483647, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Category_DisplaySequence_NotNull")]
		public int DisplaySequence
		{
			get
			{
				return this.displaySequence;
			}
			set
			{
				this.displaySequence = value;
			}
		}
		/// <summary>
		/// The Or composition passes when either length validator passes. The one-argument
		/// StringLengthValidator(0) accepts only an empty string, and the other accepts 5 to 255
		/// characters. So an empty URL passes and a 3-character one fails. IgnoreNulls lets null
		/// skip validation.
		/// </summary>
		[Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(5, 255), Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Category_IconUrl_StringLength"), Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(0)]
		public string IconUrl
		{
			get
			{
				return this.iconUrl;
			}
			set
			{
				this.iconUrl = value;
			}
		}
		public string IndexChar
		{
			get
			{
				return this.indexChar;
			}
			set
			{
				this.indexChar = value;
			}
		}
		/// <summary>
		/// Same pattern as IconUrl: null, empty, or 1 to 1000 characters all pass.
		/// </summary>
		[Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Category_Meta_Description_StringLength"), Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 1000), Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(0)]
		public string Meta_Description
		{
			get
			{
				return this.meta_Description;
			}
			set
			{
				this.meta_Description = value;
			}
		}
		/// <summary>
		/// Same rule as Meta_Description: null, empty, or up to 1000 characters.
		/// </summary>
		[Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 1000), Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Category_Meta_Keywords_StringLength"), Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(0)]
		public string Meta_Keywords
		{
			get
			{
				return this.meta_Keywords;
			}
			set
			{
				this.meta_Keywords = value;
			}
		}
		/// <summary>
		/// Same rule again: null, empty, or up to 1000 characters.
		/// </summary>
		[Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Category_Description_StringLength"), Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 1000), Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(0), Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls]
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
		public string Notes
		{
			get
			{
				return this.notes;
			}
			set
			{
				this.notes = value;
			}
		}
		public int? ParentCategoryId
		{
			get
			{
				return this.parentCategoryId;
			}
			set
			{
				this.parentCategoryId = value;
			}
		}
		public int Depth
		{
			get
			{
				return this.depth;
			}
			set
			{
				this.depth = value;
			}
		}
		public string Path
		{
			get
			{
				return this.path;
			}
			set
			{
				this.path = value;
			}
		}
		public bool DisplayRecommend
		{
			get
			{
				return this.displayRecommend;
			}
			set
			{
				this.displayRecommend = value;
			}
		}
		public bool DisplayLatest
		{
			get
			{
				return this.displayLatest;
			}
			set
			{
				this.displayLatest = value;
			}
		}
		public bool DisplayHotsale
		{
			get
			{
				return this.displayHotsale;
			}
			set
			{
				this.displayHotsale = value;
			}
		}
		public bool DisplaySpecial
		{
			get
			{
				return this.displaySpecial;
			}
			set
			{
				this.displaySpecial = value;
			}
		}
		public string RewriteName
		{
			get
			{
				return this.rewriteName;
			}
			set
			{
				this.rewriteName = value;
			}
		}
		/// <summary>
		/// Depth 1 marks the category as its own root, so it returns its own id without reading
		/// Path.
		/// </summary>
		public int TopCategoryId
		{
			get
			{
				if (this.Depth == 1)
				{
					return this.CategoryId;
				}
				// A null or empty Path with any Depth other than 1 returns 0 instead of throwing.
				if (string.IsNullOrEmpty(this.Path))
				{
					return 0;
				}
				// Turning '|' into ',' and appending a comma means IndexOf always finds a comma,
				// so single-segment paths work too. For example, "3|17|42" becomes "3,17,42," and
				// yields 3, and "5" becomes "5," and yields 5.
				string commaPath = this.Path.Replace('|', ',') + ",";
				if (string.IsNullOrEmpty(commaPath))
				{
					return 0;
				}
				// int.Parse throws if the first segment is not an integer. For example, "|3|17"
				// becomes ",3,17,", the substring before the first comma is empty, and parsing it
				// fails.
				return int.Parse(commaPath.Substring(0, commaPath.IndexOf(",")));
			}
		}
	}
}
