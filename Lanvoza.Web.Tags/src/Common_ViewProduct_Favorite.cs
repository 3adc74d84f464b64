/*
 * Hyperlink whose NavigateUrl is overwritten at render time with the user_Favorites site URL,
 * formatted using the productId value from the current request's query string.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_ViewProduct_Favorite : HyperLink
    {

        protected override void Render(HtmlTextWriter writer)
        {
            SiteUrlsData urlData = Globals.GetSiteUrls().UrlData;
            this.NavigateUrl = urlData.FormatUrl("user_Favorites", new object[] { this.Page.Request.QueryString["productId"] });
            base.Render(writer);
        }
    }
}
