/*
 * Renders a breadcrumb trail for the current category or product page. The category comes from the
 * product named by the ProductId query value or, when that value is absent, from the categoryId
 * value. The trail is written only when that lookup yields a category. A Depth 1 category shows a
 * single link, a deeper one shows a link for each id in its pipe-separated Path, and a product
 * page ends the trail with the product name.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.Commodities.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Location : WebControl
    {
        /// <summary>
        /// Written between trail entries and before the product name; it can be set from markup
        /// through SeparatorString.
        /// </summary>
        private string separatorString = ">>";

        public int CategoryId
        {
            get
            {
                return Globals.SafeInt(this.Page.Request.QueryString["categoryId"], 0);
            }
        }

        /// <summary>
        /// Null when the ProductId query value is missing or empty, which sends Render down the
        /// categoryId route. Any other value goes through Globals.SafeInt, with 0 passed as the
        /// fallback.
        /// </summary>
        public int? ProductId
        {
            get
            {
                if (!string.IsNullOrEmpty(this.Page.Request.QueryString["ProductId"]))
                {
                    return new int?(Globals.SafeInt(this.Page.Request.QueryString["ProductId"], 0));
                }
                return null;
            }
        }

        public string SeparatorString
        {
            get
            {
                return this.separatorString;
            }
            set
            {
                this.separatorString = value;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder stringBuilder = new StringBuilder();
            CategoryInfo category = null;
            ProductInfo product = null;
            // A product id takes priority, so categoryId is then ignored. An unknown product
            // leaves category null, and nothing is rendered.
            if (this.ProductId.HasValue)
            {
                product = ProductCatalog.GetProductDetails(this.ProductId.Value, false);
                if (product != null)
                {
                    category = ProductCatalog.GetCategory(product.CategoryId);
                }
            }
            else
            {
                category = ProductCatalog.GetCategory(this.CategoryId);
            }
            if (category != null)
            {
                if (category.Depth == 1)
                {
                    stringBuilder.AppendFormat("<span style='{0}'>", this.Style);
                    stringBuilder.AppendFormat("<a href ='{0}'>", Globals.GetSiteUrls().SubCategory(category.CategoryId, category.RewriteName));
                    stringBuilder.Append(category.Name);
                    stringBuilder.Append("</a>");
                }
                else
                {
                    stringBuilder.AppendFormat("<span style='{0}'>", this.Style);
                    string path = category.Path;
                    char[] separator = new char[] { '|' };
                    // Example: a path of "3|17|42" for category 42 yields links 3 >> 17 >> 42. Ids
                    // that do not resolve to a category are skipped and get no separator.
                    string[] categoryIds = path.Split(separator);
                    int index = 0;
                    while (index < categoryIds.Length)
                    {
                        string categoryId = categoryIds[index];
                        CategoryInfo pathCategory = ProductCatalog.GetCategory(Globals.SafeInt(categoryId, 0));
                        if (pathCategory != null)
                        {
                            stringBuilder.AppendFormat("<a href ='{0}'>", Globals.GetSiteUrls().SubCategory(pathCategory.CategoryId, pathCategory.RewriteName));
                            stringBuilder.Append(pathCategory.Name);
                            stringBuilder.Append("</a>");
                            // The separator is left out only after the entry whose id text equals
                            // the current category, so the trail has no trailing separator before
                            // </span>.
                            if (categoryId != category.CategoryId.ToString())
                            {
                                stringBuilder.Append(this.SeparatorString);
                            }
                        }
                        index++;
                    }
                }
                if (product != null)
                {
                    stringBuilder.Append(this.SeparatorString);
                    stringBuilder.Append(product.ProductName);
                }
                stringBuilder.Append("</span>");
                writer.Write(stringBuilder.ToString());
            }
        }
    }
}
