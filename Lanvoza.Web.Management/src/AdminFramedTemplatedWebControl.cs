/*
 * Base for admin pages meant to be shown inside the admin frameset. On construction it registers a
 * script that, when the page has no parent frame, navigates the window to the admin URL with the
 * current or given page URL, URL-encoded, as its argument. It also rewrites the stored WebSite and
 * ApplicationPath whenever the request's host path differs from the saved one.
 */
using System.Globalization;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 管理员类，防止打开原始页面
    /// </summary>
    public abstract class AdminFramedTemplatedWebControl : AdminTemplatedWebControl
    {
        /// <summary>
        /// 防止直接访问
        /// </summary>
        protected virtual void RegisterFrameScript()
        {
            RegisterFrameScript(HiContext.Current.RawUrl);
        }
        protected virtual void RegisterFrameScript(string mainUrl)
        {
            string key = "admin-frame";
            string script = string.Format(CultureInfo.InvariantCulture, "<script>if(window.parent.frames.length == 0) window.location.href=\"{0}\";</script>", Globals.GetSiteUrls().UrlData.FormatUrl("admin", Page.Server.UrlEncode(mainUrl)));

            ClientScriptManager cs = Page.ClientScript;
            // The fixed key "admin-frame" lets the script block be registered only once on a page.
            if (!cs.IsClientScriptBlockRegistered(key))
            {
                cs.RegisterClientScriptBlock(this.GetType(), key, script);
            }

            HiContext context = HiContext.Current;
            // Settings are saved only when the host path differs, so requests on the saved address
            // never write them. A request through another host name makes that host the stored
            // WebSite.
            if (context.HostPath != context.SiteSettings.WebSite)
            {
                SiteSettings settings = SiteSettingsManager.GetSiteSettings(false);
                settings.WebSite = context.HostPath;
                settings.ApplicationPath = Globals.ApplicationPath;
                SiteSettingsManager.Save(settings);
            }
        }

        protected AdminFramedTemplatedWebControl()
            : base()
        {
            RegisterFrameScript();
        }
        protected AdminFramedTemplatedWebControl(string mainUrl)
            : base()
        {
            RegisterFrameScript(mainUrl);
        }
    }


}
