/*
 * Lists the main article categories in a DataList named dlstArticleCategories from an external
 * skin. When the child controls are attached, it applies the layout properties, hooks
 * ItemDataBound and, on the first request only, binds the categories cut to MostItems. During that
 * binding, each item's category-name controls receive Style as their CSS class.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.Common;
using System.Web;

namespace Lanvoza.Business.Controls
{
	public class Common_ArticleCenter_ArticleClass : Lanvoza.Web.Controls.TemplatedWebControl
	{
		public const string TagID = "list_Common_ArticleCenter_ArticleClass";
		private DataList dlstArticleCategories;
		private int repeatColumns;
        private RepeatDirection repeatDirection;
		private int mostItems;
		private string style;


		public Common_ArticleCenter_ArticleClass()
		{
			// One column by default; RepeatDirection defaults to Horizontal.
			this.repeatColumns = 1;
			base.ID = "list_Common_ArticleCenter_ArticleClass";
		}

        public override string ID
        {
            get { return base.ID; }
            set { }
        }

		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "Tags/Common_ArticleCenter/Skin-Common_ArticleCenter_ArticleClass.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.dlstArticleCategories = (DataList)this.FindControl("dlstArticleCategories");
            this.dlstArticleCategories.RepeatDirection = this.RepeatDirection;
			this.dlstArticleCategories.RepeatColumns = this.RepeatColumns;
			this.dlstArticleCategories.ItemDataBound += new DataListItemEventHandler(this.dlstArticleCategories_ItemDataBound);

			// Only the first request binds; the handler was attached first so it sees those items.
			if (!Page.IsPostBack)
			{
				this.dlstArticleCategories.DataSource = GetDataSource();
				this.dlstArticleCategories.DataBind();
			}
		}

		/// <summary>
		/// 绑定数据
		/// </summary>
		private IList<ArticleCategoryInfo> GetDataSource()
		{
			IList<ArticleCategoryInfo> articleCatogories = Lanvoza.Common.Article.GetMainArticleCategories();
            // A MostItems of zero or less, or not below the count, keeps the whole list; for
            // example, 8 categories with MostItems 5 lose indexes 7, 6 and 5.
            if (this.MostItems > 0 && this.MostItems < articleCatogories.Count)
            {
                // Removes from the end backwards so the indexes still to be removed do not shift.
                for (int i = articleCatogories.Count - 1; i >= this.MostItems; i--)
                {
                    articleCatogories.RemoveAt(i);
                }
            }
            return articleCatogories;
		}

		private void dlstArticleCategories_ItemDataBound(object sender, DataListItemEventArgs e)
		{
			// An empty Style leaves the skin's classes untouched.
			if (!string.IsNullOrEmpty(this.Style))
			{
				// Only direct children of the item are checked, so a name control nested deeper
				// keeps its class.
				foreach (Control ctl in e.Item.Controls)
				{
					if (ctl is Private_ArticleCenter_CategoryName)
					{
						((Private_ArticleCenter_CategoryName)ctl).CssClass = this.Style;
					}
				}
			}
		}
	
	    public RepeatDirection RepeatDirection
        {
            get
            {
                return this.repeatDirection;
            }
            set
            {
                this.repeatDirection = value;
            }
        }

        public int RepeatColumns
        {
            get
            {
                return this.repeatColumns;
            }
            set
            {
                this.repeatColumns = value;
            }
        }
        
		/// <summary>
		/// 显示文章数量
		/// </summary>
		public int MostItems
		{
			get
			{
				return this.mostItems;
			}
			set
			{
				this.mostItems = value;
			}
		}

		/// <summary>
		/// 文章单位样式
		/// </summary>
		public string Style
		{
			get
			{
				return this.style;
			}
			set
			{
				this.style = value;
			}
		}
	}
}
