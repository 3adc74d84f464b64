/*
 * Renders a table of category links that lead to search results while keeping the shopper's
 * current search terms. Render takes the categories for the categoryId query value, or the main
 * categories when none is given. It lays them out either across rows of RepeatColumns cells or one
 * per row. Each link is built from the keywords value plus the price and search-type suffixes from
 * the two private query-string properties, so every link carries the same filters.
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

    public class Common_Search_Class : WebControl
    {
        private RepeatDirection repeatDirection;
        /// <summary>
        /// Cells per row in the horizontal layout. It is also multiplied by TDwidth to size the
        /// table, so 5 columns of 100 give 500px.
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

        /// <summary>
        /// Builds a query suffix from the minprice and maxprice values, adding each one only if it
        /// parses as a decimal. Example: minprice=10 and maxprice=abc give "&amp;minPrice=10". If
        /// neither is valid the result is an empty string and the link is left unchanged.
        /// </summary>
        private string ProductPrice
        {
            get
            {
                string priceQuery = string.Empty;
                decimal minPrice = 0M;
                if ((this.Page.Request.QueryString["minprice"] != null) && decimal.TryParse(this.Page.Request.QueryString["minprice"], out minPrice))
                {
                    priceQuery = "&" + string.Format("minPrice={0}", minPrice);
                }
                decimal maxPrice = 0M;
                if ((this.Page.Request.QueryString["maxprice"] != null) && decimal.TryParse(this.Page.Request.QueryString["maxprice"], out maxPrice))
                {
                    priceQuery = priceQuery + "&" + string.Format("maxprice={0}", maxPrice);
                }
                return priceQuery;
            }
        }

        private string ProductSearchType
        {
            get
            {
                // Returns the value HTML-encoded after "&ProductSearchType=", or an empty string
                // when the value is absent or empty.
                if ((this.Page.Request.QueryString["ProductSearchType"] != null) && !string.IsNullOrEmpty(this.Page.Request.QueryString["ProductSearchType"]))
                {
                    return ("&ProductSearchType=" + Globals.HtmlEncode(this.Page.Request.QueryString["ProductSearchType"].ToString()));
                }
                return string.Empty;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            IList<CategoryInfo> list = new List<CategoryInfo>();
            int cellCount = 0;
            // The keywords value is decoded here and encoded again below before it goes into each
            // link URL.
            string keyword = this.Page.Server.UrlDecode(this.Page.Request.QueryString["keywords"]);

            // A positive categoryId is passed to SearchCategories. Zero falls back to the main
            // categories, and that includes a value that is missing or that SafeInt turns into its
            // 0 fallback.
            if (CategoryId > 0)
                list = ProductCatalog.SearchCategories(CategoryId, null);
            else
                list = ProductCatalog.GetMainCategories();

            keyword = this.Page.Server.UrlEncode(keyword);
            StringBuilder stringBuilder = new StringBuilder();
            
            if (this.RepeatDirection == RepeatDirection.Horizontal)
            {
                stringBuilder.AppendFormat("<table width='{0}px' border='0' cellspacing='0' cellpadding='0' style='{1}' ><tr>", this.TDwidth * this.RepeatColumns, this.TextStyle);
                foreach (CategoryInfo categoryInfo in list)
                {
                    // The price and search-type properties are read again from the query string
                    // for every link and appended after the formatted SearchResultParamet URL.
                    stringBuilder.AppendFormat("<td><a href='{0}' >", Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultParamet", new object[] { keyword, categoryInfo.CategoryId }) + this.ProductPrice + this.ProductSearchType);
                    stringBuilder.Append(categoryInfo.Name);
                    stringBuilder.Append("</a></td>");

                    ++cellCount;
                    // Closes the row and opens a new one after every RepeatColumns cells; with 5
                    // columns the break comes after the 5th, 10th and so on.
                    if (cellCount % this.RepeatColumns == 0)
                        stringBuilder.Append("</tr><tr>");
                }

                stringBuilder.Append("</tr></table>");
                writer.Write(stringBuilder.ToString());
            }
            else
            {
                // Vertical layout puts one category in each row, so here RepeatColumns only
                // affects the table width.
                stringBuilder.AppendFormat("<table width='{0}px' border='0' cellspacing='0' cellpadding='0' style='{1}' >", this.TDwidth * this.RepeatColumns, this.TextStyle);
                foreach (CategoryInfo categoryInfo in list)
                {
                    stringBuilder.AppendFormat("<tr><td><a href='{0}' >", Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultParamet", new object[] { keyword, categoryInfo.CategoryId }) + this.ProductPrice + this.ProductSearchType);
                    stringBuilder.Append(categoryInfo.Name);
                    stringBuilder.Append("</a></td></tr>");
                }
                stringBuilder.Append("</table>");
                writer.Write(stringBuilder.ToString());
            }
        }
    }
}
