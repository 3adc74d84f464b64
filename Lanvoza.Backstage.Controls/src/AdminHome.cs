/*
 * Renders the admin home shell. It picks the skin at init, then fills a literal with an iframe
 * named Main. The iframe shows the admin summary URL, or the URL-decoded MainFrame value from the
 * current context when one is supplied. The page title is built from the site name and
 * description.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Validator;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class AdminHome : AdminTemplatedWebControl
    {
        private Literal litMainForm;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Skin-AdminHome.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.litMainForm = (Literal) this.FindControl("litMainForm");
            PageTitle.AddTitle(HiContext.Current.SiteSettings.SiteName + " - " + HiContext.Current.SiteSettings.SiteDescription, HiContext.Current.Context);
            string str = Globals.GetSiteUrls().UrlData.FormatUrl("admin_summary");
            if (!string.IsNullOrEmpty(HiContext.Current.MainFrame))
            {
                str = base.Page.Server.UrlDecode(HiContext.Current.MainFrame);
            }
            // The source is attribute-encoded so that quotes or angle brackets in a decoded
            // MainFrame value cannot end the src attribute early.
            this.litMainForm.Text = "<iframe src=\"" + HttpUtility.HtmlAttributeEncode(str) + "\" frameborder=\"0\" width=\"100%\" height=\"100%\" scrolling=\"yes\" name=\"Main\" id=\"Main\">";
        }
    }
}
