/*
 * Renders the admin sign-in page and handles its submit. OnInit adds a script that moves the page
 * out of any frame, and OnLoad stores the referring URL in view state on the first request.
 * CreateChildControls signs out whoever is already signed in before the template controls are
 * built. The login click checks the verify code, loads the user by name, requires a manager
 * account and validates the password. It then writes the auth cookie, signs in to each qualifying
 * forum and redirects to a local return or referral URL, or else to the admin home.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.StoreManagement.Components;
using Lanvoza.API.Integration;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    public class AdminLogin : TemplatedWebControl
    {
        private TextBox txtAdminName;
        private TextBox txtAdminPassWord;
        private IButton btnAdminLogin;
        private TextBox txtCode;

        protected override void OnInit(EventArgs e)
        {
            string key = "admin-login";
            // The raw URL is escaped with JavaScriptStringEncode so that quotes or backslashes in
            // the request cannot end the script string. When the page sits inside a frame, the top
            // window is sent to this same URL.
            string script = string.Format(CultureInfo.InvariantCulture, "<script>if(top.frames.length > 0) top.location.href=\"{0}\";</script>", HttpUtility.JavaScriptStringEncode(Page.Request.RawUrl));

            // Define the name and type of the client scripts on the page.
            ClientScriptManager cs = Page.ClientScript;
            if (!cs.IsClientScriptBlockRegistered(key))
            {
                cs.RegisterClientScriptBlock(this.GetType(), key, script);
            }

            base.OnInit(e);
        }

        /// <summary>
        /// Kept in view state because the referrer is read only on the first request; on the login
        /// postback, UrlReferrer would be the login page itself.
        /// </summary>
        protected string ReferralLink
        {
            get
            {
                return ViewState["ReferralLink"] as string;
            }
            set
            {
                ViewState["ReferralLink"] = value;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!Page.IsPostBack)
            {
                // UrlReferrer is null when the browser sends no Referer header, and ReferralLink
                // then stays null.
                Uri referrer = this.Context.Request.UrlReferrer;
                if (referrer != null)
                {
                    this.ReferralLink = referrer.ToString();
                }
            }
        }

        protected override void CreateChildControls()
        {
            // Opening the login page while signed in ends that session: the forms ticket is
            // cleared, the cookie for the current name is deleted and roles are signed out, all
            // before the template controls exist.
            if (Page.Request.IsAuthenticated)
            {
                System.Web.Security.FormsAuthentication.SignOut();
                System.Web.HttpCookie cookie = System.Web.Security.FormsAuthentication.GetAuthCookie(HiContext.Current.UserName, true);
                UserCookie userCookie = HiContext.Current.User.GetUserCookie();

                userCookie.DeleteCookie(cookie);
                Lanvoza.SystemServices.Roles.SignOut();
            }

            base.CreateChildControls();
        }

        protected override void AttachChildControls()
        {
            this.txtAdminName = (TextBox)this.FindControl("txtAdminName");
            this.txtAdminPassWord = (TextBox)this.FindControl("txtAdminPassWord");
            this.btnAdminLogin = ButtonManager.Create(this.FindControl("btnAdminLogin"));
            this.txtCode = (TextBox)this.FindControl("txtCode");
            this.txtAdminName.Focus();
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("AdminLogin", "IDM_Login_Title"), HiContext.Current.Context);
            this.InitializeChildControls();
        }

        /// <summary>
        /// Returns true for relative paths and for http or https URLs on this request's host,
        /// compared without case. For example, "/admin/x.aspx" is allowed. "//host/x" and "\\host"
        /// are refused up front. "javascript:..." parses as absolute with another scheme and
        /// returns false.
        /// </summary>
        private bool IsLocalUrl(string url)
        {
            if (url.StartsWith("//") || url.StartsWith("\\\\") || url.StartsWith("/\\") || url.StartsWith("\\/"))
            {
                return false;
            }
            Uri target;
            if (!Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out target))
            {
                return false;
            }
            // Mono reads a path of this site ("/admin/x.aspx") as an absolute file: URI.
            if (!target.IsAbsoluteUri || (target.IsFile && url.StartsWith("/")))
            {
                return true;
            }
            return (target.Scheme == Uri.UriSchemeHttp || target.Scheme == Uri.UriSchemeHttps) &&
                string.Equals(target.Host, Page.Request.Url.Host, StringComparison.OrdinalIgnoreCase);
        }

        private void InitializeChildControls()
        {
            if (this.btnAdminLogin != null)
            {
                this.btnAdminLogin.Click += new EventHandler(this.btnAdminLogin_Click);
            }
        }

        private void btnAdminLogin_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid)
            {
                return;
            }
            // A wrong verify code stops the login before the user is looked up.
            if (!HiContext.Current.CheckVerifyCode(this.txtCode.Text.Trim()))
            {
                this.ShowMessage("验证码不正确", false);
                return;
            }
            User admin = Users.GetUser(0, this.txtAdminName.Text, false);

            // A missing user, an anonymous account and a non-manager all get the same message from
            // the shared Resources set.
            if (admin == null || admin.IsAnonymous || !admin.IsManager)
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Login_ErrorMessage_InvalidCredentials"), false);
            }
            else
            {
                LoginUserStatus status;
                string url = null;
                // The typed password, untrimmed, is set on the loaded user for ValidUser to check.
                // The forum logins below also use the raw box texts.
                admin.Password = this.txtAdminPassWord.Text;
                status = Users.ValidUser(admin);
                if (status == LoginUserStatus.Success)
                {
                    System.Web.HttpCookie cookie = System.Web.Security.FormsAuthentication.GetAuthCookie(admin.Username, false);
                    UserCookie userCookie = HiContext.Current.User.GetUserCookie();

                    // The cookie is built as non-persistent before WriteCookie stores it.
                    userCookie.WriteCookie(cookie, 30, false);

                    #region 整合内容
                    IList<IntegrationForumInfo> integrationForums = StoreManager.GetIntegrationForum();
                    foreach (IntegrationForumInfo forum in integrationForums)//整合同步登陆
                    {
                        if (forum.IsOff && forum.IsUsing)
                        {
                            IntegrateProvider provider = IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[forum.ApplicationName], forum.IntegrationForumXML);
                            provider.AdminLogin(this.txtAdminName.Text, this.txtAdminPassWord.Text, "index.aspx");
                        }
                    }
                    #endregion
                    HiContext.Current.User = admin;

                    // ReturnUrl takes precedence over ReferralLink, and a blank value of either
                    // counts as absent. For example, a ReturnUrl of "  " with a ReferralLink of
                    // "/admin/orders.aspx" picks the referral link.
                    if (HiContext.Current.ReturnUrl != null && !string.IsNullOrEmpty(HiContext.Current.ReturnUrl.Trim()))
                    {
                        url = HiContext.Current.ReturnUrl;
                    }

                    if (url == null && ReferralLink != null && !string.IsNullOrEmpty(ReferralLink.Trim()))
                    {
                        url = ReferralLink;
                    }

                    // The URL is dropped if it is not local, or if, once lowercased, it contains
                    // the logout, register, login_form or vote URL anywhere, since the match is by
                    // substring.
                    if (!string.IsNullOrEmpty(url))
                    {
                        //不允许跳转到旧的那些页面
                        if (!this.IsLocalUrl(url) ||
                            url.ToLower().IndexOf(Globals.GetSiteUrls().Logout.ToLower()) >= 0 ||
                            url.ToLower().IndexOf(Globals.GetSiteUrls().UrlData.FormatUrl("register").ToLower()) >= 0 ||
                            url.ToLower().IndexOf(Globals.GetSiteUrls().UrlData.FormatUrl("login_form").ToLower()) >= 0 ||
                            url.ToLower().IndexOf(Globals.GetSiteUrls().UrlData.FormatUrl("vote").ToLower()) >= 0)
                        {
                            url = null;
                        }

                    }

                    // Redirect with true ends the response, so nothing after it runs in this
                    // request.
                    if (url != null)
                    {
                        Page.Response.Redirect(url, true);
                    }
                    else
                    {
                        Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_default"), true);
                    }
                }
                else
                    if (status == LoginUserStatus.AccountBanned)
                    {
                        // Each known failure status has its own AdminLogin message; any other
                        // status falls through to the generic login error at the end.
                        this.ShowMessage((string)HttpContext.GetGlobalResourceObject("AdminLogin", "IDS_AccountBanned"), false);
                    }
                    else
                        if (status == LoginUserStatus.AccountDisapproved)
                        {
                            this.ShowMessage((string)HttpContext.GetGlobalResourceObject("AdminLogin", "IDS_AccountDisapproved"), false);
                        }
                        else
                            if (status == LoginUserStatus.AccountPending)
                            {
                                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("AdminLogin", "IDS_AccountPending"), false);
                            }
                            else
                                if (status == LoginUserStatus.InvalidCredentials)
                                {
                                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("AdminLogin", "IDS_InvalidCredentials"), false);
                                }
                                else
                                    if (status == LoginUserStatus.Unknown)
                                    {
                                        this.ShowMessage((string)HttpContext.GetGlobalResourceObject("AdminLogin", "IDS_UnknownError"), false);
                                    }
                                    else
                                    {
                                        this.ShowMessage((string)HttpContext.GetGlobalResourceObject("AdminLogin", "IDS_Login_Error"), false);
                                    }
            }
        }
    }
}
