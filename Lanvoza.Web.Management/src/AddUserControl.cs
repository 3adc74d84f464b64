/*
 * Holds the username, password, confirmation and email boxes shared by the user-creation pages.
 * AttachChildControls finds them and, when a username validate target exists, sets a pattern and
 * the site's length bounds on its string validators. The User, UserMember and UserAgent properties
 * each build a new object from the current box text on every read. ValidatUser repeats the length
 * and confirmation checks on the server, and ClearValue resets boxes after a successful create.
 */
using System;

using Lanvoza.SystemServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Web.Validator;
using System.Web.Security;
namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    public class AddUserControl : AdminTemplatedWebControl
    {
        private TextBox txtUserName;
        private TextBox txtPassword;
        private TextBox txtPasswordagain;
        private TextBox txtEmail;
        private ValidateTarget validateTargetUserName;

        protected override void AttachChildControls()
        {
            this.txtUserName = (TextBox)this.FindControl("txtUserName");
            this.txtPassword = (TextBox)this.FindControl("txtPassword");
            this.txtPasswordagain = (TextBox)this.FindControl("txtPasswordagain");
            this.txtEmail = (TextBox)this.FindControl("txtEmail");
            this.validateTargetUserName = (ValidateTarget)this.FindControl("validateTargetUserName");
            // The validate target is optional; without it no client rules are set, but ValidatUser
            // still enforces the length bounds.
            if (this.validateTargetUserName != null)
            {
                foreach (ClientValidator validator in this.validateTargetUserName.Validators)
                {
                    // Only InputStringClientValidator instances are changed. Under the pattern,
                    // the first character must come from the given range or be an ASCII letter,
                    // and underscores and digits are allowed after it.
                    if (validator is InputStringClientValidator)
                    {
                        ((InputStringClientValidator)validator).Regex = "[一-龥a-zA-Z]+[一-龥_a-zA-Z0-9]*";
                        ((InputStringClientValidator)validator).LowerBound = HiContext.Current.SiteSettings.UsernameMinLength;
                        ((InputStringClientValidator)validator).UpperBound = HiContext.Current.SiteSettings.UsernameMaxLength;
                    }
                }
            }
        }

        /// <summary>
        /// The username and email are trimmed and HTML-encoded, while the password is only trimmed.
        /// The format comes from the site settings.
        /// </summary>
        public User User
        {
            get
            {
                return new User() 
                { 
                    Username = Globals.HtmlEncode(this.txtUserName.Text.Trim()),
                    Email = Globals.HtmlEncode(this.txtEmail.Text.Trim()),
                    Password = this.txtPassword.Text.Trim(),
                    PasswordFormat = HiContext.Current.SiteSettings.PasswordFormat,
                    AccountStatus = UserAccountStatus.Normal,
                    IsAnonymous = false
                };
            }
        }

        /// <summary>
        /// Builds the same set of field values as User.
        /// </summary>
        public User UserMember
        {
            get
            {
                return new User() 
                { Username = Globals.HtmlEncode(this.txtUserName.Text.Trim()),
                    Email = Globals.HtmlEncode(this.txtEmail.Text.Trim()),
                    Password = this.txtPassword.Text.Trim(),
                    PasswordFormat = HiContext.Current.SiteSettings.PasswordFormat,
                    AccountStatus = UserAccountStatus.Normal,
                    IsAnonymous = false
                };
            }
        }

        /// <summary>
        /// Returns a UserAgent instance typed as User, so callers such as AddAgent get an agent
        /// object through this property.
        /// </summary>
        public User UserAgent
        {
            get
            {

                return new UserAgent()
                {
                    Username = Globals.HtmlEncode(this.txtUserName.Text.Trim()), 
                    Email = Globals.HtmlEncode(this.txtEmail.Text.Trim()),
                    Password = this.txtPassword.Text.Trim(),
                    PasswordFormat = HiContext.Current.SiteSettings.PasswordFormat,
                    AccountStatus = UserAccountStatus.Normal,
                    IsAnonymous = false
                };
            }
        }

        /// <summary>
        /// Each failed check appends its formatted message and clears the flag. For example, a
        /// 5-character password with a mismatched confirmation yields two messages and false.
        /// </summary>
        public bool ValidatUser(out string message)
        {
            bool valid = true;
            message = string.Empty;
            // Length is measured on the trimmed raw text before encoding, so "a&b" counts as 3
            // even though it is stored as "a&amp;b".
            if ((this.txtUserName.Text.Trim().Length < HiContext.Current.SiteSettings.UsernameMinLength) || (this.txtUserName.Text.Trim().Length > HiContext.Current.SiteSettings.UsernameMaxLength))
            {
                message = message + Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("AddUserControl", "IDS_Message_UserName_Description"));
                valid = false;
            }
            // The password must be 6 to 20 characters after trimming, both ends inclusive.
            if ((this.txtPassword.Text.Trim().Length < 6) || (this.txtPassword.Text.Trim().Length > 20))
            {
                message = message + Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("AddUserControl", "IDS_ErrorMessage_Password_ErrorMessage"));
                valid = false;
            }
            // Both values are trimmed before the case-sensitive comparison, so differences only in
            // surrounding spaces are ignored.
            if (this.txtPasswordagain.Text.Trim() != this.txtPassword.Text.Trim())
            {
                message = message + Formatter.FormatErrorMessage((string)HttpContext.GetGlobalResourceObject("AddUserControl", "IDS_ErrorMessage_PasswordAgain_ErrorMessage"));
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// The password and confirmation boxes are left as they are.
        /// </summary>
        public void ClearValue()
        {
            this.txtEmail.Text = string.Empty;
            this.txtUserName.Text = string.Empty;
        }
    }
}
