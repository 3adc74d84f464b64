/*
 * Signs an authenticated visitor out and redirects to the site's logout URL. On a request that is
 * not authenticated, it fills the skin's status label with the site name and points the return
 * link to a login page chosen from the referrer. OnInit picks the skin file before the base
 * initialisation runs, and AttachChildControls does both the sign-out and the binding.
 */
namespace Lanvoza.Business.Controls
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Lanvoza.Web.Controls;
    /// <summary>
    /// 演示：退出页面用户控件
    /// </summary>
    [ParseChildren(true)]
    public class Logout : TemplatedWebControl
    {
        //委托子控件
        private Label label = null;
        private HyperLink loginReturnLink = null;
        public Logout()
        {
        }
        protected override void OnInit(EventArgs e)
        {
            //提供默认的皮肤控件
            if (this.SkinName == null)
            {
                // With no SkinName set, this default skin is used; otherwise SkinName is taken as
                // the skin file name itself.
                this.ExternalSkinFileName = "Skin-Logout.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            // Sign-out only happens for authenticated requests, so the binding below is reached
            // only when the visitor is already signed out.
            if (Context.Request.IsAuthenticated)
            {
                //退出用户
                System.Web.Security.FormsAuthentication.SignOut();
                // A persistent auth cookie is built for the current user name only so it can be
                // handed to DeleteCookie, which removes the matching cookie through the user's
                // cookie helper.
                HttpCookie commentAuthCookie = System.Web.Security.FormsAuthentication.GetAuthCookie(Lanvoza.SystemServices.HiContext.Current.UserName, true);
                Lanvoza.SystemServices.UserCookie cookie = Lanvoza.SystemServices.HiContext.Current.User.GetUserCookie();
                cookie.DeleteCookie(commentAuthCookie);
                Lanvoza.SystemServices.Roles.SignOut();
                // Redirect with endResponse true ends the request here, so an authenticated
                // request never reaches the label and link setup.
                Context.Response.Redirect(Lanvoza.SystemServices.Globals.GetSiteUrls().Logout, true);
            }
            label = (Label)this.FindControl("LogoutText");
            loginReturnLink = (HyperLink)this.FindControl("LoginReturnLink");
            Lanvoza.SystemServices.HiContext context = Lanvoza.SystemServices.HiContext.Current;
            if (label != null)
            {
                // The global resource "IDS_Logout_Status" is a format string whose {0} receives
                // the site name, formatted with the invariant culture.
                label.Text = string.Format(System.Globalization.CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Logout_Status"), context.SiteSettings.SiteName);
            }
            //返回链接ID委托
            string referrer = string.Empty;
            if (loginReturnLink != null)
            {
                // With no referrer, or an empty path, the link goes to the "login_clean" URL,
                // which takes no return path.
                if (context.Context.Request.UrlReferrer == null || string.IsNullOrEmpty(context.Context.Request.UrlReferrer.PathAndQuery))
                {
                    loginReturnLink.NavigateUrl = Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("login_clean");
                }
                else
                {
                    // The referrer is lower-cased so the admin prefix test ignores case; the
                    // lower-cased path is also the one passed on, so the return URL loses its
                    // original casing.
                    referrer = context.Context.Request.UrlReferrer.PathAndQuery.ToLower(System.Globalization.CultureInfo.InvariantCulture);
                    // For example, if the admin location were "/Admin/", a referrer
                    // "/Admin/Orders.aspx?id=5" becomes "/admin/orders.aspx?id=5", matches, and is
                    // sent to the admin login.
                    if (referrer.StartsWith(Lanvoza.SystemServices.Globals.GetSiteUrls().Locations["admin"].ToLower(System.Globalization.CultureInfo.InvariantCulture)))
                    {
                        loginReturnLink.NavigateUrl = Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("admin_login", new object[] { referrer });
                    }
                    else
                    {
                        // Any other referrer path is passed as the single format argument of the
                        // public "login" URL.
                        loginReturnLink.NavigateUrl = Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("login", new object[] { referrer });
                    }
                }
            }
        }
    }
}
