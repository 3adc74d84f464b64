/*
 * Renders a table of category links, either for the categories returned for the categoryId query
 * value or, when that value is not positive, for the main categories. The layout decides where
 * each link goes. Horizontal cells link to each category's subCategory page by id alone. Vertical
 * rows link to SearchResultParamet with the URL-encoded keywords and the category id. Price and
 * search-type filters from the query string are not carried into these links.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Commodities.Components;
    using Lanvoza.SystemServices;
    using System.Collections.Generic;
    using System.Drawing.Imaging;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Search_SubClass : WebControl
    {
        private RepeatDirection repeatDirection;
        /// <summary>
        /// Cells per horizontal row, and also a factor of the table width: the defaults give 100 ×
        /// 5 = 500px.
        /// </summary>
        private int repeatColumns = 5;
        private int tDwidth = 100;
        private int maxNum = -1;
        private string textStyle;

        public int CategoryId
        {
            get
            {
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
            IList<CategoryInfo> list = new List<CategoryInfo>();
            int cellCount = 0;
            // Encoded once and used only by the vertical links; the horizontal links do not use
            // it.
            string keyword = this.Page.Server.UrlEncode(this.Page.Request.QueryString["keywords"]);
            if (CategoryId > 0)
            {
                list = ProductCatalog.SearchCategories(CategoryId, null);
            }
            else
            {
                list = ProductCatalog.GetMainCategories();
            }
            StringBuilder stringBuilder = new StringBuilder();
            if (this.RepeatDirection == RepeatDirection.Horizontal)
            {
                // Width and TextStyle go into the opening tag, and the first row is opened here so
                // each cell can be appended straight away.
                stringBuilder.AppendFormat("<table width='{0}px' border='0' cellspacing='0' cellpadding='0' style='{1}' ><tr>", this.TDwidth * this.RepeatColumns, this.TextStyle);
                foreach (CategoryInfo category in list)
                {
                    stringBuilder.AppendFormat("<td><a href='{0}' >", Globals.GetSiteUrls().UrlData.FormatUrl("subCategory", new object[] { category.CategoryId }));
                    stringBuilder.Append(category.Name);
                    stringBuilder.Append("</a></td>");
                    cellCount++;
                    // After every RepeatColumns cells the row is closed and a new one opened; 12
                    // categories in 5 columns give rows of 5, 5 and 2.
                    if ((cellCount % this.RepeatColumns) == 0)
                    {
                        stringBuilder.Append("</tr><tr>");
                    }
                }
                stringBuilder.Append("</tr></table>");
                writer.Write(stringBuilder.ToString());
            }
            else
            {
                // One row per category; here RepeatColumns matters only through the table width.
                stringBuilder.AppendFormat("<table width='{0}px' border='0' cellspacing='0' cellpadding='0' style='{1}' >", this.TDwidth * this.RepeatColumns, this.TextStyle);
                foreach (CategoryInfo category in list)
                {
                    // Unlike the horizontal branch, this link goes to search results for the
                    // current keywords within the category.
                    stringBuilder.AppendFormat("<tr><td><a href='{0}' >", Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultParamet", new object[] { keyword, category.CategoryId }));
                    stringBuilder.Append(category.Name);
                    stringBuilder.Append("</a></td></tr>");
                }
                stringBuilder.Append("</table>");
                writer.Write(stringBuilder.ToString());
            }
        }
    }
}
