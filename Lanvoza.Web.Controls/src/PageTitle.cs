namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;

    /// <summary>
    /// Sets the title of the current page (the page needs a runat="server" head); the last title
    /// added is written once the page is ready to render.
    /// </summary>
    public static class PageTitle
    {
        private const string TitleKey = "Lanvoza-PageTitle";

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
        /// The title followed by the site's SiteName, e.g. "我的订单 - 网店名".
        /// </summary>
        public static void AddSiteNameTitle(string title, HttpContext context)
        {
            AddTitle(title + " - " + HiContext.Current.SiteSettings.SiteName, context);
        }

        private static void SetTitle(object sender, EventArgs e)
        {
            Page page = (Page) sender;
            string title = (HttpContext.Current == null) ? null : (HttpContext.Current.Items[TitleKey] as string);
            if ((title != null) && (page.Header != null))
            {
                page.Title = title;
            }
        }
    }
}
