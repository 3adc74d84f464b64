/*
 * A login box that switches between a logged-in panel and a login panel based on whether the
 * current user is an agent or a member. On first load it fills the account balance, rank name and
 * cart total into whichever literals the skin provides. The login button handler checks the verify
 * code and the site's login setting, validates the credentials, and then rejects expired agents or
 * users who are neither agent nor member. For a successful login it writes the auth cookie and
 * registers a script that reloads the top window. Each failure status maps to a message from the
 * "Login" global resource file.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 登录切换
    /// </summary>
    public class Common_LoginDecide : Lanvoza.Web.Controls.TemplatedWebControl
    {
        /// <summary>
        /// pnlLogout is the panel shown to signed-in agents and members; pnlLogin is the panel
        /// shown to everyone else.
        /// </summary>
        private Panel pnlLogout, pnlLogin;
        private Common_Login_UserName txtUserName;
        private Common_Login_Password txtPassword;
        private Common_Login_Validate txtNumber;
        private Common_ShoppingCart_Money litShoppingCartMoney;
        private Literal litAccount, litUserRank;
        /// <summary>
        /// Created through ButtonManager so that any button type the skin uses can be handled
        /// through one Click event.
        /// </summary>
        private Lanvoza.Web.Controls.IButton btnLogin;
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Default/Skin-Common_Login.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.pnlLogin = (Panel)this.FindControl("pnlLogin");
            this.pnlLogout = (Panel)this.FindControl("pnlLogout");
            this.txtUserName = (Common_Login_UserName)this.FindControl("txt_Common_Login_UserName");
            this.txtPassword = (Common_Login_Password)this.FindControl("txt_Common_Login_Password");
            this.btnLogin = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btn_Common_Login_Button"));
            this.txtNumber = (Common_Login_Validate)this.FindControl("txt_Common_Login_Validate");
            this.litShoppingCartMoney = (Common_ShoppingCart_Money)this.FindControl("lit_Common_ShoppingCart_Money");
            this.litAccount = (Literal)this.FindControl("litAccount");
            this.litUserRank = (Literal)this.FindControl("litUserRank");
            // The skin may omit the button; the handler is attached only when the button exists.
            if (btnLogin != null)
            {
                this.btnLogin.Click += new EventHandler(btnLogin_Click); 
            }
            // The two panels are always opposites, so exactly one of them is visible.
            this.pnlLogout.Visible = HiContext.Current.User.IsAgent || HiContext.Current.User.IsMember;
            this.pnlLogin.Visible = !pnlLogout.Visible;
            if (!Page.IsPostBack)
            {
                if (this.litAccount != null)
                {
                    // The balance comes from the current user's account summary (see accountMeney)
                    // and is formatted as money.
                    this.litAccount.Text = Formatter.FormatMoney(this.accountMeney());
                }
                if (this.litUserRank != null)
                {
                    // The rank name is HTML-decoded before display.
                    this.litUserRank.Text = Globals.HtmlDecode(UserInfo());
                }
                if (this.litShoppingCartMoney != null)
                {
                    ShoppingCartInfo shoppingCart = ShoppingCartProcessor.GetShoppingCart();
                    // The cart goes through the promotion processor before GetTotal is read, so
                    // the total shown is the one after promotions are applied.
                    Lanvoza.Common.PromoteProcessor.ProcessShoppingCart(shoppingCart);
                    if (shoppingCart != null)
                    {
                        this.litShoppingCartMoney.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(shoppingCart.GetTotal()));
                    }
                    else
                    {
                        // When no cart exists, the total shown is a scaled and formatted zero
                        // rather than an empty string.
                        this.litShoppingCartMoney.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(0));
                    }
                }
            }
        }

        /// <summary>
        /// Reads AccountAmount from the summary returned for the current user's id, without
        /// checking the summary for null.
        /// </summary>
        private decimal accountMeney()
        {
            AccountSummaryInfo accountsummary = UserControlPanel.GetAccountSummary(HiContext.Current.User.UserId);
            return accountsummary.AccountAmount;
        }

        /// <summary>
        /// Returns the rank name for agents or members, or an empty string when no rank is found.
        /// If a user is both, the member rank replaces the agent rank because it is checked second.
        /// </summary>
        private string UserInfo()
        {
            string userRank = string.Empty;
            User aUser = HiContext.Current.User;
            if (aUser.IsAgent)
            {
                AgentialRankInfo agenttRank = Lanvoza.Common.Member.GetAgentialRank(((UserAgent)aUser).AgentRank.Value);
                if (agenttRank != null)
                {
                    userRank = agenttRank.Name;
                }
            }
            if (aUser.IsMember)
            {
                MemberRankInfo memberRank = Lanvoza.Common.Member.GetMemberRank(((UserMember)aUser).UserRank.Value);
                if (memberRank != null)
                {
                    userRank = memberRank.Name;
                }
            }
            return userRank;
        }

        /// <summary>
        /// Validation runs in a fixed order: page validators, then the verify code, then the site's
        /// AllowLogin setting (which throws rather than showing a message), then the credentials.
        /// Each failing step returns before any cookie is written.
        /// </summary>
        void btnLogin_Click(object sender, EventArgs e)
        {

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
            LoginUserStatus userStatus;
            // A fresh non-anonymous User carries only the entered name and password into
            // ValidUser.
            User loginUser = new User();
            loginUser.IsAnonymous = false;
            loginUser.Username = txtUserName.Text;
            loginUser.Password = txtPassword.Text;
            userStatus = Lanvoza.SystemServices.Users.ValidUser(loginUser);
            if (userStatus == LoginUserStatus.Success )
            {
                // After a Success status, the role checks read HiContext.Current.User rather than
                // loginUser.
                if (HiContext.Current.User.IsAgent || HiContext.Current.User.IsMember)
                {
                    if (HiContext.Current.User.IsAgent)
                    {
                        UserAgent agent = (UserAgent)HiContext.Current.User;
                        // An agent whose Expires time has passed gets the agent's site settings
                        // flushed and sees the invalid-credentials message, and no cookie is
                        // written.
                        if (DateTime.Now >= agent.Expires)
                        {
                            SiteSettingsManager.FlushAgentSettings(agent.SiteUrl);
                            ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_ErrorMessage_InvalidCredentials"), false);
                            return;
                        }
                    }
                    // The forms auth cookie is built as non-persistent and then handed to the
                    // user's cookie writer.
                    HttpCookie authorCookie = FormsAuthentication.GetAuthCookie(loginUser.Username, false);
                    UserCookie userCookie = HiContext.Current.User.GetUserCookie();
                    userCookie.WriteCookie(authorCookie, 30, false);
                    // The script is registered at most once per page under the key "Quick_Login".
                    // When the page is inside frames, it reloads the top window so the whole site
                    // reflects the login.
                    if (!Page.ClientScript.IsClientScriptBlockRegistered("Quick_Login"))
                    {
                        Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "Quick_Login", "<script language=\"javascript\">if(top.frames.length > 0) top.location.href=top.location.href;</script>");
                    }
                }
                else
                {
                    // Valid credentials for a user who is neither agent nor member get the generic
                    // login error.
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_Login_Error"), false);
                    return;
                }
            }
            else
            {
                // Each failure status maps to its own resource message; UnknowError and any
                // unlisted status share IDS_Login_Error.
                if (userStatus == LoginUserStatus.IsBanned)
                {
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_ErrorMessage_AccountBanned"), false);
                    return;
                }
                else if (userStatus == LoginUserStatus.IsDisapproved)
                {
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_ErrorMessage_AccountDisapproved"), false);
                    return;
                }
                else if (userStatus == LoginUserStatus.IsPendingApproval)
                {
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_ErrorMessage_AccountPending"), false);
                    return;
                }
                else if (userStatus == LoginUserStatus.InvalidCredentials)
                {
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_ErrorMessage_InvalidCredentials"), false);
                    return;
                }
                else if (userStatus == LoginUserStatus.UnknowError)
                {
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_Login_Error"), false);
                    return;
                }
                else
                {
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("Login", "IDS_Login_Error"), false);
                }
            }
        }
    }
}
