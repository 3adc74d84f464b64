/*
 * Templated article lists plus the field controls used inside their items. The two list controls
 * load an .ascx skin, find a DataList in it and copy RepeatDirection and RepeatColumns onto it
 * when child controls are created, so those properties must be set before then. The article list
 * binds only when DataBind is called after a DataSource is assigned. The category list loads the
 * main article categories itself on first request, trims them to MostItems and passes Style to
 * each item's category name. The field controls read AddedDate, Name or Title from the current
 * data item while binding, then format or shorten the value when rendering.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Tags
{
	public class Common_ArticleCenter_Article : AscxTemplatedWebControl
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "list_Common_ArticleCenter_Article";

		private DataList dtlistArticles;
		private RepeatDirection repeatDirection;
		private int repeatColumns = 1;

		public Common_ArticleCenter_Article()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
				this.SkinName = "/ascx/tags/Common_ArticleCenter/Skin-Common_ArticleCenter_Article.ascx";

			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.dtlistArticles = (DataList)this.FindControl("dtlistArticles");
			// Copied once when child controls are created; changing RepeatDirection or
			// RepeatColumns afterwards does not reach the DataList.
			this.dtlistArticles.RepeatDirection = this.RepeatDirection;
			this.dtlistArticles.RepeatColumns = this.RepeatColumns;
		}

		[Browsable(false)]
		public object DataSource
		{
			get { return this.dtlistArticles.DataSource; }
			set
			{
				this.EnsureChildControls();
				this.dtlistArticles.DataSource = value;
			}
		}

		/// <summary>
		/// Makes sure the skin is loaded before binding, and binds only when a DataSource has been
		/// assigned.
		/// </summary>
		public override void DataBind()
		{
			this.EnsureChildControls();
			if (this.dtlistArticles.DataSource != null)
				this.dtlistArticles.DataBind();
		}

		public RepeatDirection RepeatDirection
		{
			get { return this.repeatDirection; }
			set { this.repeatDirection = value; }
		}

		public int RepeatColumns
		{
			get { return this.repeatColumns; }
			set { this.repeatColumns = value; }
		}
	}

	public class Common_ArticleCenter_ArticleClass : AscxTemplatedWebControl
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "list_Common_ArticleCenter_ArticleClass";

		private DataList dlstArticleCategories;
		private RepeatDirection repeatDirection;
		private int repeatColumns = 1;
		/// <summary>
		/// A value of 0 or less means no limit.
		/// </summary>
		private int mostItems;
		private string style;


		public Common_ArticleCenter_ArticleClass()
		{
			base.ID = TagID;
		}

		public override string ID
		{
			get { return base.ID; }
			set { }
		}

		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
				this.SkinName = "/ascx/tags/Common_ArticleCenter/Skin-Common_ArticleCenter_ArticleClass.ascx";

			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.dlstArticleCategories = (DataList)this.FindControl("dlstArticleCategories");
			this.dlstArticleCategories.RepeatDirection = this.RepeatDirection;
			this.dlstArticleCategories.RepeatColumns = this.RepeatColumns;
			// The handler is attached before the DataBind below, so every item bound there gets
			// the Style.
			this.dlstArticleCategories.ItemDataBound += new DataListItemEventHandler(dlstArticleCategories_ItemDataBound);
			// Categories are loaded and bound only on the first request; on postbacks no data is
			// loaded here.
			if (!Page.IsPostBack)
			{
				this.dlstArticleCategories.DataSource = GetDataSource();
				this.dlstArticleCategories.DataBind();
			}
		}

		private System.Collections.Generic.IList<Lanvoza.Comments.Components.ArticleCategoryInfo> GetDataSource()
		{
			System.Collections.Generic.IList<Lanvoza.Comments.Components.ArticleCategoryInfo> articleCategories = Lanvoza.Comments.Components.Articles.GetMainArticleCategories();
			// Trims from the end, so the first MostItems categories stay in order; for example, 8
			// categories with MostItems 5 removes indices 7, 6 and 5. A MostItems of 0 or less, or
			// not below the count, keeps the whole list.
			if (MostItems > 0 && MostItems < articleCategories.Count)
			{
				for (int i = articleCategories.Count - 1; i >= MostItems; i--)
					articleCategories.RemoveAt(i);
			}

			return articleCategories;
		}

		private void dlstArticleCategories_ItemDataBound(object sender, DataListItemEventArgs e)
		{
			// Without a Style, the skin's own CSS class is left as it is.
			if (string.IsNullOrEmpty(this.Style))
				return;

			// Only direct children of the item are checked; a category-name control nested deeper
			// keeps its class.
			foreach (Control c in e.Item.Controls)
			{
				if (c is Private_ArticleCenter_CategoryName)
					((Private_ArticleCenter_CategoryName)c).CssClass = this.Style;
			}
		}

		public RepeatDirection RepeatDirection
		{
			get { return this.repeatDirection; }
			set { this.repeatDirection = value; }
		}

		public int RepeatColumns
		{
			get { return this.repeatColumns; }
			set { this.repeatColumns = value; }
		}

		public int MostItems
		{
			get { return this.mostItems; }
			set { this.mostItems = value; }
		}

		public string Style
		{
			get { return this.style; }
			set { this.style = value; }
		}
	}

	public class Private_ArticleCenter_AddDate : Literal
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "lit_Private_ArticleCenter_AddDate";

		public Private_ArticleCenter_AddDate()
		{
			base.ID = TagID;
		}

		public override string ID { get { return base.ID; } set { } }

		protected override void Render(HtmlTextWriter writer)
		{
			string format = Lanvoza.SystemServices.HiContext.Current.SiteSettings.DateFormat;
			if (this.ShowTime)
			{
				format += " " + Lanvoza.SystemServices.HiContext.Current.SiteSettings.TimeFormat;
			}

			// Text holds the date as text from data binding. It is parsed back with DateTime's
			// default value as the fallback, then reformatted with the site format built above.
			this.Text = Lanvoza.SystemServices.Globals.SafeDateTime(this.Text, new DateTime()).ToString(format);

			base.Render(writer);
		}

		protected override void OnDataBinding(EventArgs e)
		{
			// Reads AddedDate from the item being bound; a null or DBNull value leaves Text
			// unchanged.
			object addedDate = DataBinder.Eval(this.Page.GetDataItem(), "AddedDate");
			if (addedDate != null && addedDate != DBNull.Value)
			{
				this.Text = addedDate.ToString();
			}
			base.OnDataBinding(e);
		}

		private bool showTime;

		public bool ShowTime
		{
			get { return this.showTime; }
			set { this.showTime = value; }
		}
	}

	public class Private_ArticleCenter_CategoryName : Label
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "lit_Private_ArticleCenter_CategoryName";

		public Private_ArticleCenter_CategoryName()
		{
			base.ID = TagID;
		}

		public override string ID { get { return base.ID; } set { } }

		protected override void OnDataBinding(EventArgs e)
		{
			// The Name value is cast straight to string; null or DBNull leaves Text unchanged.
			object name = DataBinder.Eval(this.Page.GetDataItem(), "Name");
			if (name != null && name != DBNull.Value)
			{
				base.Text = (string)name;
			}
			base.OnDataBinding(e);
		}
		
		protected override void Render(HtmlTextWriter writer)
		{
			// Truncates only when Length is positive and shorter than the text: with Length 10, a
			// 15-character name becomes its first 10 characters plus TextDot, 13 characters with
			// the default "...".
			if (this.Length > 0 && this.Length < base.Text.Length)
			{
				base.Text = base.Text.Substring(0, this.length) + this.TextDot;
			}

			base.Render(writer);
		}

		private int length;
		public int Length
		{
			get { return this.length; }
			set { this.length = value; }
		}

		private string textDot = "...";

		public string TextDot
		{
			get { return this.textDot; }
			set { this.textDot = value; }
		}
	}

	public class Private_ArticleCenter_Title : Literal
	{
		/// <summary> 
		/// 唯一标识符 
		/// </summary>  
		public const string TagID = "lit_Private_ArticleCenter_Title";

		public Private_ArticleCenter_Title()
		{
			base.ID = TagID;
		}

		public override string ID { get { return base.ID; } set { } }

		protected override void OnDataBinding(EventArgs e)
		{
			// Same pattern as the category name, bound from the item's Title field.
			object title = DataBinder.Eval(this.Page.GetDataItem(), "Title");
			if (title != null && title != DBNull.Value)
			{
				this.Text = (string)title;
			}
			base.OnDataBinding(e);
		}
		
		protected override void Render(HtmlTextWriter writer)
		{
			// Same truncation rule as the category name; a Length of 0 leaves the title whole.
			if (this.Length > 0 && this.Length < this.Text.Length)
			{
				this.Text = this.Text.Substring(0, this.length) + this.TextDot;
			}

			base.Render(writer);
		}

		private int length;
		public int Length
		{
			get { return this.length; }
			set { this.length = value; }
		}

		private string textDot = "...";

		public string TextDot
		{
			get { return this.textDot; }
			set { this.textDot = value; }
		}
	}
}
