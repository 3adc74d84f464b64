/*
 * Renders the site name from the current site settings as plain text, falling back to a localized
 * message when the name is empty; the text is set at render time.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;



namespace Lanvoza.Web.Management
{
    public class SiteNameLabel : Literal
    {
        protected override void Render(HtmlTextWriter writer)
        {
            this.Text = HiContext.Current.SiteSettings.SiteName;

            if (string.IsNullOrEmpty(Text))
                this.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Message_NoSiteName");

            base.Render(writer);
        }

    }
}
