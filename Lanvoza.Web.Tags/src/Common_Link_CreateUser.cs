/*
 * Hyperlink to the registration page that renders nothing for members and agents.
 */
using Lanvoza.SystemServices;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_Link_CreateUser : HyperLink
    {

        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            if (HiContext.Current.User.IsMember || HiContext.Current.User.IsAgent)
            {
                return;
            }
            NavigateUrl=Globals.GetSiteUrls().UrlData.FormatUrl("register");
            base.Render(writer);
        }
    }
}
