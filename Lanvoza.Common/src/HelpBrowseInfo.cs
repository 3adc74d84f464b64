/*
 * Combines a help item's fields with its category id and category name in one object that has no
 * validation attributes. Its full constructor sets every field, including IsShowFooter.
 */
using System;
namespace Lanvoza.Common
{
	/// <summary>
	/// 表Hishop_HelpBrowse的实体类
	/// </summary>
	public class HelpBrowseInfo
	{
        public HelpBrowseInfo() { }

        public HelpBrowseInfo(
            int categoryId,
            string name,
		    int helpId,
		    string title,
		    string description,
		    string content,
		    DateTime addedDate,
		    int userId,
            bool isShowFooter)
	    {
            this.categoryId = categoryId;
            this.name = name;
            this.helpId = helpId;
            this.title = title;
            this.description = description;
            this.content = content;
            this.addedDate = addedDate;
            this.userId = userId;
            this.isShowFooter = isShowFooter;
	    }
		#region Model
		private int categoryId;
		/// <summary>
		/// Holds the category name next to CategoryId; HelpInfo has no such field.
		/// </summary>
		private string name;
		private int helpId;
		private string title;
		private string description;
		private string content;
		private DateTime addedDate;
		private int userId;
        /// <summary>
        /// The explicit false equals the bool default, and only the full constructor or the setter
        /// changes it.
        /// </summary>
        private bool isShowFooter = false;
		public int CategoryId
		{
			set{ categoryId=value;}
			get{return categoryId;}
		}
        public string Name
        {
            set { name = value; }
            get { return name; }
        }
		public int HelpId
		{
			set{ helpId=value;}
			get{return helpId;}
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
        public bool IsShowFooter
        {
            set { isShowFooter = value; }
            get { return isShowFooter; }
        }
		#endregion Model
	}
}
