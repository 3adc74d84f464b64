/*
 * Holds an article category: id, name, display order, icon path and description. Four constructors
 * set nothing, only the id, everything, or everything but the id. The Enterprise Library
 * attributes on Name, DisplaySequence, IconUrl and Description define what an instance must hold
 * to pass validation. The setters themselves accept any value.
 */
namespace Lanvoza.Common
{
	/// <summary>
	/// 表Hishop_ArticleCategory的实体类
	/// </summary>
	public class ArticleCategoryInfo
	{
        #region Model
        /// <summary>
        /// 文章分类Id
        /// </summary>
        private int categoryId;
        /// <summary>
        /// 文章分类名称
        /// </summary>
        private string name;
        /// <summary>
        /// 显示顺序
        /// </summary>
        private int displaySequence;
        /// <summary>
        /// 图片地址
        /// </summary>
        private string iconUrl;
        /// <summary>
        /// 描述
        /// </summary>
        private string description;
        /// <summary>
        /// 创建一个实体
        /// </summary>
        public ArticleCategoryInfo()
        { }

        /// <summary>
        /// 创建一个实体并设置它的Id
        /// </summary>
        public ArticleCategoryInfo(int categoryId)
        {
            // Only the id is set, so Name stays null and DisplaySequence stays 0; this instance
            // fails both of their rules until they are filled.
            this.categoryId = categoryId;
        }

        /// <summary>
        /// 创建一个实体并设置所有属性
        /// </summary>
        public ArticleCategoryInfo(int categoryId, string name, int displaySequence, string iconUrl, string description)
        {
            this.categoryId = categoryId;
            this.name = name;
            this.displaySequence = displaySequence;
            this.iconUrl = iconUrl;
            this.description = description;
        }

        /// <summary>
        /// 创建一个新的实体并设置必须的属性
        /// </summary>
        public ArticleCategoryInfo(string name, int displaySequence, string iconUrl, string description)
        {
            // Takes no id, so CategoryId stays 0 while the other four fields come from the
            // arguments.
            this.name = name;
            this.displaySequence = displaySequence;
            this.iconUrl = iconUrl;
            this.description = description;
        }

        public int CategoryId
        {
            set { categoryId = value; }
            get { return categoryId; }
        }
        /// <summary>
        /// Both rules apply together: the name must be non-null and 1 to 100 characters long.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 100, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_ArticleCategory_Name_StringLength")]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.NotNullValidator]
        public string Name
        {
            set { name = value; }
            get { return name; }
        }
        /// <summary>
        /// The lower bound is 1 inclusive, so the default of 0 fails and 1 is the smallest accepted
        /// value.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeValidator(1, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, 2147483647, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_ArticleCategory_DisplaySequence_Error")]
        public int DisplaySequence
        {
            set { displaySequence = value; }
            get { return displaySequence; }
        }
        /// <summary>
        /// The Or composition with nulls ignored means IconUrl passes when it is null, empty, or 5
        /// to 255 characters long. For example, "a.gif" (5 characters) passes, while "a.gi" (4)
        /// fails with the IconUrl message.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(5, 255)]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(0)]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_ArticleCategory_IconUrl_StringLength")]
        public string IconUrl
        {
            set { iconUrl = value; }
            get { return iconUrl; }
        }
        /// <summary>
        /// Same Or pattern with a 1-to-1000 range: null, empty, or up to 1000 characters pass, and
        /// only longer text fails.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 1000)]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_ArticleCategory_Description_StringLength")]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(0)]
        public string Description
        {
            set { description = value; }
            get { return description; }
        }
        #endregion Model
	}
}
