/*
 * Backs the admin sign-in page. On init it registers a script that lifts the page out of any
 * frame, and it chooses the skin. On the first GET it stores the referring URL in view state, and
 * building the controls signs out any current session. The login button checks the verification
 * code, validates the credentials and requires manager rights before it writes the auth cookie and
 * redirects. ReferralLink carries the referrer from the first request to the login postback, and
 * the redirect prefers ReturnUrl over it.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Validator;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class AdminLogin : SecureTemplatedWebControl
    {
        private TextBox txtAdminName;
        private TextBox txtAdminPassWord;
        private IButton btnAdminLogin;
        private TextBox txtCode;

        protected override void OnInit(EventArgs e)
        {
            string key = "admin-login";
            // The raw URL is JavaScript-string-encoded because it sits inside a double-quoted
            // script literal. When the page is loaded inside a frame, the script sends the top
            // window to this same URL.
            string script = string.Format(CultureInfo.InvariantCulture, "<script>if(top.frames.length > 0) top.location.href=\"{0}\";</script>", new object[] { HttpUtility.JavaScriptStringEncode(base.Page.Request.RawUrl) });
            ClientScriptManager clientScript = base.Page.ClientScript;
            // The fixed key means the block is registered only once per page, even if the control
            // initialises again.
            if (!clientScript.IsClientScriptBlockRegistered(key))
            {
                clientScript.RegisterClientScriptBlock(base.GetType(), key, script);
            }
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Skin-AdminLogin.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Kept in view state so that the referrer seen on the first request survives the login
        /// postback, whose own referrer would be this page.
        /// </summary>
        protected string ReferralLink
        {
            get
            {
                return (this.ViewState["ReferralLink"] as string);
            }
            set
            {
                this.ViewState["ReferralLink"] = value;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!base.Page.IsPostBack)
            {
                Uri urlReferrer = this.Context.Request.UrlReferrer;
                if (urlReferrer != null)
                {
                    this.ReferralLink = urlReferrer.ToString();
                }
            }
        }

        protected override void CreateChildControls()
        {
            // Reaching the login page while authenticated ends that session: the forms ticket, the
            // auth cookie and the role state are all cleared before the form is built.
            if (base.Page.Request.IsAuthenticated)
            {
                FormsAuthentication.SignOut();
                HttpCookie authCookie = FormsAuthentication.GetAuthCookie(HiContext.Current.UserName, true);
                HiContext.Current.User.GetUserCookie().DeleteCookie(authCookie);
                Lanvoza.SystemServices.Roles.SignOut();
            }
            base.CreateChildControls();
        }

        protected override void AttachChildControls()
        {
            this.txtAdminName = (TextBox) this.FindControl("txtAdminName");
            this.txtAdminPassWord = (TextBox) this.FindControl("txtAdminPassWord");
            this.btnAdminLogin = ButtonManager.Create(this.FindControl("btnAdminLogin"));
            this.txtCode = (TextBox) this.FindControl("txtCode");
            this.txtAdminName.Focus();
            // Each control is looked up by a fixed ID, so the skin must contain txtAdminName,
            // txtAdminPassWord, btnAdminLogin and txtCode. The name box gets focus on every load.
            PageTitle.AddSiteNameTitle((string) HttpContext.GetGlobalResourceObject("AdminLogin", "IDM_Login_Title"), HiContext.Current.Context);
            this.InitializeChildControls();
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
            // Page.IsValid gates the whole handler, so when validators fail nothing here runs and
            // no message is shown.
            if (base.Page.IsValid)
            {
                // The verification code is checked before any credential lookup, so a wrong code
                // never reaches Users.ValidUser.
                if (!HiContext.Current.CheckVerifyCode(this.txtCode.Text.Trim()))
                {
                    this.ShowMessage("验证码不正确", false);
                }
                else
                {
                    string str = null;
                    User user = new User();
                    user.IsAnonymous = false;
                    user.Username = this.txtAdminName.Text.Trim();
                    user.Password = this.txtAdminPassWord.Text.Trim();
                    LoginUserStatus status = Users.ValidUser(user);
                    // A valid account without manager rights is refused. Its status is Success,
                    // which none of the branches below match, so it falls through to the generic
                    // IDS_Login_Error message.
                    if ((status == LoginUserStatus.Success) && user.IsManager)
                    {
                        HttpCookie cookie2 = FormsAuthentication.GetAuthCookie(user.Username, false);
                        HiContext.Current.User.GetUserCookie().WriteCookie(cookie2, 30, false);
                        // The redirect target is chosen in this order: a non-blank ReturnUrl, else
                        // a non-blank ReferralLink, else the admin_default URL.
                        if ((HiContext.Current.ReturnUrl != null) && !string.IsNullOrEmpty(HiContext.Current.ReturnUrl.Trim()))
                        {
                            str = HiContext.Current.ReturnUrl;
                        }
                        if ((str == null) && ((this.ReferralLink != null) && !string.IsNullOrEmpty(this.ReferralLink.Trim())))
                        {
                            str = this.ReferralLink;
                        }
                        // A target is dropped if it contains the logout, RegisterClew, register,
                        // login_form or vote URL anywhere, compared case-insensitively. For
                        // example, a referrer that is the login_form URL plus a query string
                        // matches, so the user lands on admin_default instead of back on the form.
                        if (!string.IsNullOrEmpty(str) && ((str.ToLower().IndexOf(Globals.GetSiteUrls().Logout.ToLower()) >= 0) || (str.ToLower().IndexOf(Globals.GetSiteUrls().UrlData.FormatUrl("RegisterClew").ToLower()) >= 0) || (str.ToLower().IndexOf(Globals.GetSiteUrls().UrlData.FormatUrl("register").ToLower()) >= 0) || (str.ToLower().IndexOf(Globals.GetSiteUrls().UrlData.FormatUrl("login_form").ToLower()) >= 0) || (str.ToLower().IndexOf(Globals.GetSiteUrls().UrlData.FormatUrl("vote").ToLower()) >= 0)))
                        {
                            str = null;
                        }
                        if (str != null)
                        {
                            base.LeaveSecureConnection(str);
                        }
                        else
                        {
                            base.LeaveSecureConnection(Globals.GetSiteUrls().UrlData.FormatUrl("admin_default"));
                        }
                    }
                    else if (status == LoginUserStatus.AccountBanned)
                    {
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("AdminLogin", "IDS_AccountBanned"), false);
                    }
                    else if (status == LoginUserStatus.AccountDisapproved)
                    {
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("AdminLogin", "IDS_AccountDisapproved"), false);
                    }
                    else if (status == LoginUserStatus.AccountPending)
                    {
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("AdminLogin", "IDS_AccountPending"), false);
                    }
                    else if (status == LoginUserStatus.InvalidCredentials)
                    {
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("AdminLogin", "IDS_InvalidCredentials"), false);
                    }
                    else if (status == LoginUserStatus.UnknownError)
                    {
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("AdminLogin", "IDS_UnknownError"), false);
                    }
                    else
                    {
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("AdminLogin", "IDS_Login_Error"), false);
                    }
                }
            }
        }
    }
}
