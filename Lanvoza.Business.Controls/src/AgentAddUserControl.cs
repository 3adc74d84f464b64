/*
 * Builds an agent sign-up form from a skin and turns its input into user objects.
 * AttachChildControls finds the username, password, confirmation and email text boxes and sets the
 * username client validators from site settings. The User and UserMember properties then read
 * those boxes, and ValidatUser checks them on the server. The text box fields are set only in
 * AttachChildControls, so every property and method here needs it to have run first.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Web.Validator;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 创建资讯分销商添加用户控件
    /// </summary>
    public class AgentAddUserControl : AgentTemplatedWebControl
    {
        /// <summary>
        /// Username, password and email inputs are read by both property getters. Only username and
        /// email are cleared by ClearValue.
        /// </summary>
        private TextBox _txtUserName;
        private TextBox _txtPassword;
        /// <summary>
        /// The confirmation box is only compared against the password in ValidatUser and never
        /// copied into a user object.
        /// </summary>
        private TextBox _txtPasswordagain;
        private TextBox _txtEmail;
        /// <summary>
        /// Holds the client-side validators for the username box. It may be absent from the skin,
        /// so it is null-checked before use.
        /// </summary>
        private ValidateTarget validateTargetUserName;

        #region 重写方法

        /// <summary>
        /// A null SkinName selects the default agent skin path, and any other value is used as the
        /// skin file. The choice is made before base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (null == SkinName)
            {
                ExternalSkinFileName = "Agent/Skin-AgentAddUserControl.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            // A direct cast returns null when a control is missing but throws when the found
            // control has another type. The text box fields are not null-checked later.
            this._txtUserName = (TextBox)this.FindControl("txtUserName");
            this._txtPassword = (TextBox)this.FindControl("txtPassword");
            this._txtPasswordagain = (TextBox)this.FindControl("txtPasswordagain");
            this._txtEmail = (TextBox)this.FindControl("txtEmail");
            this.validateTargetUserName = (ValidateTarget)this.FindControl("validateTargetUserName");
            // Only InputStringClientValidator entries are changed. They get a pattern that needs a
            // letter (the CJK range or Latin) first, followed by letters, underscores or digits,
            // and length bounds from the site's username settings. Other validators keep their
            // skin settings.
            if (this.validateTargetUserName!=null)
            {
                foreach (ClientValidator val in this.validateTargetUserName.Validators)
                {
                    if (val is InputStringClientValidator)
                    {
                        ((InputStringClientValidator)val).Regex = "[一-龥a-zA-Z]+[一-龥_a-zA-Z0-9]*";
                        ((InputStringClientValidator)val).LowerBound = HiContext.Current.SiteSettings.UsernameMinLength;
                        ((InputStringClientValidator)val).UpperBound = HiContext.Current.SiteSettings.UsernameMaxLength;
                    }
                }
                
            }
            
        }
        #endregion

        #region 创建一个资讯分销商分销商，并根据传入参数，赋给用户可变的属性值
        /// <summary>
        /// 获取资讯分销商用户
        /// </summary>
        public User User
        {
            get
            {
                HiContext context = HiContext.Current;
                User user = new User();
                // Username and email are trimmed and then HTML-encoded, while the password is only
                // trimmed. Each read builds a new object with normal status, not anonymous.
                user.Username = context.Context.Server.HtmlEncode(this._txtUserName.Text.Trim());
                user.Email = context.Context.Server.HtmlEncode(this._txtEmail.Text.Trim());
                user.Password = this._txtPassword.Text.Trim();
                user.PasswordFormat = HiContext.Current.SiteSettings.PasswordFormat;
                user.AccountStatus = UserAccountStatus.Normal;
                user.IsAnonymous = false;
                return user;
            }
        }
        /// <summary>
        /// 获取资讯分销商用户明细
        /// </summary>
        public UserMember UserMember
        {
            // Fills the same fields as User in the same way, but as a UserMember. Each read
            // creates a fresh instance.
            get
            {
                HiContext context = HiContext.Current;
                UserMember member = new UserMember();
                member.Username = context.Context.Server.HtmlEncode(this._txtUserName.Text.Trim());
                member.Email = context.Context.Server.HtmlEncode(this._txtEmail.Text.Trim());
                member.Password = this._txtPassword.Text.Trim();
                member.PasswordFormat = HiContext.Current.SiteSettings.PasswordFormat;
                member.AccountStatus = UserAccountStatus.Normal;
                member.IsAnonymous = false;
                return member;
            }
        }
        /// <summary>
        /// 验证资讯分销商用户
        /// </summary>
        /// <param name="message">返回错误信息</param>
        public bool ValidatUser(out string message)
        {
            // Every failing rule appends its formatted resource message and none stops early, so
            // several errors can come back together. Example: with a valid username, password
            // "abc" and confirmation "abcd", both the length and the mismatch messages are added
            // and false is returned.
            bool valid = true;
            message = string.Empty;
            if ((this._txtUserName.Text.Trim().Length < HiContext.Current.SiteSettings.UsernameMinLength) || (this._txtUserName.Text.Trim().Length > HiContext.Current.SiteSettings.UsernameMaxLength))
            {
                message = message + Formatter.FormatErrorMessage(((string)HttpContext.GetGlobalResourceObject("AddUserControl", "IDS_Message_UserName_Description")));
                valid = false;
            }
            // The password length limits of 6 to 20 are fixed here and inclusive, measured after
            // trimming. Email is not checked at all.
            if ((this._txtPassword.Text.Trim().Length < 6) || (this._txtPassword.Text.Trim().Length > 20))
            {
                message = message + Formatter.FormatErrorMessage(((string)HttpContext.GetGlobalResourceObject("AddUserControl", "IDS_ErrorMessage_Password_ErrorMessage")));
                valid = false;
            }
            // Both values are trimmed before comparing, so differences only in leading or trailing
            // spaces still count as a match.
            if (this._txtPasswordagain.Text.Trim() != this._txtPassword.Text.Trim())
            {
                message = message + Formatter.FormatErrorMessage(((string)HttpContext.GetGlobalResourceObject("AddUserControl", "IDS_ErrorMessage_PasswordAgain_ErrorMessage")));
                valid = false;
            }
            return valid;
        }


        /// <summary>
        /// 清空输入的信息
        /// </summary>
        public void ClearValue()
        {
            // Clears only email and username. The password boxes keep their text.
            this._txtEmail.Text = string.Empty;
            this._txtUserName.Text = string.Empty;
        }
        #endregion
    }
}
