/*
 * A hyperlink that, at render time, shows a login link to anonymous users and a logout link to
 * everyone else, with text from MasterPage resources and targets from site URL routes.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.SystemServices;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class LoginLabel : HyperLink
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (HiContext.Current.User.IsAnonymous)
            {
                base.Text = (string) HttpContext.GetGlobalResourceObject("MasterPage", "IDS_Label_Login");
                this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("login_clean");
            }
            else
            {
                base.Text = (string) HttpContext.GetGlobalResourceObject("MasterPage", "IDS_Label_LoginOut");
                this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("logout");
            }
            // Both values are set just before base rendering, so any Text or NavigateUrl given in
            // markup is overwritten on every request.
            base.Render(writer);
        }
    }
}
