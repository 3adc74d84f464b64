/*
 * Writes a certificate link with a license image, with the site URL filled into its query string.
 * It does so only for requests that are not agent requests and when
 * CommercialLicenser.CheckCommercial returns true; otherwise it renders nothing, not even a
 * wrapping tag.
 */
using Lanvoza.Common.BaseStationService.ServiceAuthorization;
using Lanvoza.SystemServices;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class LicenseControl : WebControl
    {
        private readonly string renderFormat = "<a href=\"http://purchase.vendor.example/ViewCertificate.aspx?Host={0}\" target=\"_blank\"><img src=\"" + Globals.ApplicationPath + "/utility/pics/license.jpg\" /></a>";

        protected override void Render(HtmlTextWriter writer)
        {
            var context = HiContext.Current;
            if (!context.IsAgentRequest && CommercialLicenser.CheckCommercial())
            {
                writer.Write(string.Format(this.renderFormat, HiContext.Current.SiteSettings.SiteUrl));
            }
        }
    }
}
