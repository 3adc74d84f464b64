/*
 * Writes an HTML table of category links directly to the response. Render loads the children of
 * the categoryId query value when it is positive, and the main categories otherwise. It then lays
 * them out in one of two ways. Across rows of RepeatColumns cells, each linking to the subCategory
 * URL. Or one per row, each linking to the SearchResultParamet URL with the keywords query value.
 * In both layouts the table width is TDwidth times RepeatColumns.
 */
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	public class Common_Search_SubClass : WebControl
	{
		private RepeatDirection repeatDirection;
		private int repeatColumns = 5;
		/// <summary>
		/// Pixel width per cell; with the defaults the table is 100 * 5 = 500px wide in both
		/// layouts.
		/// </summary>
		private int tDwidth = 100;
		private string textStyle;
		private int maxNum = -1;

		public int CategoryId
		{
			get
			{
				// Any result that is not positive sends Render to the main categories.
				return Globals.SafeInt(this.Page.Request.QueryString["categoryId"], 0);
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

		public int TDwidth
		{
			get
			{
				return this.tDwidth;
			}
			set
			{
				this.tDwidth = value;
			}
		}

		public string TextStyle
		{
			get
			{
				return this.textStyle;
			}
			set
			{
				this.textStyle = value;
			}
		}

		public int MaxNum
		{
			get
			{
				return this.maxNum;
			}
			set
			{
				this.maxNum = value;
			}
		}

		protected override void Render(HtmlTextWriter writer)
		{
			IList<CategoryInfo> mainCategories = new List<CategoryInfo>();
			int num = 0;
			string str = this.Page.Request.QueryString["keywords"];
			if (this.CategoryId > 0)
			{
				CategoryQuery query = new CategoryQuery(string.Empty, this.CategoryId);
				mainCategories = ProductCatalog.SearchCategories(query, CategorySearchType.UserCategory);
			}
			else
			{
				mainCategories = ProductCatalog.GetMainCategories();
			}
			StringBuilder builder = new StringBuilder();
			if (this.RepeatDirection == RepeatDirection.Horizontal)
			{
				// RepeatColumns must not be zero in this layout, because the modulo below would
				// throw once any category is written.
				builder.AppendFormat("<table width='{0}px' border='0' cellspacing='0' cellpadding='0' style='{1}' ><tr>", (int)(this.TDwidth * this.RepeatColumns), this.TextStyle);
				foreach (CategoryInfo info in mainCategories)
				{
					builder.AppendFormat("<td><a href='{0}' >", Globals.GetSiteUrls().UrlData.FormatUrl("subCategory", new object[] { info.CategoryId }));
					builder.Append(info.Name);
					builder.Append("</a></td>");
					num++;
					// Trace with 5 columns and 7 categories: the row closes after the 5th cell and
					// the 6th and 7th share a second row; with exactly 5 the table ends with an
					// empty row.
					if ((num % this.RepeatColumns) == 0)
					{
						builder.Append("</tr><tr>");
					}
				}
				builder.Append("</tr></table>");
				writer.Write(builder.ToString());
			}
			else
			{
				builder.AppendFormat("<table width='{0}px' border='0' cellspacing='0' cellpadding='0' style='{1}' >", (int)(this.TDwidth * this.RepeatColumns), this.TextStyle);
				foreach (CategoryInfo info2 in mainCategories)
				{
					// Unlike the horizontal links, these carry the URL-encoded keywords query
					// value first and the category id second.
					builder.AppendFormat("<tr><td><a href='{0}' >", Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultParamet", new object[] { HttpUtility.UrlEncode(str), (int)info2.CategoryId }));
					builder.Append(info2.Name);
					builder.Append("</a></td></tr>");
				}
				builder.Append("</table>");
				writer.Write(builder.ToString());
			}
		}
	}
}
