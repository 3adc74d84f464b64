/*
 * Sends the visitor to the admin login when the return URL lies under the admin location, and to
 * the regular login otherwise.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using HiContext = Lanvoza.SystemServices.HiContext;
using Globals = Lanvoza.SystemServices.Globals;

namespace Lanvoza.Web.Site
{
    public class loginEntry : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            HiContext context = HiContext.Current;
            // The prefix test ignores case on both sides, and an empty return URL always falls
            // through to the regular login.
            if (!string.IsNullOrEmpty(context.ReturnUrl) && context.ReturnUrl.ToLower(System.Globalization.CultureInfo.InvariantCulture)
                .StartsWith(Globals.GetSiteUrls().Locations["admin"].ToLower(System.Globalization.CultureInfo.InvariantCulture)))
            {
                this.Response.Redirect(Globals.GetSiteUrls().AdminLogin,true);
                return;
            }
            this.Response.Redirect(Globals.GetSiteUrls().Login, true);
        }
    }
}
