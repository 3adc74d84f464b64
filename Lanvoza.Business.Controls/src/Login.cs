/*
 * Shows the login form and signs a user in. Any request that arrives already authenticated is
 * first signed out, including its cookies and roles. On the first GET the referring URL is saved
 * in ViewState. On the login click, the code checks the form, the verify code and the credentials
 * in turn. A successful agent or member gets an auth cookie and is redirected to the return URL,
 * the saved referrer or the home page, in that order of preference. Every other outcome stays on
 * the page with a message.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Security.Principal;
using System.Web.Security;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class Login : SecureTemplatedWebControl
    {
        private Common_Login_UserName txtUserName;
        private Common_Login_Password txtPassword;
        private Common_Login_Validate txtNumber;
        private IButton btnLogin;

        /// <summary>
        /// Kept in ViewState so the referrer seen on the first GET is still known on the postback,
        /// when the request's referrer is this login page itself.
        /// </summary>
        protected string ReferralLink
        {
            get { return ViewState["ReferralLink"] as string; }
            set { ViewState["ReferralLink"] = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
                this.ExternalSkinFileName = "Skin-Login.ascx";
            else
                this.ExternalSkinFileName = SkinName;

            base.OnInit(e);
        }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (!Page.IsPostBack)
			{
				Uri referrer = this.Context.Request.UrlReferrer;
				if (referrer != null)
					this.ReferralLink = referrer.ToString();
			}
		}

        protected override void AttachChildControls()
        {
            // Runs on every request, postbacks included, so opening this page ends the current
            // sign-in. The forms ticket is cleared, the user cookie matching an auth cookie for
            // the current name is deleted, and the roles are signed out.
            if (this.Context.Request.IsAuthenticated)
            {
                FormsAuthentication.SignOut();
                HttpCookie httpCookie = FormsAuthentication.GetAuthCookie(HiContext.Current.UserName, true);
                UserCookie uCookie = HiContext.Current.User.GetUserCookie();
                uCookie.DeleteCookie(httpCookie);
                Lanvoza.SystemServices.Roles.SignOut();
            }
            this.txtUserName = (Common_Login_UserName)this.FindControl("txt_Common_Login_UserName");
            this.txtPassword = (Common_Login_Password)this.FindControl("txt_Common_Login_Password");
            this.btnLogin = ButtonManager.Create(this.FindControl("btn_Common_Login_Button"));
            this.txtNumber = (Common_Login_Validate)this.FindControl("txt_Common_Login_Validate");
            this.txtUserName.Focus();
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("Login", "IDS_Login_Title"), HiContext.Current.Context);

            // Attached on every request so that the click raised on the postback is handled.
            this.btnLogin.Click += new EventHandler(btnLogin_Click);
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The checks run in order: validators, then the verify code, then the site-wide login
            // switch, which throws an exception instead of showing a message.
            if (!Page.IsValid)
            {
                return;
            }

            if (!HiContext.Current.CheckVerifyCode(txtNumber.Text))
            {
                ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_ErrorMessage_Number"), false);
                return;
            }

            if (!HiContext.Current.SiteSettings.AllowLogin)
            {
                throw new UserLoginDisabledException();
            }

            LoginUserStatus status;
            User user = new User();
            user.IsAnonymous = false;
            string url = null;
            user.Username = txtUserName.Text;
            user.Password = txtPassword.Text;
            // ValidUser returns a status. Only Success continues to the cookie and redirect; each
            // other status maps to its own resource message below.
            status = Users.ValidUser(user);
            if (status == LoginUserStatus.Success)
            {
                // The role test reads the context's current user. Only agents and members get a
                // cookie; any other kind is shown the invalid-credentials message.
                if (HiContext.Current.User.IsAgent || HiContext.Current.User.IsMember)
                {
                    //此处判断是否是代理，并且是否过期
                    if (HiContext.Current.User.IsAgent)
                    {
                        UserAgent agent = (UserAgent)HiContext.Current.User;
                        // An expired agent has the site settings for its SiteUrl flushed and sees
                        // the invalid-credentials message; no cookie is written.
                        if (System.DateTime.Now >= agent.Expires)
                        {
                            SiteSettingsManager.FlushAgentSettings(agent.SiteUrl);
                            this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_ErrorMessage_InvalidCredentials"), false);
                            return;
                        }
                    }
                    HttpCookie httpCookie = FormsAuthentication.GetAuthCookie(user.Username, false);
                    UserCookie uCookie = HiContext.Current.User.GetUserCookie();
                    uCookie.WriteCookie(httpCookie, 30, false);
                    // ReturnUrl takes precedence over ReferralLink, and blank or whitespace values
                    // of either are ignored.
                    if ((HiContext.Current.ReturnUrl != null) && (!string.IsNullOrEmpty(HiContext.Current.ReturnUrl.Trim())))
                    {
                        url = HiContext.Current.ReturnUrl;
                    }

                    if (url == null && (ReferralLink != null) && (!string.IsNullOrEmpty(ReferralLink.Trim())))
                        url = ReferralLink;

                    // The target is dropped when it contains, ignoring case, the logout,
                    // RegisterClew, register, login_form or vote URL. For example, a referrer that
                    // contains the login form's own URL sends the user home instead of back to
                    // this form.
                    if (!string.IsNullOrEmpty(url))
                    {
                        if (url.ToLower().IndexOf(Globals.GetSiteUrls().Logout.ToLower()) >= 0)
                            url = null;
                        else if (url.ToLower().IndexOf(Globals.GetSiteUrls().UrlData.FormatUrl("RegisterClew").ToLower()) >= 0)
                            url = null;
                        else if (url.ToLower().IndexOf(Globals.GetSiteUrls().UrlData.FormatUrl("register").ToLower()) >= 0)
                            url = null;
                        else if (url.ToLower().IndexOf(Globals.GetSiteUrls().UrlData.FormatUrl("login_form").ToLower()) >= 0)
                            url = null;
                        else if (url.ToLower().IndexOf(Globals.GetSiteUrls().UrlData.FormatUrl("vote").ToLower()) >= 0)
                            url = null;
                    }
                    if (url != null)
                    {
                        base.LeaveSecureConnection(url);
                    }
                    else
                    {                        
                        // With no usable target, the user goes to the home URL.
                        base.LeaveSecureConnection(Globals.GetSiteUrls().UrlData.FormatUrl("home"));
                    }
                }
                else
                {
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_ErrorMessage_InvalidCredentials"), false);
                }
            }
            else if (status == LoginUserStatus.AccountBanned)
            {
                ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_ErrorMessage_AccountBanned"), false);
            }
            else if (status == LoginUserStatus.AccountDeleted)
            {
                // A deleted account is shown the disapproved-account message.
                ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_ErrorMessage_AccountDisapproved"), false);
            }
            else if (status == LoginUserStatus.AccountUnapproved)
            {
                ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_ErrorMessage_AccountPending"), false);
            }
            else if (status == LoginUserStatus.InvalidCredential)
            {
                ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_ErrorMessage_InvalidCredentials"), false);
            }
            else if (LoginUserStatus.Error == status)
            {
                // Error and any status not listed above both show the generic login error message.
                ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_Login_Error"), false);
            }
            else
            {
                ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_Login_Error"), false);
            }

        }
    }
}
