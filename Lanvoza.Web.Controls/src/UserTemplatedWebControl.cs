namespace Lanvoza.Web.Components
{
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;

    /// <summary>
    /// Member-centre page: anyone but a logged-in member is sent to the login page, which returns
    /// to this url afterwards.
    /// </summary>
    public abstract class UserTemplatedWebControl : TemplatedWebControl
    {
        protected override void OnInit(EventArgs e)
        {
            if (!HiContext.Current.User.IsMember)
            {
                this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("login", new object[] { this.Page.Request.RawUrl }), true);
            }
            base.OnInit(e);
        }
    }
}
