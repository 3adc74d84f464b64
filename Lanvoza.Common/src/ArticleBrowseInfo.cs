/*
 * Combines an article's fields with its category id and category name in one object that has no
 * validation attributes. Its one parameter constructor fills every field except AddedDate.
 */
using System;

namespace Lanvoza.Common
{
	/// <summary>
	/// 表Hishop_ArticleBrowse的实体类
	/// </summary>
	public class ArticleBrowseInfo
	{
        public ArticleBrowseInfo() { }

        /// <summary>
        /// Takes no date, so AddedDate stays default(DateTime), which is DateTime.MinValue, until
        /// it is set through its property.
        /// </summary>
        public ArticleBrowseInfo(
            int? categoryId,
            string categoryName,
		    int articleId,
		    string title,
		    string description,
		    string content,            
		    int userId)
	    {
            this.categoryId = categoryId;
            this.categoryName = categoryName;
            this.articleId = articleId;
            this.title = title;
            this.description = description;
            this.content = content;            
            this.userId = userId;
	    }
		#region Model
		/// <summary>
		/// Nullable, unlike the category id in ArticleInfo, so null is a legal value here.
		/// </summary>
		private int? categoryId;
		private string categoryName;
		private int articleId;
		private string title;
		private string description;
		private string content;
		private DateTime addedDate;
		private int userId;
		public int? CategoryId
		{
			set{ categoryId=value;}
			get{return categoryId;}
		}

        public string CategoryName
        {
            set { categoryName = value; }
            get { return categoryName; }
        }
		public int ArticleId
		{
			set{ articleId=value;}
			get{return articleId;}
		}
		public string Title
		{
			set{ title=value;}
			get{return title;}
		}
		public string Description
		{
			set{ description=value;}
			get{return description;}
		}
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
		#endregion Model

	}
}
