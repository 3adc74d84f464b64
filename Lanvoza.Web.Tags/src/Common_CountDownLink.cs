/*
 * Hyperlink to the count-down products page that renders nothing unless the site setting enables
 * it, and otherwise wraps the link in a span.
 */
using Lanvoza.SystemServices;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_CountDownLink : HyperLink
    {
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (HiContext.Current.SiteSettings.IsShowCountDown)
            {
                writer.Write("<span>");
                NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("CountDownProducts");
                base.Render(writer);
                writer.Write("</span>");
            }            
        }
    }
}
