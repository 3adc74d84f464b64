/*
 * Collects feed autodiscovery link tags for the current request and writes them out when the
 * control renders. AddRssAutoDiscovery and AddAtomDiscovery format a tag and store it in a list
 * kept in HttpContext.Items under "Lanvoza.AutoDiscovery". Render writes each stored tag on its
 * own line. A tag added after this control has rendered in the same request does not appear.
 */
namespace Lanvoza.Business.Controls
{
    using System;
    using System.Collections;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(false), PersistChildren(true)]
    public class DiscoveryTags : Control
    {
        private const string autoDiscoveryLink = "<link rel=\"alternate\" type=\"application/{0}+xml\" title=\"{1}\" href=\"{2}\"  />";
        private const string autoDiscoveryKey = "Lanvoza.AutoDiscovery";

        public static void AddRssAutoDiscovery(string title, string url, HttpContext context)
        {
            // The title gets a suffix and the MIME subtype is "rss"; for example "News" becomes
            // title "News (RSS 2.0)" with type application/rss+xml.
            SetAutoDiscoverty(title + " (RSS 2.0)", url, context, "rss");
        }

        public static void AddAtomDiscovery(string title, string url, HttpContext context)
        {
            SetAutoDiscoverty(title + " (Atom 1.0)", url, context, "atom");
        }

        private static void SetAutoDiscoverty(string title, string url, HttpContext context, string autoType)
        {
            // The list lives in request items, so it lasts for one request only and is created by
            // the first tag added.
            ArrayList list = context.Items["Lanvoza.AutoDiscovery"] as ArrayList;
            if (list == null)
            {
                list = new ArrayList();
                context.Items.Add("Lanvoza.AutoDiscovery", list);
            }
            // In the format, {0} is the feed subtype, {1} the title and {2} the URL. The duplicate
            // check compares the whole formatted tag, so the same URL under a different title or
            // type is added again.
            if (!list.Contains(string.Format(CultureInfo.InvariantCulture, "<link rel=\"alternate\" type=\"application/{0}+xml\" title=\"{1}\" href=\"{2}\"  />", new object[] { autoType, title, url })))
            {
                list.Add(string.Format(CultureInfo.InvariantCulture, "<link rel=\"alternate\" type=\"application/{0}+xml\" title=\"{1}\" href=\"{2}\"  />", new object[] { autoType, title, url }));
            }
        }
        protected override void Render(HtmlTextWriter writer)
        {
            ArrayList list = base.Context.Items["Lanvoza.AutoDiscovery"] as ArrayList;
            // With no list, or an empty one, nothing is written.
            if ((list != null) && (list.Count > 0))
            {
                foreach (string discoveryTag in list)
                {
                    writer.WriteLine(discoveryTag);
                }
            }
        }
    }
}
