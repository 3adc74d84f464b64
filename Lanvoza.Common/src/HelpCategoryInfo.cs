/*
 * Holds a help category: nullable id, name, display order, icon path, index character, description
 * and a footer flag. The full constructor assigns through the properties, not the fields, which
 * has the same effect because each setter only stores its value. Enterprise Library attributes
 * give the rules for the name, display order, icon path, index character and description. Those
 * rules are checked only when that library validates an instance.
 */
namespace Lanvoza.Common
{
	/// <summary>
	/// 表Hishop_HelpCategory的实体类
	/// </summary>
	public class HelpCategoryInfo
	{
        public HelpCategoryInfo() { }

        /// <summary>
        /// The id is nullable, so null is accepted here. The other fields keep their defaults,
        /// including DisplaySequence at 0, which fails its range rule.
        /// </summary>
        public HelpCategoryInfo(int? categoryId)
        {
            this.categoryId = categoryId;
        }

        public HelpCategoryInfo(
            int? categoryId,
	        string name,
	        int displaySequence,
         string iconUrl,
         string indexChar,
	        string description,
        bool isShowFooter
            )
	    {
            CategoryId = categoryId;
            Name = name;
            DisplaySequence = displaySequence;
            IconUrl = iconUrl;
            IndexChar = indexChar;
            Description = description;
            IsShowFooter = isShowFooter;

	    }

		#region Model

		private int? categoryId;
		private string name;
		private int displaySequence;
		private string iconUrl;
		private string indexChar;
		private string description;
        private bool isShowFooter;

		public int? CategoryId
		{
			set{ categoryId=value;}
			get{return categoryId;}
		}
        /// <summary>
        /// Both rules apply together: the name must be non-null and 1 to 100 characters long.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 100, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_HelpCategory_Name_StringLength")]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.NotNullValidator]
        public string Name
		{
			set{ name=value;}
			get{return name;}
		}
        /// <summary>
        /// The lower bound is 1, so the default 0 fails; a category built with only an id must set
        /// this before it validates.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeValidator(1, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, 2147483647, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_HelpCategory_DisplaySequence_Error")]
        public int DisplaySequence
		{
			set{ displaySequence=value;}
			get{return displaySequence;}
		}
        /// <summary>
        /// The Or composition with nulls ignored lets IconUrl pass when it is null, empty, or 5 to
        /// 255 characters long.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(0)]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(5, 255)]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_HelpCategory_IconUrl_StringLength")]
        public string IconUrl
		{
			set{ iconUrl=value;}
			get{return iconUrl;}
		}

        /// <summary>
        /// A StringLengthValidator given a single number sets only an upper bound. Combined with
        /// Or, the index value therefore passes when it is null or at most one character long, and
        /// "AB" fails with the IndexChar message.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1)]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(0)]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_HelpCategory_IndexChar_StringLength")]
        public string IndexChar
        {
            set { indexChar = value; }
            get { return indexChar; }
        }
        /// <summary>
        /// Null, empty, or 1 to 1000 characters pass, and longer text fails.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(0)]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 1000)]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_HelpCategory_Description_StringLength")]
        public string Description
		{
			set{ description=value;}
			get{return description;}
		}
        public bool IsShowFooter
	    {
            set { isShowFooter = value; }
            get { return isShowFooter; }
	    }

		#endregion Model
	}
}
