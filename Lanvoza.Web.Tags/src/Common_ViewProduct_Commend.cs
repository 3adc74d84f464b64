/*
 * Hyperlink whose target is built at render time from the IntroducedToFriend site URL pattern,
 * filled with the productId query-string value of the current request.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_ViewProduct_Commend : HyperLink
    {

        protected override void Render(HtmlTextWriter writer)
        {
            SiteUrlsData urlData = Globals.GetSiteUrls().UrlData;
            this.NavigateUrl = urlData.FormatUrl("IntroducedToFriend", new object[] { this.Page.Request.QueryString["productId"] });
            base.Render(writer);
        }
    }
}
