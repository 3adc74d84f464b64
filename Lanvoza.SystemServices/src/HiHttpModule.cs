namespace Lanvoza.SystemServices
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Web;
    using System.Web.Hosting;

    /// <summary>
    /// The HTTP module of the site (web.config: type="Lanvoza.SystemServices.HiHttpModule,
    /// Lanvoza.SystemServices"). For each request it makes the HiContext, sends everything but the
    /// installer to the installer while the app setting "Installer" is present, turns away banned
    /// client addresses (403) and serves a friendly url (SiteUrls) by its real page. It starts the
    /// background jobs once, and restarts the application once the installer has written web.config.
    /// </summary>
    public class HiHttpModule : IHttpModule
    {
        private static bool installing;

        public void Init(HttpApplication application)
        {
            application.BeginRequest += new EventHandler(this.Application_BeginRequest);
            application.Error += new EventHandler(this.Application_Error);
            if (ConfigurationManager.AppSettings["Installer"] == null)
            {
                Jobs.Instance().Start();
            }
            else
            {
                installing = true;
            }
        }

        public void Dispose()
        {
        }

        private void Application_BeginRequest(object sender, EventArgs e)
        {
            HttpApplication application = (HttpApplication)sender;
            HttpContext context = application.Context;
            string path = context.Request.Path;
            string applicationPath = Globals.ApplicationPath;
            string relativePath = path.StartsWith(applicationPath, StringComparison.OrdinalIgnoreCase) ? path.Substring(applicationPath.Length) : path;

            if (ConfigurationManager.AppSettings["Installer"] != null)
            {
                // A new install makes a new key: the key file of an earlier one goes.
                File.Delete(HostingEnvironment.MapPath(Cryptographer.KeyFile));
                if (!relativePath.StartsWith("/installer/", StringComparison.OrdinalIgnoreCase) && IsPage(relativePath))
                {
                    context.Response.Redirect(applicationPath + "/Installer/Default.aspx", false);
                    application.CompleteRequest();
                }
                return;
            }
            if (installing)
            {
                // ASP.NET restarts an application whose web.config changed; Mono does not when the application saved
                // the file itself, so the site started by the installer starts again on what the installer wrote.
                installing = false;
                HttpRuntime.UnloadAppDomain();
            }

            HiContext.Create(context);
            if (!IsPage(relativePath))
            {
                return;
            }
            if (IPBanningData.IsBanned(context.Request.UserHostAddress))
            {
                context.Response.StatusCode = 403;
                application.CompleteRequest();
                return;
            }
            string realPath = RewriteUrl(SiteUrls.Instance().UrlData, relativePath);
            if (realPath != null)
            {
                string query = context.Request.QueryString.ToString();
                if (query.Length > 0)
                {
                    realPath += (realPath.IndexOf('?') >= 0 ? "&" : "?") + query;
                }
                context.RewritePath(applicationPath + realPath, false);
            }
        }

        /// <summary>
        /// Writes an unhandled error of a page to the exception log (once the site is installed).
        /// </summary>
        private void Application_Error(object sender, EventArgs e)
        {
            if (ConfigurationManager.AppSettings["Installer"] != null)
            {
                return;
            }
            Exception error = ((HttpApplication)sender).Server.GetLastError();
            if (error is HttpUnhandledException && error.InnerException != null)
            {
                error = error.InnerException;
            }
            if (error == null || error is HttpException)
            {
                return;
            }
            HiException exception = error as HiException ?? new HiException(ExceptionType.UnknownError, error.Message, error);
            try
            {
                exception.Log();
            }
            catch (Exception)
            {
                // The log is best effort: a failing database must not hide the original error.
            }
        }

        /// <summary>
        /// The real address of a friendly url (path below ApplicationPath), or null when the path is
        /// no friendly url of the data.
        /// </summary>
        public static string RewriteUrl(SiteUrlsData data, string relativePath)
        {
            foreach (RewriteRule rule in data.RewriteRules)
            {
                string realPath = rule.Rewrite(relativePath);
                if (realPath != null)
                {
                    return realPath;
                }
            }
            return null;
        }

        private static bool IsPage(string path)
        {
            return path.EndsWith(".aspx", StringComparison.OrdinalIgnoreCase) || path.EndsWith(".htm", StringComparison.OrdinalIgnoreCase)
                || path.EndsWith(".html", StringComparison.OrdinalIgnoreCase) || path.EndsWith("/", StringComparison.Ordinal);
        }
    }
}
