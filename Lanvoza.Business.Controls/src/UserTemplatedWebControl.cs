/*
 * Base for templated controls that require a member: any current user who is not a member is
 * redirected to the login URL, which gets the raw requested URL.
 */
using System.Web;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public abstract class UserTemplatedWebControl : TemplatedWebControl
    {
        protected UserTemplatedWebControl()
        {
			if (!HiContext.Current.User.IsMember)
				Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("login", new object[] { Page.Request.RawUrl }), true);
        }
    }
}
