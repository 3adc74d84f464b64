namespace Lanvoza.SystemServices
{
    using System;
    using System.Web.Security;

    /// <summary>
    /// A user of the site: the membership account (Member) plus the profile kept in Lanvoza_UserProfile.
    /// </summary>
    [Serializable]
    public class User
    {
        private int _userId;
        private string _username;
        private string _password;
        private string _passwordQuestion;
        private string _passwordAnswer;
        private MembershipPasswordFormat _passwordFormat = MembershipPasswordFormat.Hashed;
        private string _email;
        private UserAccountStatus _accountStatus = UserAccountStatus.Normal;
        private bool _isAnonymous = false;
        private bool _isIgnored = false;
        private bool _forceLogin = false;
        private string _appUserToken;
        private string _realName;
        private int? _regionId;
        private string _address;
        private string _qQ;
        private string _mSN;
        private string _telPhone;
        private string _cellPhone;
        private bool _enableDisplayInMemberList = true;
        private bool _enablePrivateMessages = true;
        private bool _enableOnlineStatus = true;
        private bool _enableEmail = true;
        private bool _enableHtmlEmail = true;
        private bool _enableAvatar = false;
        private bool _hasAvatar = false;
        private bool _isAvatarApproved = false;
        private bool _enableTradePassword = false;
        private string _tradePassword;
        private string _tradePasswordSalt;
        private MembershipPasswordFormat _tradePasswordFormat = MembershipPasswordFormat.Hashed;
        private int? _userRank;
        private int? _parentUserId;
        private int? _referralUserId;
        private int? _templetId;
        private int? _agentRank;
        private decimal _balance = 0;
        private int _points = 0;
        private decimal _expenditure = 0;
        private DateTime _dateCreated = DateTime.Now;
        private DateTime _lastLogin = DateTime.Now;
        private DateTime _lastActivity = DateTime.Now;
        private bool _isMember = false;
        private bool _isAgent = false;
        private bool _isManager = false;
        private bool _isAdministrator = false;
        private SubSiteSettings _settings;
        private string _avatarUrl;
        private IMembershipUser _member;
        private Profile _profile = new Profile();

        public User()
        {
        }

        public User(IMembershipUser member)
        {
            this.RefreshMembershipUser(member);
        }

        /// <summary>
        /// The profile id (hi_UserId); 0 for a user not yet saved.
        /// </summary>
        public int UserId
        {
            get { return this._userId; }
            set { this._userId = value; }
        }

        public string Username
        {
            get { return this._username; }
            set { this._username = value; }
        }

        /// <summary>
        /// The clear password, set only while a user is created or changes password.
        /// </summary>
        public string Password
        {
            get { return this._password; }
            set { this._password = value; }
        }

        public string PasswordQuestion
        {
            get { return this._passwordQuestion; }
            set { this._passwordQuestion = value; }
        }

        public string PasswordAnswer
        {
            get { return this._passwordAnswer; }
            set { this._passwordAnswer = value; }
        }

        public MembershipPasswordFormat PasswordFormat
        {
            get { return this._passwordFormat; }
            set { this._passwordFormat = value; }
        }

        public string Email
        {
            get { return this._email; }
            set
            {
                this._email = value;
                // The membership account keeps the address that UpdateUser saves.
                if (this._member != null)
                {
                    this._member.Email = value;
                }
            }
        }

        public UserAccountStatus AccountStatus
        {
            get { return this._accountStatus; }
            set { this._accountStatus = value; }
        }

        public bool IsAnonymous
        {
            get { return this._isAnonymous; }
            set { this._isAnonymous = value; }
        }

        public bool IsIgnored
        {
            get { return this._isIgnored; }
            set { this._isIgnored = value; }
        }

        public bool ForceLogin
        {
            get { return this._forceLogin; }
            set { this._forceLogin = value; }
        }

        public string AppUserToken
        {
            get { return this._appUserToken; }
            set { this._appUserToken = value; }
        }

        public string RealName
        {
            get { return this._realName; }
            set { this._realName = value; }
        }

        /// <summary>
        /// The birth date, one value with Profile.BirthDate (the older parts' name for it).
        /// </summary>
        public DateTime? BirthDate
        {
            get { return this._profile.BirthDate; }
            set { this._profile.BirthDate = value; }
        }

        /// <summary>
        /// The gender, one value with Profile.Gender (the older parts' name for it).
        /// </summary>
        public int Gender
        {
            get { return this._profile.Gender; }
            set { this._profile.Gender = value; }
        }

        public int? RegionId
        {
            get { return this._regionId; }
            set { this._regionId = value; }
        }

        public string Address
        {
            get { return this._address; }
            set { this._address = value; }
        }

        public string QQ
        {
            get { return this._qQ; }
            set { this._qQ = value; }
        }

        public string MSN
        {
            get { return this._mSN; }
            set { this._mSN = value; }
        }

        public string TelPhone
        {
            get { return this._telPhone; }
            set { this._telPhone = value; }
        }

        public string CellPhone
        {
            get { return this._cellPhone; }
            set { this._cellPhone = value; }
        }

        public bool EnableDisplayInMemberList
        {
            get { return this._enableDisplayInMemberList; }
            set { this._enableDisplayInMemberList = value; }
        }

        public bool EnablePrivateMessages
        {
            get { return this._enablePrivateMessages; }
            set { this._enablePrivateMessages = value; }
        }

        public bool EnableOnlineStatus
        {
            get { return this._enableOnlineStatus; }
            set { this._enableOnlineStatus = value; }
        }

        public bool EnableEmail
        {
            get { return this._enableEmail; }
            set { this._enableEmail = value; }
        }

        public bool EnableHtmlEmail
        {
            get { return this._enableHtmlEmail; }
            set { this._enableHtmlEmail = value; }
        }

        public bool EnableAvatar
        {
            get { return this._enableAvatar; }
            set { this._enableAvatar = value; }
        }

        public bool HasAvatar
        {
            get { return this._hasAvatar; }
            set { this._hasAvatar = value; }
        }

        public bool IsAvatarApproved
        {
            get { return this._isAvatarApproved; }
            set { this._isAvatarApproved = value; }
        }

        public bool EnableTradePassword
        {
            get { return this._enableTradePassword; }
            set { this._enableTradePassword = value; }
        }

        public string TradePassword
        {
            get { return this._tradePassword; }
            set { this._tradePassword = value; }
        }

        public string TradePasswordSalt
        {
            get { return this._tradePasswordSalt; }
            set { this._tradePasswordSalt = value; }
        }

        public MembershipPasswordFormat TradePasswordFormat
        {
            get { return this._tradePasswordFormat; }
            set { this._tradePasswordFormat = value; }
        }

        /// <summary>
        /// The member rank (Lanvoza_MemberRanks) or null.
        /// </summary>
        public int? UserRank
        {
            get { return this._userRank; }
            set { this._userRank = value; }
        }

        /// <summary>
        /// The agent a member belongs to, or null for a member of the main site.
        /// </summary>
        public int? ParentUserId
        {
            get { return this._parentUserId; }
            set { this._parentUserId = value; }
        }

        /// <summary>
        /// The member who referred this one, or null.
        /// </summary>
        public int? ReferralUserId
        {
            get { return this._referralUserId; }
            set { this._referralUserId = value; }
        }

        public int? TempletId
        {
            get { return this._templetId; }
            set { this._templetId = value; }
        }

        public int? AgentRank
        {
            get { return this._agentRank; }
            set { this._agentRank = value; }
        }

        public decimal Balance
        {
            get { return this._balance; }
            set { this._balance = value; }
        }

        public int Points
        {
            get { return this._points; }
            set { this._points = value; }
        }

        public decimal Expenditure
        {
            get { return this._expenditure; }
            set { this._expenditure = value; }
        }

        public DateTime DateCreated
        {
            get { return this._dateCreated; }
            set { this._dateCreated = value; }
        }

        public DateTime LastLogin
        {
            get { return this._lastLogin; }
            set { this._lastLogin = value; }
        }

        public DateTime LastActivity
        {
            get { return this._lastActivity; }
            set { this._lastActivity = value; }
        }

        /// <summary>
        /// True for a shop member (role Member).
        /// </summary>
        public bool IsMember
        {
            get { return this._isMember; }
            set { this._isMember = value; }
        }

        /// <summary>
        /// True for an agent (role Agent); Settings holds the agent's own site.
        /// </summary>
        public bool IsAgent
        {
            get { return this._isAgent; }
            set { this._isAgent = value; }
        }

        /// <summary>
        /// True for a back-office user (role Manager or SystemAdministrator).
        /// </summary>
        public bool IsManager
        {
            get { return this._isManager; }
            set { this._isManager = value; }
        }

        /// <summary>
        /// True for a member of the built-in role SystemAdministrator.
        /// </summary>
        public bool IsAdministrator
        {
            get { return this._isAdministrator; }
            set { this._isAdministrator = value; }
        }

        /// <summary>
        /// The agent's own site; null for other users.
        /// </summary>
        public SubSiteSettings Settings
        {
            get { return this._settings; }
            set { this._settings = value; }
        }

        /// <summary>
        /// Makes the settings the agent's own site (Expires, url, name ...), saved with the user.
        /// </summary>
        public void RefreshSettings(SubSiteSettings settings)
        {
            if (settings != null)
            {
                settings.UserId = this.UserId;
                settings.UserName = this.Username;
            }
            this._settings = settings;
        }

        /// <summary>
        /// The url the user's avatar is shown from.
        /// </summary>
        public string AvatarUrl
        {
            get { return this._avatarUrl; }
            set { this._avatarUrl = value; }
        }

        /// <summary>
        /// Sets the password question and answer the site keeps (sp_User_PasswordAnswer_Change); a user who has a question
        /// already gives its answer first. False when that answer is wrong.
        /// </summary>
        public bool ChangePasswordAnswer(string oldAnswer, string newQuestion, string newAnswer)
        {
            if (this._member == null || (!string.IsNullOrEmpty(this._passwordQuestion) && !CoreDataProvider.Instance().ValidateUserPasswordAnswer(this._member.ProviderUserKey, oldAnswer)))
            {
                return false;
            }
            CoreDataProvider.Instance().UserChangePasswordAnswer(this.UserId, newQuestion, newAnswer);
            return true;
        }

        /// <summary>
        /// Gives the user a new random password and mails it to the user's address (password
        /// recovery "email a new password"); false when the account cannot be reset.
        /// </summary>
        public bool ResetPassword()
        {
            return this.ResetPassword(null);
        }

        /// <summary>
        /// Password recovery "email a code": the code mailed is a new one-time password, with which the
        /// user signs in and changes the password (no page of the site takes a link with a code);
        /// false when it could not be sent.
        /// </summary>
        public bool SendChangePasswordUID()
        {
            return this.ResetPassword(null);
        }

        /// <summary>
        /// As ResetPassword(), after checking the answer to the password question.
        /// </summary>
        public bool ResetPassword(string answer)
        {
            SiteSettings settings = HiContext.Current.SiteSettings;
            if (this._member == null || string.IsNullOrEmpty(this._email) || string.IsNullOrEmpty(settings.AdminEmailAddress)
                || (answer != null && !CoreDataProvider.Instance().ValidateUserPasswordAnswer(this._member.ProviderUserKey, answer)))
            {
                return false;
            }
            string newPassword;
            try
            {
                newPassword = this._member.ResetPassword(answer);
            }
            catch (System.Web.Security.MembershipPasswordException)
            {
                return false;
            }
            catch (NotSupportedException)
            {
                return false;
            }
            System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();
            message.From = new System.Net.Mail.MailAddress(settings.AdminEmailAddress);
            message.To.Add(new System.Net.Mail.MailAddress(this._email));
            message.Subject = settings.SiteName + " 密码重置";
            message.Body = "尊敬的 " + System.Web.HttpUtility.HtmlEncode(this._username) + "：<br/>您在 " + System.Web.HttpUtility.HtmlEncode(settings.SiteName)
                + " 的密码已重置，新密码为：" + System.Web.HttpUtility.HtmlEncode(newPassword) + "<br/>请登录后及时修改密码。";
            message.IsBodyHtml = true;
            EmailQueueProvider.Instance().QueueEmail(message);
            return true;
        }

        /// <summary>
        /// The membership account; null for a user not yet created.
        /// </summary>
        public IMembershipUser Member
        {
            get { return this._member; }
        }

        /// <summary>
        /// The ASP.NET profile values of the user (birth date, time zone ...).
        /// </summary>
        public Profile Profile
        {
            get { return this._profile; }
        }

        /// <summary>
        /// Takes name, email and dates from the membership account.
        /// </summary>
        public void RefreshMembershipUser(IMembershipUser member)
        {
            this._member = member;
            if (member != null)
            {
                this._username = member.Username;
                this._email = member.Email;
                this._passwordQuestion = member.PasswordQuestion;
                this._dateCreated = member.CreateDate;
                this._lastLogin = member.LastLoginDate;
                this._lastActivity = member.LastActivityDate;
            }
        }

        public void RefreshUserProfile(Profile profile)
        {
            this._profile = profile ?? new Profile();
        }

        /// <summary>
        /// Changes the sign-in password through the membership provider; false when the old
        /// password is wrong, the new one is empty or the user has no account. Set by another user
        /// (SetByAnother), the password is reset and changed at once to the new one.
        /// </summary>
        public bool ChangePassword(string oldPassword, string newPassword)
        {
            if (this._member == null || string.IsNullOrEmpty(newPassword))
            {
                return false;
            }
            if (this.SetByAnother(oldPassword))
            {
                oldPassword = this._member.ResetPassword(null);
            }
            return this._member.ChangePassword(oldPassword, newPassword);
        }

        /// <summary>
        /// Changes the trade (payment) password: the old one must match, unless set by another user
        /// (SetByAnother); the new one is stored salted and hashed.
        /// </summary>
        public bool ChangeTradePassword(string oldPassword, string newPassword)
        {
            if (!this.SetByAnother(oldPassword) && !Users.ValidTradePassword(this, oldPassword))
            {
                return false;
            }
            return Users.ChangeTradePassword(this, newPassword);
        }

        /// <summary>
        /// True when another signed-in user sets this user's password with no old one: the back office's and the agent
        /// centre's member pages ask for none.
        /// </summary>
        private bool SetByAnother(string oldPassword)
        {
            return string.IsNullOrEmpty(oldPassword) && HiContext.Current.User.UserId != this.UserId;
        }

        /// <summary>
        /// The profile values kept with the user (PropertyNames / PropertyValues).
        /// </summary>
        public Lanvoza.SystemServices.Core.SerializerData GetSerializerData()
        {
            System.Collections.Specialized.NameValueCollection items = new System.Collections.Specialized.NameValueCollection();
            items["DateFormat"] = this._profile.DateFormat;
            items["FontSize"] = this._profile.FontSize.ToString(System.Globalization.CultureInfo.InvariantCulture);
            items["PublicEmail"] = this._profile.PublicEmail;
            items["Language"] = this._profile.Language;
            return Lanvoza.SystemServices.Core.SerializerData.Create(items);
        }

        /// <summary>
        /// True when the user holds the privilege (a member of SystemAdministrator holds all).
        /// </summary>
        public bool HasPrivilege(Privilege privilege)
        {
            return Roles.HasPrivilege(this, privilege);
        }

        /// <summary>
        /// True when the user holds the right on a resource of the older back office.
        /// </summary>
        public bool HasPrivilege(int resourceId, int operationId)
        {
            return Roles.HasPrivilege(this, resourceId, operationId);
        }

        /// <summary>
        /// The site time shown in the user's time zone: shifted by the user's Profile.Timezone less
        /// the site's TimezoneOffset (hours).
        /// </summary>
        public DateTime GetTimezone(DateTime date)
        {
            double hours = this._profile.Timezone - HiContext.Current.SiteSettings.TimezoneOffset;
            return date.AddHours(hours);
        }

        /// <summary>
        /// Writes and deletes this user's sign-in cookie.
        /// </summary>
        public UserCookie GetUserCookie()
        {
            return new UserCookie(this);
        }
    }
}
