namespace Lanvoza.Web.Components
{
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;

    /// <summary>
    /// Agent-centre page: anyone but a logged-in agent is sent to the login page, which returns to
    /// this url afterwards.
    /// </summary>
    public abstract class AgentTemplatedWebControl : TemplatedWebControl
    {
        protected override void OnInit(EventArgs e)
        {
            if (!HiContext.Current.User.IsAgent)
            {
                this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("login_clean", new object[] { this.Page.Request.RawUrl }), true);
            }
            base.OnInit(e);
        }
    }
}
