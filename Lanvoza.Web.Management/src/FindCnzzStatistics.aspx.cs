/*
 * Opens CNZZ statistics for the site. When both the CNZZ username and password are set, it
 * redirects to the CNZZ companion login; otherwise it redirects to the local admin_CnzzStatistics
 * page.
 */
using Lanvoza.Plugins;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.FindCnzzStatistics)]
    public class FindCnzzStatistics : AdminFramedTemplatedWebControl
    {
        protected override void AttachChildControls()
        {
            var currentSttings = HiContext.Current.SiteSettings;
            if (!string.IsNullOrEmpty(currentSttings.CnzzPassword) && !string.IsNullOrEmpty(currentSttings.CnzzUsername))
            {
                // The password is URL-encoded, but the username goes into the query unencoded.
                Page.Response.Redirect("http://wss.cnzz.com/user/companion/92hi_login.php?site_id=" + currentSttings.CnzzUsername + "&password=" + Globals.UrlEncode(currentSttings.CnzzPassword));
            }
            else
            {
                Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_CnzzStatistics"));
            }
        }
    }
}
