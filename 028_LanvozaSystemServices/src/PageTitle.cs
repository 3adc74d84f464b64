namespace Lanvoza.SystemServices
{
    using System;
    using System.Web;
    using System.Web.UI;

    /// <summary>
    /// The title of the page being built: the last one added is written into the page's
    /// &lt;head runat="server"&gt; before the page renders.
    /// </summary>
    public static class PageTitle
    {
        private const string TitleKey = "Hi-PageTitle";

        public static void AddTitle(string title, HttpContext context)
        {
            if (context == null)
            {
                return;
            }
            context.Items[TitleKey] = title;
            Page page = context.Handler as Page;
            if (page != null)
            {
                page.PreRenderComplete -= SetTitle;
                page.PreRenderComplete += SetTitle;
            }
        }

        /// <summary>
        /// The title followed by the site name, e.g. "我的订单 - Lanvoza".
        /// </summary>
        public static void AddSiteNameTitle(string title, HttpContext context)
        {
            AddTitle(title + " - " + HiContext.Current.SiteSettings.SiteName, context);
        }

        private static void SetTitle(object sender, EventArgs e)
        {
            Page page = (Page)sender;
            string title = HttpContext.Current == null ? null : HttpContext.Current.Items[TitleKey] as string;
            if (title != null && page.Header != null)
            {
                page.Title = title;
            }
        }
    }
}
