/*
 * Holds one help article: category id, id, title, description, body, publish time, author user id
 * and a footer flag. Its constructors set nothing, only the id, everything, or everything but the
 * id. Validation attributes give the rules for CategoryId, Title, Description and Content. They
 * apply only when the Enterprise Library validator runs on an instance.
 */
using System;

namespace Lanvoza.Common
{
	/// <summary>
	/// 表Hishop_Help的实体类
	/// </summary>
	public class HelpInfo
    {
        private int categoryId;
        private int helpId;
        private string title;
        private string description;
        private string content;
        private DateTime addedDate;
        private int userId;
        /// <summary>
        /// The explicit false equals the bool default, and only the two full constructors or the
        /// setter change it.
        /// </summary>
        private bool isShowFooter = false;

        #region Model

        public HelpInfo() { }

        public HelpInfo(int helpId)
        {
            // Goes through the HelpId setter, which only stores the value, so this matches a field
            // assignment. CategoryId stays 0 and fails its range rule until it is set.
            this.HelpId = helpId;
        }

        public HelpInfo(
            int categoryId,
		    int helpId,
		    string title,
		    string description,
		    string content,
		    DateTime addedDate,
		    int userId,
            bool isShowFooter)
	    {
            this.categoryId = categoryId;
            this.helpId = helpId;
            this.title = title;
            this.description = description;
            this.content = content;
            this.addedDate = addedDate;
            this.userId = userId;
            this.isShowFooter = isShowFooter;
	    }

        /// <summary>
        /// Takes no id, so HelpId stays 0 while the other fields come from the arguments.
        /// </summary>
        public HelpInfo
            (
                int categoryId,
                string title,
                string description,
                string content,
                DateTime addedDate,
                int userId,
                bool isShowFooter
            )
        {
            this.categoryId = categoryId;
            this.title = title;
            this.description = description;
            this.content = content;
            this.addedDate = addedDate;
            this.userId = userId;
            this.isShowFooter = isShowFooter;
        }

        /// <summary>
        /// CategoryId must be 1 to 2147483647 inclusive, so 0, the default, fails.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeValidator(1, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, 2147483647, Microsoft.Practices.EnterpriseLibrary.Validation.Validators.RangeBoundaryType.Inclusive, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Help_CategoryId_Error")]
        public int CategoryId
		{
			set{ categoryId=value;}
			get{return categoryId;}
		}
		public int HelpId
		{
			set{ helpId=value;}
			get{return helpId;}
		}
        /// <summary>
        /// Both rules apply together: the title must be non-null and 1 to 200 characters long.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 200, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Help_Title_StringLength")]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.NotNullValidator]
        public string Title
		{
			set{ title=value;}
			get{return title;}
		}
        /// <summary>
        /// With Or and nulls ignored, Description may be null, empty, or 1 to 1000 characters long.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(0)]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 1000)]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.IgnoreNulls]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.ValidatorComposition(Microsoft.Practices.EnterpriseLibrary.Validation.CompositionType.Or, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Help_Description_StringLength")]
        public string Description
		{
			set{ description=value;}
			get{return description;}
		}
        /// <summary>
        /// Only null fails here, so an empty body passes.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.NotNullValidator(MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Help_Content_NotNull")]
        public string Content
		{
			set{ content=value;}
			get{return content;}
		}
		public DateTime AddedDate
		{
			set{ addedDate=value;}
			get{return addedDate;}
		}
		public int UserId
		{
			set{ userId=value;}
			get{return userId;}
		}
        public bool IsShowFooter
        {
            set { isShowFooter = value; }
            get { return isShowFooter; }
        }
        #endregion Model

	}
}
