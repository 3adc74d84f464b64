/*
 * Writes the site's configured footer as raw HTML, with no wrapping tag and nothing at all when
 * the footer is empty.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class PageFooter : WebControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(HiContext.Current.SiteSettings.Footer))
                writer.Write(HiContext.Current.SiteSettings.Footer);
        }
    }
}
