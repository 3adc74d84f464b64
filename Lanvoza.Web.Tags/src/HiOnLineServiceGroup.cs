/*
 * Literal whose text is the online-service markup. It is read at construction, from the agent's
 * user settings on agent requests and from the site settings otherwise.
 */
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Tags
{
    public class HiOnLineServiceGroup:Literal
    {
        public HiOnLineServiceGroup()
        {
            // HiContext.Current must be available at the moment the control is constructed.
            if (HiContext.Current.IsAgentRequest)
            {
                User user = Users.GetUser(HiContext.Current.AgentSettings.UserId);
                Text = user.Settings.OnlineService;
                return;
            }
            SiteSettings siteSettings = HiContext.Current.SiteSettings;
            Text = siteSettings.OnlineService;

        }
    }
}
