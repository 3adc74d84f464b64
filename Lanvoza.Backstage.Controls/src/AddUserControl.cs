/*
 * Provides the shared name, email and password form used by the add-agent and add-member pages.
 * AttachChildControls finds the text boxes and sets the user-name client validator's pattern and
 * length bounds from the site settings. ValidatUser repeats the length and password checks on the
 * server. The User, UserMember and UserAgent properties each build a new, unsaved account object
 * from the current text, and ClearValue resets the form after a successful create.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Validator;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class AddUserControl : AdminTemplatedWebControl
    {
        private TextBox txtEmail;
        private TextBox txtPassword;
        private TextBox txtPasswordagain;
        private TextBox txtUserName;
        private ValidateTarget validateTargetUserName;

        protected override void AttachChildControls()
        {
            this.txtUserName = (TextBox) this.FindControl("txtUserName");
            this.txtPassword = (TextBox) this.FindControl("txtPassword");
            this.txtPasswordagain = (TextBox) this.FindControl("txtPasswordagain");
            this.txtEmail = (TextBox) this.FindControl("txtEmail");
            this.validateTargetUserName = (ValidateTarget) this.FindControl("validateTargetUserName");
            // The validator target is optional in the skin; without it no client-side rule is set.
            if (this.validateTargetUserName != null)
            {
                foreach (ClientValidator validator in this.validateTargetUserName.Validators)
                {
                    // Only InputStringClientValidator instances are configured; other validators
                    // in the list keep their own settings.
                    if (validator is InputStringClientValidator)
                    {
                        (validator as InputStringClientValidator).Regex = "[一-龥a-zA-Z]+[一-龥_a-zA-Z0-9]*";
                        (validator as InputStringClientValidator).LowerBound = HiContext.Current.SiteSettings.UsernameMinLength;
                        (validator as InputStringClientValidator).UpperBound = HiContext.Current.SiteSettings.UsernameMaxLength;
                    }
                }
            }
        }

        /// <summary>
        /// Empties the name and email only; the password boxes are not touched.
        /// </summary>
        public void ClearValue()
        {
            this.txtEmail.Text = string.Empty;
            this.txtUserName.Text = string.Empty;
        }

        /// <summary>
        /// Each read creates a new object. The name and email are trimmed and HTML-encoded, while
        /// the password is only trimmed.
        /// </summary>
        public User User
        {
            get
            {
                HiContext current = HiContext.Current;
                User user = new User();
                user.Username = current.Context.Server.HtmlEncode(this.txtUserName.Text.Trim());
                user.Email = current.Context.Server.HtmlEncode(this.txtEmail.Text.Trim());
                user.Password = this.txtPassword.Text.Trim();
                // PasswordFormat comes from the site settings; the password itself is not
                // encrypted here.
                user.PasswordFormat = HiContext.Current.SiteSettings.PasswordFormat;
                user.AccountStatus = UserAccountStatus.Normal;
                user.IsAnonymous = false;
                return user;
            }
        }

        /// <summary>
        /// Same fields and rules as User, on a UserMember; no rank is set here.
        /// </summary>
        public UserMember UserMember
        {
            get
            {
                HiContext current = HiContext.Current;
                UserMember member = new UserMember();

                member.Username = current.Context.Server.HtmlEncode(this.txtUserName.Text.Trim());
                member.Email = current.Context.Server.HtmlEncode(this.txtEmail.Text.Trim());
                member.Password = this.txtPassword.Text.Trim();
                member.PasswordFormat = HiContext.Current.SiteSettings.PasswordFormat;

                member.AccountStatus = UserAccountStatus.Normal;
                member.IsAnonymous = false;
                return member;
            }
        }

        /// <summary>
        /// Same fields and rules again, on a UserAgent; the caller sets AgentRank.
        /// </summary>
        public UserAgent UserAgent
        {
            get
            {
                HiContext current = HiContext.Current;
                UserAgent user = new UserAgent();


                user.Username = current.Context.Server.HtmlEncode(this.txtUserName.Text.Trim());
                user.Email = current.Context.Server.HtmlEncode(this.txtEmail.Text.Trim());
                user.Password = this.txtPassword.Text.Trim();
                user.PasswordFormat = HiContext.Current.SiteSettings.PasswordFormat;
                user.AccountStatus = UserAccountStatus.Normal;
                user.IsAnonymous = false;
                return user;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Membership/Skin-AddUserControl.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Runs all three checks and appends each failure's formatted message, so one call can
        /// report several problems. For example, a name that is too short plus a mismatched
        /// confirmation give two messages and return false.
        /// </summary>
        public bool ValidatUser(out string message)
        {
            bool valid = true;
            message = string.Empty;

            // Lengths are measured on the raw trimmed text, before encoding. For example, "a&b"
            // counts as 3 here but is stored as "a&amp;b", which is 7 characters.
            if ((this.txtUserName.Text.Trim().Length < HiContext.Current.SiteSettings.UsernameMinLength) || (this.txtUserName.Text.Trim().Length > HiContext.Current.SiteSettings.UsernameMaxLength))
            {
                message = message + Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("AddUserControl", "IDS_Message_UserName_Description"));
                valid = false;
            }
            // The password must be 6 to 20 characters after trimming: "abc12" (5) fails and
            // "abc123" (6) passes.
            if ((this.txtPassword.Text.Trim().Length < 6) || (this.txtPassword.Text.Trim().Length > 20))
            {
                message = message + Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("AddUserControl", "IDS_ErrorMessage_Password_ErrorMessage"));
                valid = false;
            }
            // Both values are trimmed before comparing, so trailing spaces alone don't cause a
            // mismatch.
            if (this.txtPasswordagain.Text.Trim() != this.txtPassword.Text.Trim())
            {
                message = message + Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("AddUserControl", "IDS_ErrorMessage_PasswordAgain_ErrorMessage"));
                valid = false;
            }

            return valid;
        }
    }
}
