/*
 * Literals for an article's content, description, time and title, each pinned to a constant TagID
 * whose ID setter ignores assignments. Content, description and title render whatever Text they
 * are given. The time literal formats AddedDate itself when rendering.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// 文章内容
	/// </summary>
	public class Common_Article_Content : Literal
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "lit_Common_Article_Content";

		public Common_Article_Content()
		{
			base.ID = TagID;
		}

		public override string ID { get { return base.ID; } set { } }
	}

	/// <summary>
	/// 文章简介
	/// </summary>
	public class Common_Article_Description : Literal
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "lit_Common_Article_Description";

		public Common_Article_Description()
		{
			base.ID = TagID;
		}

		public override string ID { get { return base.ID; } set { } }
	}

	/// <summary>
	/// 文章添加时间
	/// </summary>
	public class Common_Article_Time : Literal
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "lit_Common_Article_Time";

		public Common_Article_Time()
		{
			base.ID = TagID;
		}

		public override string ID { get { return base.ID; } set { } }

		protected override void Render(HtmlTextWriter writer)
		{
			// The format is the site's date format, followed by a space and the site's time format
			// when ShowTime is true.
			string format = HiContext.Current.SiteSettings.DateFormat;
			if (this.ShowTime)
			{
				format += " " + HiContext.Current.SiteSettings.TimeFormat;
			}
			// Any Text set on this control is replaced; an AddedDate that was never assigned
			// renders as DateTime's default value.
			this.Text = this.AddedDate.ToString(format);

			base.Render(writer);
		}


		private DateTime addedDate;
		public DateTime AddedDate
		{
			get { return this.addedDate; }
			set { this.addedDate = value; }
		}

		private bool showTime;

		public bool ShowTime
		{
			get { return this.showTime; }
			set { this.showTime = value; }
		}
	}

	/// <summary>
	/// 文章标题
	/// </summary>
	public class Common_Article_Title : Literal
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "lit_Common_Article_Title";

		public Common_Article_Title()
		{
			base.ID = TagID;
		}

		public override string ID { get { return base.ID; } set { } }
	}
}
