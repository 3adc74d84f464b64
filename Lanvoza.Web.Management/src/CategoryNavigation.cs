/*
 * Builds an admin breadcrumb of category links, one Label per level, with Render writing only
 * those labels. A null Category yields a single "All" link to the product categories page.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using System.Web;

namespace Lanvoza.Web.Management
{
	public class CategoryNavigation : WebControl
	{
		private CategoryInfo category;
		public CategoryInfo Category
		{
			get { return this.category; }
			set { this.category = value; }
		}

		protected override void CreateChildControls()
		{
			this.Controls.Clear();
			if (Category != null)
			{
				StringBuilder UrlMake = new StringBuilder();
				// For example, a Path of ",2," with CategoryId 7 gives ",2,7,", which splits into
				// ["","2","7",""]; with Depth 2 the loop links categories 2 and 7. Element 0 is
				// never read.
				string MidleUrl = Category.Path + Category.CategoryId + ",";
				string[] MyCategory = MidleUrl.Split(',');
				for (int i = 1; i <= Category.Depth; i++)
				{
					if (i == 1)
					{
						// The first level is preceded by an "All" link to the top categories page.
						UrlMake.AppendFormat("<a href ='{0}'", Globals.GetSiteUrls().UrlData.FormatUrl("admin_TopCategories"));
						UrlMake.Append("/>");
						UrlMake.Append((string)HttpContext.GetGlobalResourceObject("Regions", "IDS_Label_All"));
						UrlMake.Append("</a>");
						UrlMake.Append(">>");
					}
					CategoryInfo cinfo = ProductCatalog.GetCategory(int.Parse(MyCategory[i]));
					Label l = new Label();
					UrlMake.AppendFormat("<a href ='{0}'", Globals.GetSiteUrls().UrlData.FormatUrl("admin_KidCategories", cinfo.CategoryId));
					UrlMake.Append("/>");
					UrlMake.Append(cinfo.Name);
					UrlMake.Append("</a>");
					// ">>" separates levels, and none follows the last one.
					if (i != Category.Depth)
					{
						UrlMake.Append(">>");
					}
					l.Text = UrlMake.ToString();
					this.Controls.Add(l);
					// The builder is emptied so each Label holds only its own level.
					UrlMake.Remove(0, UrlMake.Length);
				}
			}
			else
			{
				StringBuilder UrlMake = new StringBuilder();
				Label l = new Label();
				UrlMake.AppendFormat("<a href ='{0}'", Globals.GetSiteUrls().UrlData.FormatUrl("admin_ProductCategories"));
				UrlMake.Append("/>");
				UrlMake.Append((string)HttpContext.GetGlobalResourceObject("Regions", "IDS_Label_All"));
				UrlMake.Append("</a>");
				l.Text = UrlMake.ToString();
				this.Controls.Add(l);
			}
		}

		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			// Renders the child labels directly, with no surrounding tag of its own.
			if (this.HasControls())
			{
				foreach (Control c in this.Controls)
				{
					c.RenderControl(writer);
				}
			}
		}

	}
}
