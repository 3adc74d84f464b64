/*
 * Holds one article with its category id, title, description, body, publish time, author user id
 * and a category name. Three parameter constructors cover all fields, all but the id, and all but
 * the date. None of them sets CategoryName, which only its property fills. Validation attributes
 * give the rules for CategoryId, Title, Description and Content; they apply only when the
 * Enterprise Library validator runs.
 */
using System;

namespace Lanvoza.Common
{
	/// <summary>
	/// 表Hishop_Article的实体类
	/// </summary>
	public class ArticleInfo
	{
        /// <summary>
        /// 创建一个实体
        /// </summary>
        public ArticleInfo() { }

        /// <summary>
        /// 设置它的Id
        /// </summary>
        public ArticleInfo(int articleId)
		{
			// Sets only the id, so CategoryId stays 0 and fails its range rule until it is
			// assigned.
			this.articleId = articleId;
		}

        /// <summary>
        /// 创建一个实体并设置所有属性
        /// </summary>
        public ArticleInfo
            (
                int categoryId, 
                int articleId, 
                string title, 
                string description, 
                string content, 
                DateTime addedDate, 
                int userId
            )
        {
            // Every field except CategoryName is taken from the arguments.
            this.categoryId = categoryId;
            this.articleId = articleId;
            this.title = title;
            this.description = description;
            this.content = content;
            this.addedDate = addedDate;
            this.userId = userId;
        }

        /// <summary>
        /// 创建一个实体并设置其必须的属性
        /// </summary>
        public ArticleInfo
            (
                int categoryId,                
                string title,                
                string description,
                string content,
                DateTime addedDate,
                int userId
            )
        {
            // Takes no article id, so ArticleId stays 0 while the other fields except CategoryName
            // are set.
            this.categoryId = categoryId;            
            this.title = title;            
            this.description = description;
            this.content = content;
            this.addedDate = addedDate;
            this.userId = userId;
        }

        /// <summary>
        /// 创建一个实体并设置其必须的属性
        /// </summary>
        public ArticleInfo
            (
                int categoryId,
                int articleId,
                string title,
                string description,
                string content,                
                int userId
            )
        {
            // Takes no date, so AddedDate keeps DateTime.MinValue. This form and the full one both
            // start with two ints, so callers must keep categoryId before articleId.
            this.categoryId = categoryId;
            this.articleId = articleId;
            this.title = title;
            this.description = description;
            this.content = content;            
            this.userId = userId;
        }

        #region Model
        private int categoryId;
		private int articleId;
        private string title;
        private string description;
		private string content;
		private System.DateTime addedDate;
		private int userId;
        /// <summary>
        /// No constructor sets this and it carries no validation.
        /// </summary>
        private string categoryName;
        /// <summary>
        /// The range is 1 to 2147483647 inclusive, so an article must name a category id of at
        /// least 1; 0 or a negative value fails.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeValidator(1, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, 2147483647, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Article_CategoryId_Error")]
        public int CategoryId
		{
			set{ categoryId=value;}
			get{return categoryId;}
		}
		public int ArticleId
		{
			set{ articleId=value;}
			get{return articleId;}
		}
        /// <summary>
        /// Both rules apply together: the title must be non-null and 1 to 200 characters long.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.NotNullValidator]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 200, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Article_Title_StringLength")]
        public string Title
		{
			set{ title=value;}
			get{return title;}
		}
        /// <summary>
        /// The Or composition with nulls ignored lets Description pass when it is null, empty, or 1
        /// to 1000 characters long, so only text over 1000 characters fails.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 1000)]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Article_Description_StringLength")]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(0)]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls]
        public string Description
		{
			set{ description=value;}
			get{return description;}
		}
        /// <summary>
        /// Only null is rejected here, so an empty body passes, unlike the title.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.NotNullValidator(MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Article_Content_NotNull")]
        public string Content
		{
			set{ content=value;}
			get{return content;}
		}
		public System.DateTime AddedDate
		{
			set{ addedDate=value;}
			get{return addedDate;}
		}
		public int UserId
		{
			set{ userId=value;}
			get{return userId;}
		}
        public string CategoryName
        {
            set { categoryName = value; }
            get { return categoryName; }
        }
		#endregion Model
	}
}
