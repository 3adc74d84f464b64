/*
 * Renders a member registration form from an external skin and turns a valid submission into a new
 * member account. OnInit chooses the skin file, and AttachChildControls finds the skin's child
 * controls by ID and hooks the button and checkbox events. On first load only, it also fills in
 * the terms text, the step label, the password rows and the username validator limits from site
 * settings. btnRegister_Click runs its checks in a fixed order and stops at the first failure with
 * a message; otherwise it builds a UserMember, resolves rank and parent, hashes the trade
 * password, creates the account and redirects only on success. The site's AccountActivation
 * setting shapes both the first-load layout and the submit logic.
 */
namespace Lanvoza.Business.Controls
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Lanvoza.Web.Validator;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.Common;

    /// <summary>
    /// With ParseChildren(true), nested markup inside the control tag is parsed as properties
    /// rather than added as child controls.
    /// </summary>
    [ParseChildren(true)]
    public class Register : TemplatedWebControl
    {
        /// <summary>
        /// These child controls are filled in by AttachChildControls from the loaded skin. Each one
        /// is null until then, and stays null if the skin has no control with the expected ID.
        /// </summary>
        private Common_Register_Clause litlAgreemen;
        private Common_Register_UserName txtUserName;
        private Common_Register_Password txtPassword;
        private Common_Register_AffirmPassword txtPassword2;
        private Common_Register_Email txtEmail;
        private Common_Register_Commend txtCommendUserId;
        private Common_Register_Validate txtNumber;
        private Common_Register_TradePassword txtTradeKey;
        private Common_Register_AffirmTradePassword txtTradeKey2;
        private Common_Register_TradePasswordIsPassword checkTradeKey;
        private IButton btnRegister;
        private HtmlTableRow tblrPassword;
        private HtmlTableRow tblrPassword2;
        private HtmlTableRow tblrTradePassword;
        private HtmlControl spanPassword;
        private Common_Register_StepInfo litStepInfo;
        private ValidateTarget validateTargetUserName;
        /// <summary>
        /// Captured from HiContext.Current when the control is constructed; site settings and agent
        /// data are read through it during both setup and submit.
        /// </summary>
        private HiContext hiContext = HiContext.Current;


        protected override void OnInit(EventArgs e)
        {
            // Without a SkinName the default file "Skin-Register.ascx" is used; otherwise SkinName
            // is taken as the whole file name.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-Register.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Each ID is a prefix (div_, txt_, chk_ or btn_, lit_) joined to the control's type
            // name, so skin IDs must follow that pattern. A control with the right ID but a
            // different type makes the cast throw InvalidCastException.
            this.litlAgreemen = (Common_Register_Clause)this.FindControl("div_" + "Common_Register_Clause");
            this.txtUserName = (Common_Register_UserName)this.FindControl("txt_" + "Common_Register_UserName");
            this.txtPassword = (Common_Register_Password)this.FindControl("txt_" + "Common_Register_Password");
            this.txtPassword2 = (Common_Register_AffirmPassword)this.FindControl("txt_" + "Common_Register_AffirmPassword");
            this.txtEmail = (Common_Register_Email)this.FindControl("txt_" + "Common_Register_Email");
            this.txtCommendUserId = (Common_Register_Commend)this.FindControl("txt_" + "Common_Register_Commend");
            this.txtNumber = (Common_Register_Validate)this.FindControl("txt_" + "Common_Register_Validate");
            this.txtTradeKey = (Common_Register_TradePassword)this.FindControl("txt_" + "Common_Register_TradePassword");
            this.txtTradeKey2 = (Common_Register_AffirmTradePassword)this.FindControl("txt_" + "Common_Register_AffirmTradePassword");
            this.checkTradeKey = (Common_Register_TradePasswordIsPassword)this.FindControl("chk_" + "Common_Register_TradePasswordIsPassword");
            // The found control is wrapped by ButtonManager.Create into an IButton, so the Click
            // event below is reached through that interface.
            this.btnRegister = ButtonManager.Create(this.FindControl("btn_" + "Common_Register_Button"));
            this.tblrPassword = (HtmlTableRow)this.FindControl("tblrPassword");
            this.tblrPassword2 = (HtmlTableRow)this.FindControl("tblrPassword2");
            this.tblrTradePassword = (HtmlTableRow)this.FindControl("tblrTradePassword");
            this.spanPassword = (HtmlControl)this.FindControl("spanPassword");
            this.litStepInfo = (Common_Register_StepInfo)this.FindControl("lit_" + "Common_Register_StepInfo");
            this.validateTargetUserName = (ValidateTarget)this.FindControl("validateTargetUserName");
            //页面标题
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("register", "IDS_PageTitle"), HiContext.Current.Context);
            // Handlers are attached on every request, postbacks included, and with no null check,
            // so the skin must contain both the register button and the trade-key checkbox.
            this.btnRegister.Click += new EventHandler(this.btnRegister_Click);
            this.checkTradeKey.CheckedChanged += new EventHandler(this.checkTradeKey_CheckedChanged);

            // The defaults below are applied only on first load, so a postback does not reset
            // them.
            if (!Page.IsPostBack)
            {
                if (litlAgreemen != null)
                {
                    // An empty or null TermsOfService setting falls back to the default terms from
                    // the global "Resources" file.
                    if (!String.IsNullOrEmpty(hiContext.SiteSettings.TermsOfService))
                    {
                        litlAgreemen.InnerHtml = hiContext.SiteSettings.TermsOfService;
                    }
                    else
                    {
                        litlAgreemen.InnerHtml = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_DefaultTermsOfService");
                    }
                }
                // Under EmailAuto both password rows are hidden, because the submit handler
                // generates the password itself. Unlike the terms and step controls, these rows
                // are used without a null check.
                tblrPassword.Visible = (hiContext.SiteSettings.AccountActivation != AccountActivation.EmailAuto);
                tblrPassword2.Visible = (hiContext.SiteSettings.AccountActivation != AccountActivation.EmailAuto);
                if (litStepInfo != null)
                {
                    // Only the Auto, Manual and EmailAuto modes set a step label; any other
                    // activation value leaves the label's text unchanged.
                    if (hiContext.SiteSettings.AccountActivation == AccountActivation.Auto)
                    {
                        litStepInfo.Text = (string)HttpContext.GetGlobalResourceObject("register", "IDS_Label_Auto");
                    }
                    else if (hiContext.SiteSettings.AccountActivation == AccountActivation.Manual)
                    {
                        litStepInfo.Text = (string)HttpContext.GetGlobalResourceObject("register", "IDS_Label_Auditing");
                    }
                    else if (hiContext.SiteSettings.AccountActivation == AccountActivation.EmailAuto)
                    {
                        litStepInfo.Text = (string)HttpContext.GetGlobalResourceObject("register", "IDS_Label_Email");
                    }
                }
                if (validateTargetUserName != null)
                {
                    // Only validators of type InputStringClientValidator get the username pattern
                    // and the site's min/max length; other validators on the target keep their
                    // settings.
                    foreach (ClientValidator validator in validateTargetUserName.Validators)
                    {
                        if (validator is Lanvoza.Web.Validator.InputStringClientValidator)
                        {
                            ((Lanvoza.Web.Validator.InputStringClientValidator)validator).Regex = @"[一-龥a-zA-Z]+[一-龥_a-zA-Z0-9]*";
                            ((Lanvoza.Web.Validator.InputStringClientValidator)validator).LowerBound = HiContext.Current.SiteSettings.UsernameMinLength;
                            ((Lanvoza.Web.Validator.InputStringClientValidator)validator).UpperBound = HiContext.Current.SiteSettings.UsernameMaxLength;
                        }
                    }
                }
            }
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            // Submission stops silently when any page validator has failed, before any
            // site-setting check runs.
            if (!Page.IsValid)
            {
                return;
            }
            // The checks that follow return at the first failure with a resource message, so their
            // order decides which error the user sees. Registration being closed is reported
            // before a wrong verification code.
            if (!hiContext.SiteSettings.AllowNewUserRegistration)
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Register", "IDS_ErrorMessage_NotAllowNewUserRegist"), false);
                return;
            }
            // The verification code is checked before any field content, so a wrong code hides
            // every other input error.
            if(!HiContext.Current.CheckVerifyCode(this.txtNumber.Text))
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Register", "IDS_ErrorMessage_Number"), false);
                return;
            }
            // Length is measured on the trimmed text before HTML encoding, so the stored name can
            // exceed the limit. For example "a&b" passes as 3 characters and is stored as
            // "a&amp;b".
            if ((this.txtUserName.Text.Trim().Length < HiContext.Current.SiteSettings.UsernameMinLength) || (this.txtUserName.Text.Trim().Length > HiContext.Current.SiteSettings.UsernameMaxLength))
            {
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Register", "IDS_ErrorMessage_UserName"), false);
                return;
            }
            if (this.hiContext.SiteSettings.AccountActivation != AccountActivation.EmailAuto)
            {
                // Password checks run only when the user typed a password, meaning outside
                // EmailAuto. Length uses the trimmed text: "abc12 " trims to 5 characters and is
                // rejected, while 6 to 20 characters pass.
                if ((this.txtPassword.Text.Trim().Length < 6) || (this.txtPassword.Text.Trim().Length > 20))
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Register", "IDS_ErrorMessage_Password"), false);
                    return;
                }
                // The confirmation is compared untrimmed, so "secret1" and "secret1 " differ here
                // even though both pass the trimmed length check.
                if (this.txtPassword2.Text != this.txtPassword.Text)
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Register", "IDS_ErrorMessage_PasswordAgain"), false);
                    return;
                }
            }
            // When the checkbox is ticked the trade password is taken from the login password, so
            // its own fields are not checked.
            if (!this.checkTradeKey.Checked)
            {
                // An empty trade key and one of the wrong trimmed length (6 to 20 allowed) both
                // show the same message.
                if (string.IsNullOrEmpty(this.txtTradeKey.Text))
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Register", "IDS_ErrorMessage_Tradekey"), false);
                    return;
                }
                if ((this.txtTradeKey.Text.Trim().Length < 6) || (this.txtTradeKey.Text.Trim().Length > 20))
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Register", "IDS_ErrorMessage_Tradekey"), false);
                    return;
                }
                if (this.txtTradeKey.Text != this.txtTradeKey2.Text)
                {
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Register", "IDS_ErrorMessage_TradekeyAgain"), false);
                    return;
                }
            }
            CreateUserStatus status = CreateUserStatus.UnknownFailure;
            // Rank starts at the site default and may be replaced below by the agent's default
            // rank.
            UserMember user = new UserMember();
            user.UserRank = new int?(Lanvoza.Common.Member.GetDefaultMemberRank());
            user.Username = HiContext.Current.Context.Server.HtmlEncode(this.txtUserName.Text.Trim());
            user.Email = this.txtEmail.Text;
            user.Password = this.txtPassword.Text;
            // Under EmailAuto the typed password is discarded and replaced by one generated by the
            // membership provider, called with the arguments 8 and 2.
            if (hiContext.SiteSettings.AccountActivation == AccountActivation.EmailAuto)
            {
                user.Password = MemberRoleProfileProvider.Instance().Members.GeneratePassword(8, 2);
            }
            user.PasswordFormat = HiContext.Current.SiteSettings.PasswordFormat;
            // Only Manual activation leaves the account waiting for review; Auto and EmailAuto
            // accounts are approved at once.
            if (hiContext.SiteSettings.AccountActivation == AccountActivation.Manual)
            {
                user.AccountStatus = Lanvoza.SystemServices.UserAccountStatus.WaitForReview;
            }
            else
            {
                user.AccountStatus = Lanvoza.SystemServices.UserAccountStatus.Approved;
            }            
            user.IsAnonymous = false;
            user.EnableTradePassword = true;
            user.TradePasswordFormat = MembershipPasswordFormat.Hashed;
            // A new salt is made for each registration and is used when the trade password is
            // encrypted further down.
            user.TradePasswordSalt = Users.CreateSalt();
            if (!string.IsNullOrEmpty(this.txtCommendUserId.Text))
            {
                // The referral name is HTML-encoded before lookup, matching how usernames are
                // stored above; the result is wrapped in int? whatever value comes back.
                user.ReferralUserId = new int?(Member.GetCommendUserId(Globals.HtmlEncode(this.txtCommendUserId.Text)));
            }
            // For an agent request the parent is that agent's user and the rank becomes the
            // agent's default rank, overriding the site default.
            if (hiContext.IsAgentRequest)
            {
                user.ParentUserId = new int?(hiContext.AgentSettings.UserId);
                user.UserRank = new int?(Lanvoza.Common.Member.GetAgentDefaultMemberRank(user.ParentUserId.Value));
            }
            // The AgentId path is tried only if no positive rank exists yet. For example, if the
            // site default rank is 0 on a non-agent request with AgentId 5, agent 5's user becomes
            // the parent and supplies the rank, provided the agent is found.
            if ((user.UserRank == null) || (user.UserRank <= 0))
            {
                if (hiContext.AgentId > 0)
                {
                    UserAgent agent = Users.GetUserAgent(hiContext.AgentId);
                    if (agent != null)
                    {
                        user.ParentUserId = new int?(agent.UserId);
                        user.UserRank = new int?(Lanvoza.Common.Member.GetAgentDefaultMemberRank(agent.UserId));
                    }
                }
            }
            // As a last fallback the site default rank is applied again, so the rank may still be
            // 0 or less if that default is.
            if ((user.UserRank == null) || (user.UserRank <= 0))
            {
                user.UserRank = new int?(Lanvoza.Common.Member.GetDefaultMemberRank());
            }

            //设置修改交易密码
            if (this.checkTradeKey.Checked)
            {
                // Because user.Password was already replaced under EmailAuto, a ticked checkbox in
                // that mode makes the trade password the generated one, not anything the user
                // typed.
                user.TradePassword = user.Password;
            }
            else
            {
                user.TradePassword = this.txtTradeKey.Text;
            }
            // The plain trade password is overwritten by its hashed form, using the Hashed format
            // and the salt set above.
            user.TradePassword = Users.Encrypt(user.TradePasswordFormat, user.TradePassword, user.TradePasswordSalt);
            
            // The encoded username is lower-cased and then compared case-sensitively, so
            // "Anonymous" or "ANONYMOUS" is also refused as a duplicate without calling
            // CreateUserMember.
            if (string.Compare(user.Username.ToLower(CultureInfo.InvariantCulture), "anonymous", false, CultureInfo.InvariantCulture) == 0)
            {
                status = CreateUserStatus.DuplicateUsername;
            }
            else
            {
                try
                {
                    status = Users.CreateUserMember(user, true, true);
                }
                catch (CreateUserException createUserException)
                {
                    // A CreateUserException carries its own status, which is used as-is.
                    status = createUserException.CreateUserStatus;
                }
                catch (Exception exception)
                {
                    // Any other exception is turned into a status by the membership provider
                    // rather than being rethrown.
                    status = MemberRoleProfileProvider.Instance().Members.GetCreateUserStatus(exception);
                }
            }
            // Each known failure shows its own resource message and stops; only Created goes on to
            // the redirect.
            switch (status)
            {
                case CreateUserStatus.DisallowedUsername:
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Register", "IDS_Message_DisallowedUsername"), false);
                    return;

                case CreateUserStatus.DuplicateUsername:
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Register", "IDS_Message_DuplicateUsername"), false);
                    return;

                case CreateUserStatus.DuplicateEmail:
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Register", "IDS_Message_DuplicateEmailAddres"), false);
                    return;

                case CreateUserStatus.InvalidEmail:
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Register", "IDS_Message_InValidEmail"), false);
                    return;

                case CreateUserStatus.InvalidPassword:
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Register", "IDS_Message_InValidPassWord"), false);
                    return;

                case CreateUserStatus.UnknownFailure:
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("Register", "IDS_Message_UnknownFailure"), false);
                    return;

                case CreateUserStatus.Created:
                    break;

                // Any status not listed above ends the handler with no message and no redirect.
                default:
                    return;
            }
            // The success page URL is built from the site URL data under the "RegisterClew" key.
            Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("RegisterClew"));
        }

        private void checkTradeKey_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking the checkbox hides the trade-password row and spanPassword through an inline
            // style, and unticking clears it. Attributes.Add replaces the whole style attribute
            // each time, so any other inline style on those elements is lost.
            if (checkTradeKey.Checked)
            {
                tblrTradePassword.Attributes.Add("style", "display:none;");
                spanPassword.Attributes.Add("style", "display:none;");
            }
            else
            {
                tblrTradePassword.Attributes.Add("style", "");
                spanPassword.Attributes.Add("style", "");
            }
        }
    }
}
