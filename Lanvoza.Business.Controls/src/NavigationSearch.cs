/*
 * Builds a breadcrumb for search results from the query string and writes it as one Literal child.
 * The breadcrumb is an all-categories link, then the selected category's ancestor path, then the
 * attribute filters from valueStr. Each category link keeps the keywords, price range and search
 * type. Render writes only the children, so the WebControl's own tag and attributes are not
 * emitted.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using System;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class NavigationSearch : WebControl
    {
        public int? CategoryId
        {
            get
            {
                // A missing or unknown categoryId returns 0 rather than null, so every read yields
                // a value. Each read parses the query string and looks up the catalog again.
                int categoryId = Globals.SafeInt(this.Page.Request.QueryString["categoryId"], 0);
                CategoryInfo category = ProductCatalog.GetCategory(categoryId);
                if (category != null)
                {
                    return new int?(categoryId);
                }
                return 0;
            }
        }

        private string Attributestr
        {
            get
            {
                if (this.Page.Request.QueryString["valueStr"] != null)
                {
                    return Globals.HtmlEncode(this.Page.Request.QueryString["valueStr"].ToString());
                }
                return null;
            }
        }

        private string keywords
        {
            get
            {
                if (this.Page.Request.QueryString["keywords"] != null)
                {
                    return Globals.HtmlEncode(this.Page.Request.QueryString["keywords"].ToString());
                }
                return null;
            }
        }

        private string ProductPrice
        {
            get
            {
                // Each price present in the query is parsed with a default of 0, so a present but
                // unparseable price becomes 0. For example, minprice=10&maxprice=50 gives
                // "&minPrice=10&maxprice=50", and neither parameter gives an empty string.
                decimal? minPrice = null;
                decimal? maxPrice = null;
                string priceQuery = string.Empty;
                if (this.Page.Request.QueryString["minprice"] != null)
                {
                    minPrice = new decimal?(Globals.SafeDecimal(this.Page.Request.QueryString["minprice"], 0M));
                }
                if (this.Page.Request.QueryString["maxprice"] != null)
                {
                    maxPrice = new decimal?(Globals.SafeDecimal(this.Page.Request.QueryString["maxprice"], 0M));
                }
                if ((minPrice == null) && (maxPrice == null))
                {
                    return string.Empty;
                }
                if (minPrice != null)
                {
                    priceQuery = "&" + string.Format(System.Globalization.CultureInfo.InvariantCulture, "minPrice={0}", minPrice.Value);
                }
                if (maxPrice != null)
                {
                    priceQuery = priceQuery + "&" + string.Format(System.Globalization.CultureInfo.InvariantCulture, "maxprice={0}", maxPrice.Value);
                }
                return priceQuery;
            }
        }

        private string ProductSearchType
        {
            get
            {
                // Present and non-empty gives "&ProductSearchType=" plus the HTML-encoded value;
                // otherwise nothing is appended.
                if ((this.Page.Request.QueryString["ProductSearchType"] != null) && !string.IsNullOrEmpty(this.Page.Request.QueryString["ProductSearchType"]))
                {
                    return ("&ProductSearchType=" + Globals.HtmlEncode(this.Page.Request.QueryString["ProductSearchType"].ToString()));
                }
                return string.Empty;
            }
        }

        protected override void CreateChildControls()
        {
            // Clearing first keeps a repeated call from adding a second breadcrumb.
            this.Controls.Clear();
            if (this.CategoryId != null)
            {
                StringBuilder sb = new StringBuilder();
                // The first link passes an empty category to the route, so it searches all
                // categories with the same keywords, price and search type.
                sb.AppendFormat("<a href ='{0}'>" + (string)HttpContext.GetGlobalResourceObject("Resources", "Utility_NavigationSearch_AllCategory") + "</a>", Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultParamet", new object[] { Globals.UrlEncode(this.keywords), "" }) + this.ProductPrice + this.ProductSearchType);
                // When the id is 0 or unknown, this lookup decides; a null category leaves only
                // the all-categories link and any attribute part.
                CategoryInfo category = ProductCatalog.GetCategory(this.CategoryId.Value);
                string categoryPath = string.Empty;
                string[] strArray = null;
                if (category != null)
                {
                    sb.Append(" > ");
                    // The loop reads entries 1 through Depth, so Path must hold one leading entry
                    // followed by comma-terminated ancestor ids. For example, Path "0,3," with id
                    // 12 splits into "0", "3", "12", "", and Depth 2 visits 3 and then 12.
                    // int.Parse throws on a non-numeric entry.
                    categoryPath = category.Path + category.CategoryId + ",";
                    strArray = categoryPath.Split(new char[] { ',' });
                    for (int i = 1; i <= category.Depth; i++)
                    {
                        CategoryInfo pathCategory = ProductCatalog.GetCategory(int.Parse(strArray[i].ToString()));
                        if (pathCategory != null)
                        {
                            // Ancestors become links followed by " > ". The current category is
                            // plain text unless attribute filters are active; then it is a link
                            // that drops those filters, and the attribute block adds the following
                            // separator.
                            if ((i < category.Depth) || ((i == category.Depth) && !string.IsNullOrEmpty(this.Attributestr)))
                            {
                                sb.AppendFormat("<a href ='{0}'", Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultParamet", new object[] { Globals.UrlEncode(this.keywords), pathCategory.CategoryId }) + this.ProductPrice + this.ProductSearchType);
                                sb.Append(">");
                                sb.Append(pathCategory.Name);
                                sb.Append("</a>");
                                if (i < category.Depth)
                                {
                                    sb.Append(" > ");
                                }
                            }
                            else
                            {
                                sb.Append(pathCategory.Name);
                            }
                        }
                    }
                }
                if (!string.IsNullOrEmpty(this.Attributestr))
                {
                    strArray = null;
                    // The last split element is never read, because both loops stop at Length - 2.
                    // Input is therefore expected to end with "|"; for example "5:Red|9:Large|"
                    // splits into "5:Red", "9:Large", "".
                    strArray = this.Attributestr.Split(new char[] { '|' });
                    if (strArray.Length > 1)
                    {
                        int index = -1;
                        // Scans backwards for the last entry whose text before ":" is an integer.
                        // Setting i to 0 ends the loop after the decrement.
                        for (int i = strArray.Length - 2; i >= 0; i--)
                        {
                            int attributeId = 0;
                            if ((strArray[i].IndexOf(":") != -1) && int.TryParse(strArray[i].Substring(0, strArray[i].IndexOf(":")), out attributeId))
                            {
                                index = i;
                                i = 0;
                            }
                        }
                        // With no valid "id:value" entry, no attribute part is added.
                        if (index != -1)
                        {
                            sb.Append(" > ");
                            // Entries before index become links; each link's query carries every
                            // valid entry up to and including it, so clicking keeps the filters up
                            // to that point. The entry at index is plain text, and setting i to
                            // Length - 2 ends the loop. For "5:Red|9:Large|" the output is a link
                            // "Red" with query "5:Red|", then " > Large".
                            for (int i = 0; i < (strArray.Length - 1); i++)
                            {
                                int attributeId = 0;
                                if ((strArray[i].IndexOf(":") != -1) && int.TryParse(strArray[i].Substring(0, strArray[i].IndexOf(":")), out attributeId))
                                {
                                    if (i == index)
                                    {
                                        sb.Append(strArray[i].Substring(strArray[i].IndexOf(":") + 1).Trim());
                                        i = strArray.Length - 2;
                                    }
                                    else
                                    {
                                        string attributeQuery = string.Empty;
                                        for (int j = 0; j <= i; j++)
                                        {
                                            int earlierAttributeId = 0;
                                            if ((strArray[j].IndexOf(":") != -1) && int.TryParse(strArray[j].Substring(0, strArray[j].IndexOf(":")), out earlierAttributeId))
                                            {
                                                // Each kept pair is written as id, ":", the trimmed
                                                // URL-encoded value and a trailing "|".
                                                attributeQuery = attributeQuery + strArray[j].Substring(0, strArray[j].IndexOf(":")) + ":" + Globals.UrlEncode(strArray[j].Substring(strArray[j].IndexOf(":") + 1).Trim()) + "|";
                                            }
                                        }
                                        sb.AppendFormat("<a href ='{0}'", Globals.GetSiteUrls().UrlData.FormatUrl("SearchResultAttribute", new object[] { Globals.UrlEncode(this.keywords), this.CategoryId.Value, attributeQuery + this.ProductPrice }));
                                        sb.AppendFormat(">", new object[0]);
                                        sb.Append(strArray[i].Substring(strArray[i].IndexOf(":") + 1).Trim());
                                        sb.Append("</a>");
                                        sb.Append(" > ");
                                    }
                                }
                            }
                        }
                    }
                }
                Literal child = new Literal();
                child.Text = sb.ToString();
                this.Controls.Add(child);
                sb.Remove(0, sb.Length);
            }
        }

        /// <summary>
        /// Writing children directly means an empty control outputs nothing at all.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (this.HasControls())
            {
                foreach (Control control in this.Controls)
                {
                    control.RenderControl(writer);
                }
            }
        }
    }
}
