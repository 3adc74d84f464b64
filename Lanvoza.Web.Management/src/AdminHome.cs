/*
 * Builds the admin home's main frame. AttachChildControls finds the litMainForm literal and sets
 * the page title from the site settings. It then writes an iframe opening tag named Main into the
 * literal. The src is the admin_summary URL, or the URL-decoded MainFrame value when IsFrameUrl
 * accepts it, and it is attribute-encoded before going into the markup.
 */
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    public class AdminHome : AdminTemplatedWebControl
    {
        private Literal litMainForm;
        protected override void AttachChildControls()
        {
            this.litMainForm = (Literal)this.FindControl("litMainForm");
            PageTitle.AddTitle(HiContext.Current.SiteSettings.SiteName + " - " + HiContext.Current.SiteSettings.SiteDescription, HiContext.Current.Context);
            string url = Globals.GetSiteUrls().UrlData.FormatUrl("admin_summary");
            if (!string.IsNullOrEmpty(HiContext.Current.MainFrame))
            {
                string mainFrame = Page.Server.UrlDecode(HiContext.Current.MainFrame);
                if (IsFrameUrl(mainFrame))
                {
                    url = mainFrame;
                }
            }

            this.litMainForm.Text = "<iframe src=\"" + HttpUtility.HtmlAttributeEncode(url) + "\" frameborder=\"0\" width=\"100%\" height=\"100%\" scrolling=\"yes\" name=\"Main\" id=\"Main\">";
        }

        private static bool IsFrameUrl(string url)
        {
            Uri uri;
            // A blank value or one Uri cannot parse is refused, so the summary URL is kept.
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url.Trim(), UriKind.RelativeOrAbsolute, out uri))
            {
                return false;
            }
            // Mono reads a path of this site ("/admin/x.aspx") as an absolute file: URI; "//host/x" is another site.
            if (uri.IsFile && url.Trim().StartsWith("/", StringComparison.Ordinal) && !url.Trim().StartsWith("//", StringComparison.Ordinal))
            {
                return true;
            }
            return !uri.IsAbsoluteUri || uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        }
    }
}
