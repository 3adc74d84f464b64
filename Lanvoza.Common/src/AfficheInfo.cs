/*
 * Holds one announcement: id, title, body, publish time and publishing user, with Enterprise
 * Library validation attributes on the title and body. The setters store whatever they are given.
 * The length and null rules only take effect when that library's validator is run against an
 * instance. The constructor without an id sets the other four fields and leaves AfficheId at 0.
 */
using System;

namespace Lanvoza.Common
{
	/// <summary>
	/// 表Hishop_Affiche的实体类
	/// </summary>
	public class AfficheInfo
	{
		#region Model
		/// <summary>
		/// 公告Id
		/// </summary>
		private int afficheId;
		/// <summary>
		/// 公告标题
		/// </summary>
		private string title;
		/// <summary>
		/// 公告内容
		/// </summary>
		private string content;
		/// <summary>
		/// 发布时间
		/// </summary>
		private System.DateTime addedDate;
		/// <summary>
		/// 发布者
		/// </summary>
		private System.Int32 userId;
		/// <summary>
		/// 创建一个实体
		/// </summary>
		public AfficheInfo()
		{
		}

		/// <summary>
		/// 创建一个实体并设置其ID
		/// </summary>
		public AfficheInfo(int afficheId)
		{
			// Only the id is set, so title and content stay null and this instance fails both
			// string rules until they are filled.
			this.afficheId = afficheId;
		}

        /// <summary>
        /// 创建一个实体，并设置其基本属性
        /// </summary>
        public AfficheInfo(int afficheId, string title, string content, DateTime addedDate, int userId)
        {
            this.afficheId = afficheId;
            this.title = title;
            this.content = content;
            this.addedDate = addedDate;
            this.userId = userId;
        }

        /// <summary>
        /// 创建一个实体，其中必须的属性
        /// </summary>
        public AfficheInfo(string title, string content, DateTime addedDate, int userId)
        {
            this.title = title;
            this.content = content;
            this.addedDate = addedDate;
            this.userId = userId;
        }

		public System.Int32 AfficheId
		{
			set{ afficheId=value;}
			get{return afficheId;}
		}

        /// <summary>
        /// Both attributes apply together: null fails, and a title must be 1 to 200 characters
        /// long, so an empty string fails and so does a 201-character one.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 200, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Affiche_Title_StringLength")]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.NotNullValidator]
        public System.String Title
		{
			set{ title=value;}
			get{return title;}
		}
        /// <summary>
        /// The upper bound is int's maximum, so this length rule only rejects empty text; together
        /// with the not-null rule, content must have at least one character.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.StringLengthValidator(1, 2147483647, MessageTemplateResourceType = typeof(Resources), MessageTemplateResourceName = "IDS_Validation_Affiche_Content_NotNull")]
        [Microsoft.Practices.EnterpriseLibrary.Validation.Validators.NotNullValidator]
        public System.String Content
		{
			set{ content=value;}
			get{return content;}
		}
		public System.DateTime AddedDate
		{
			set{ addedDate=value;}
			get{return addedDate;}
		}
		public System.Int32 UserId
		{
			set{ userId=value;}
			get{return userId;}
		}
		#endregion
	}
}
