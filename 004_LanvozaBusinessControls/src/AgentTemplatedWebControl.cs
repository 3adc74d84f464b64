using Lanvoza.CoreService;
using Lanvoza.Controls;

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
