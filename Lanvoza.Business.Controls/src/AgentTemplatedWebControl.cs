/*
 * Base for templated controls that redirects any user who is not an agent to the login page,
 * passing the requested raw URL and ending the response.
 */
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;

namespace Lanvoza.Business.Controls
{
    public abstract class AgentTemplatedWebControl : TemplatedWebControl
    {
        protected AgentTemplatedWebControl()
        {
            if (!HiContext.Current.User.IsAgent)
            {
                Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("login_clean", new object[] { Page.Request.RawUrl }), true);
            }
        }
    }

}
