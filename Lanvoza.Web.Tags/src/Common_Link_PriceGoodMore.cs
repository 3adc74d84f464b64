/*
 * HyperLink to the SearchResult URL whose query string is built at render time from the optional
 * CategoryId, MinPrice and MaxPrice values; any left null is omitted.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Common_Link_PriceGoodMore : HyperLink
    {
        /// <summary>
        /// Plain fields rather than view state, so the filters must be set on each request before
        /// rendering.
        /// </summary>
        private int? categoryId;
        private decimal? maxPrice;
        private decimal? minPrice;

        protected override void Render(HtmlTextWriter writer)
        {
            // The ? is always appended, so with no filters set the link ends in a bare ?.
            string searchUrl = Globals.GetSiteUrls().UrlData.FormatUrl("SearchResult", new object[0]) + "?";
            string query = string.Empty;
            if (this.categoryId.HasValue)
            {
                // Adds & only between parameters. Example: CategoryId 5, no MinPrice and MaxPrice
                // 100 give ?categoryId=5&maxPrice=100.
                if (!string.IsNullOrEmpty(query))
                {
                    query = query + "&";
                }
                query = query + "categoryId=" + this.categoryId;
            }
            if (this.MinPrice.HasValue)
            {
                if (!string.IsNullOrEmpty(query))
                {
                    query = query + "&";
                }
                // Appending a nullable that has a value writes that value's text, e.g.
                // minPrice=20.5.
                query = query + "minPrice=" + this.MinPrice;
            }
            if (this.MaxPrice.HasValue)
            {
                if (!string.IsNullOrEmpty(query))
                {
                    query = query + "&";
                }
                query = query + "maxPrice=" + this.MaxPrice;
            }
            this.NavigateUrl = searchUrl + query;
            base.Render(writer);
        }

        public int? CategoryId
        {
            set
            {
                this.categoryId = value;
            }
            get
            {
                return this.categoryId;
            }
        }

        public decimal? MaxPrice
        {
            set
            {
                this.maxPrice = value;
            }
            get
            {
                return this.maxPrice;
            }
        }

        public decimal? MinPrice
        {
            set
            {
                this.minPrice = value;
            }
            get
            {
                return this.minPrice;
            }
        }
    }
}
