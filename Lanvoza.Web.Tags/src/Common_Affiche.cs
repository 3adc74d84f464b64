/*
 * Three literals for an announcement's content, time and title, each pinned to a constant TagID.
 * Content and title render whatever Text they are given. The time literal builds its own Text at
 * render time from AddedDate and the site's date format, adding the time format when asked.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
	/// <summary>
	/// 公告内容
	/// </summary>
	public class Common_Affiche_Content : Literal
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "lit_Common_Affiche_Content";

		public Common_Affiche_Content()
		{
			base.ID = TagID;
		}

		public override string ID { get { return base.ID; } set { } }
	}

	/// <summary>
	/// 公告时间
	/// </summary>
	public class Common_Affiche_Time : Literal
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "lit_Common_Affiche_Time";

		public Common_Affiche_Time()
		{
			base.ID = TagID;
		}

		public override string ID { get { return base.ID; } set { } }

		protected override void Render(HtmlTextWriter writer)
		{
			// With ShowTime on, the format becomes the date format, a space, then the time format;
			// for example "yyyy-MM-dd" and "HH:mm" give "yyyy-MM-dd HH:mm".
			string format = HiContext.Current.SiteSettings.DateFormat;
			if (this.ShowTime)
			{
				format += " " + HiContext.Current.SiteSettings.TimeFormat;
			}
			// Text assigned elsewhere is overwritten here; an AddedDate that was never set renders
			// as DateTime's default value.
			this.Text = this.AddedDate.ToString(format);

			base.Render(writer);
		}


		private DateTime addDate;

		public DateTime AddedDate
		{
			get { return this.addDate; }
			set { this.addDate = value; }
		}

		private bool showTime;

		public bool ShowTime
		{
			get { return this.showTime; }
			set { this.showTime = value; }
		}
	}

	/// <summary>
	/// 公告标题
	/// </summary>
	public class Common_Affiche_Title : Literal
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "lit_Common_Affiche_Title";

		public Common_Affiche_Title()
		{
			base.ID = TagID;
		}

		public override string ID { get { return base.ID; } set { } }
	}
}
