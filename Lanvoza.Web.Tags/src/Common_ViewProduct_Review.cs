/*
 * Hyperlink rebuilt on each render to point at the ProductReviewRefer site URL pattern, with the
 * request's productId query-string value as its one format argument.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_ViewProduct_Review : HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            SiteUrlsData urlData = Globals.GetSiteUrls().UrlData;
            this.NavigateUrl = urlData.FormatUrl("ProductReviewRefer", new object[] { this.Page.Request.QueryString["productId"] });
            base.Render(writer);
        }
    }
}
