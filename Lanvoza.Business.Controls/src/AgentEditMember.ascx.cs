/*
 * Lets the logged-in agent view and edit one member, chosen by the "userId" query-string value, in
 * four panels: account settings, personal profile, login and trade passwords, and avatar.
 * AttachChildControls runs on every request. It finds the skin's child controls by ID, attaches
 * the button handlers and, on the first request only, fills the panels from the loaded user. Each
 * click handler reloads the user through the stored currentUserId, copies form values onto it, and
 * saves. It then reports the result in that panel's status bar: Statuses1 for account, Statuses2
 * for profile, Statuses3 for both passwords, Statuses4 for avatar.
 */
using ASPNET.WebControls;
using System;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// Its markup comes from the external skin file chosen in OnInit, so every child-control field
    /// stays null until AttachChildControls looks it up by ID.
    /// </summary>
    public class AgentEditMember : AgentTemplatedWebControl
    {

        #region 子控件
        /// <summary>
        /// 用户基本信息面板状态栏
        /// </summary>
        private SmallStatusMessage Statuses1;

        /// <summary>
        /// 用户个人信息面板状态栏
        /// </summary>
        private SmallStatusMessage Statuses2;

        /// <summary>
        /// 用户账户安全状态栏
        /// </summary>
        private SmallStatusMessage Statuses3;

        /// <summary>
        /// 用户头像状态栏
        /// </summary>
        private SmallStatusMessage Statuses4;
        /// <summary>
        /// 显示用户身份的标签
        /// </summary>
        private Literal lblIdentificationValue;

        /// <summary>
        /// 显示用户名的标签
        /// </summary>
        private Literal lblLoginNameValue;

        /// <summary>
        /// 用户注册时间标签
        /// </summary>
        private FormatedTimeLabel lblRegsTimeValue;

        /// <summary>
        /// 用户上次登录时间标签
        /// </summary>
        private FormatedTimeLabel lblLastLoginTimeValue;

        /// <summary>
        /// 用户上次访问时间标签
        /// </summary>
        private FormatedTimeLabel lblLastVisitTimeValue;

        /// <summary>
        /// 字体大小下拉列表
        /// </summary>
        private FontSizeDropDownList fontSizeList;

        /// <summary>
        /// 时区下拉列表
        /// </summary>
        private TimezoneDropDownList timezoneList;

        /// <summary>
        /// 日期格式下拉列表
        /// </summary>
        private DateFormatDropDownList dateFormatDate;

        /// <summary>
        /// 交易总额标签
        /// </summary>
        private Literal lblTotalAmountValue;
        /// <summary>
        /// 是否通过头像审核单选按钮列表
        /// </summary>
        private YesNoRadioButtonList radlHeadISPass;

        /// <summary>
        /// 启用强制用户登录按钮列表
        /// </summary>
        private YesNoRadioButtonList radlMandatoryLogin;

        /// <summary>
        /// 帐号状态列表
        /// </summary>
        private AccountStatusDropDownList dropAccountList;

        /// <summary>
        /// 提交用户基本信息的按钮
        /// </summary>
        private IButton btnEditManagerAccount;
        /// <summary>
        /// 真实姓名文本框
        /// </summary>
        private TextBox txtRealName;

        /// <summary>
        /// 用户生日日历控件
        /// </summary>
        private Lanvoza.Web.Controls.Calendar calBirthday;

        /// <summary>
        /// 私人邮箱文本框
        /// </summary>
        private TextBox txtprivateEmail;

        /// <summary>
        /// 性别单选按钮列表
        /// </summary>
        private GenderRadioButtonList gender;

        /// <summary>
        /// 提交个人信息的按钮
        /// </summary>
        private IButton btnEditProfile;

        /// <summary>
        /// 旧登录密码文本框
        /// </summary>
        private TextBox txtOldPassWord;

        /// <summary>
        /// 新密码文本框
        /// </summary>
        private TextBox txtNewPassWord;

        /// <summary>
        /// 提交新密码事件按钮
        /// </summary>
        private IButton btnEditPassWordOK;

        /// <summary>
        /// 交易原密码文本框
        /// </summary>
        private TextBox txtOldTranPassWord;

        /// <summary>
        /// 新交易密码文本框
        /// </summary>
        private TextBox txtTransactionPassWord;

        /// <summary>
        /// 修改交易密码的按钮
        /// </summary>
        private IButton btnEditTransactionPassWord;

        /// <summary>
        /// 开启交易密码单选按钮
        /// </summary>
        private YesNoRadioButtonList radlEnablePassWord;

        /// <summary>
        /// 旧登录密码包含面板
        /// </summary>
        private Panel panelOld;

        /// <summary>
        /// 修改交易密码面板
        /// </summary>
        private Panel panelOldTran;

        /// <summary>
        /// 交易密码确认文本框
        /// </summary>
        private TextBox txtTransactionPassWordCompare;

        /// <summary>
        /// 用户头像图片
        /// </summary>
        private UserAvatar userAvatar;

        /// <summary>
        /// 用户头像图片为空时的提示
        /// </summary>
        private Literal lbluserAvatarNull;

        /// <summary>
        /// 是否开启头像
        /// </summary>
        private YesNoRadioButtonList radlISopenAvaters;

        /// <summary>
        /// 文件上传控件
        /// </summary>
        private FileUpload uploadedAvatar;

        /// <summary>
        /// 保存头像按钮
        /// </summary>
        private IButton btnSaveChanage;
        #endregion

        /// <summary>
        /// Set at the start of AttachChildControls on every request, including postbacks; every
        /// click handler reloads the user from this ID rather than keeping a User object between
        /// requests.
        /// </summary>
        private int currentUserId;

        /// <summary>
        /// A SkinName set on the control replaces the default agent skin path; ExternalSkinFileName
        /// is assigned before base.OnInit(e) runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
                ExternalSkinFileName = "Agent/Skin-AgentEditMember.ascx";
            else
                ExternalSkinFileName = SkinName;
            base.OnInit(e);
        }


        /// <summary>
        /// 重写了AttachChildControls方法
        /// </summary>
        protected override void AttachChildControls()
        {
            // Falls back to the default 0 passed here when the query string gives no usable value.
            currentUserId = HiContext.Current.GetIntFromQueryString("userId", 0);
            User member = Users.GetUser(currentUserId, false);
            // Access rule: a member that exists but whose ParentUserId is not the current agent's
            // UserId sends the agent back to the member list. The one-argument Response.Redirect
            // ends the response, so nothing below runs. An ID that loads no user passes this test
            // and is handled in the first-request branch.
            if (member != null && member.ParentUserId != HiContext.Current.User.UserId)
            {
                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentManageMembers"));
            }
            //初始化子控件
            this.Statuses1 = (SmallStatusMessage)this.FindControl("Statuses1");
            this.Statuses2 = (SmallStatusMessage)this.FindControl("Statuses2");
            this.Statuses3 = (SmallStatusMessage)this.FindControl("Statuses3");
            this.Statuses4 = (SmallStatusMessage)this.FindControl("Statuses4");
            this.lblIdentificationValue = (Literal)this.FindControl("lblIdentificationValue");
            this.lblLoginNameValue = (Literal)this.FindControl("lblLoginNameValue");
            this.lblRegsTimeValue = (FormatedTimeLabel)this.FindControl("lblRegsTimeValue");
            this.lblLastLoginTimeValue = (FormatedTimeLabel)this.FindControl("lblLastLoginTimeValue");
            this.lblLastVisitTimeValue = (FormatedTimeLabel)this.FindControl("lblLastVisitTimeValue");
            this.lblTotalAmountValue = (Literal)this.FindControl("lblTotalAmountValue");
            this.fontSizeList = (FontSizeDropDownList)this.FindControl("fontSizeList");
            this.timezoneList = (TimezoneDropDownList)this.FindControl("timezoneList");
            this.dateFormatDate = (DateFormatDropDownList)this.FindControl("dateFormatDate");
            this.radlHeadISPass = (YesNoRadioButtonList)this.FindControl("radlHeadISPass");
            this.radlMandatoryLogin = (YesNoRadioButtonList)this.FindControl("radlMandatoryLogin");
            this.dropAccountList = (AccountStatusDropDownList)this.FindControl("dropAccountList");
            // ButtonManager.Create wraps the found control as an IButton. A cast of a null
            // FindControl result stays null, so a skin without one of these IDs leaves that field
            // null. InitializeChildControls null-checks the buttons, but the Get* methods
            // null-check only some fields.
            this.btnEditManagerAccount = ButtonManager.Create(this.FindControl("btnEditManagerAccount"));
            this.txtRealName = (TextBox)this.FindControl("txtRealName");
            this.calBirthday = (Lanvoza.Web.Controls.Calendar)this.FindControl("calBirthday");
            this.txtprivateEmail = (TextBox)this.FindControl("txtprivateEmail");
            this.gender = (GenderRadioButtonList)this.FindControl("gender");
            this.btnEditProfile = ButtonManager.Create(this.FindControl("btnEditProfile"));
            this.txtOldPassWord = (TextBox)this.FindControl("txtOldPassWord");
            this.txtNewPassWord = (TextBox)this.FindControl("txtNewPassWord");
            this.txtOldTranPassWord = (TextBox)this.FindControl("txtOldTranPassWord");
            this.txtTransactionPassWord = (TextBox)this.FindControl("txtTransactionPassWord");
            this.btnEditPassWordOK = ButtonManager.Create(this.FindControl("btnEditPassWordOK"));
            this.btnEditTransactionPassWord = ButtonManager.Create(this.FindControl("btnEditTransactionPassWord"));
            this.panelOld = (Panel)this.FindControl("panelOld");
            this.panelOldTran = (Panel)this.FindControl("panelOldTran");
            this.txtTransactionPassWordCompare = (TextBox)this.FindControl("txtTransactionPassWordCompare");
            this.radlEnablePassWord = (YesNoRadioButtonList)this.FindControl("radlEnablePassWord");
            this.radlISopenAvaters = (YesNoRadioButtonList)this.FindControl("radlISopenAvaters");
            this.lbluserAvatarNull = (Literal)this.FindControl("lbluserAvatarNull");
            this.userAvatar = (UserAvatar)this.FindControl("userAvatar");
            this.uploadedAvatar = (FileUpload)this.FindControl("uploadedAvatar");
            this.btnSaveChanage = ButtonManager.Create(this.FindControl("btnSaveChanage"));
            // Runs on postbacks as well because event subscriptions do not persist between
            // requests; the click handlers must be attached before the page raises postback
            // events.
            this.InitializeChildControls();

            //第一次请求时，初始化控件
            if (!this.Page.IsPostBack)
            {
                // A missing user or one whose IsMember is false gets the IDS_UserIsNotMember
                // message in the account bar, and every field is left empty.
                User user = Users.GetUser(currentUserId, false);
                if (user == null || !user.IsMember)
                {
                    this.ShowMessage(Statuses1, HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_UserIsNotMember") as string, false);
                    return;
                }
                if (user != null)
                {
                    // GetSecurity runs here only, on the first request; the panel visibility it
                    // sets is what the trade-password handler later reads.
                    this.GetAccountInfo(user);
                    this.GetPersonaInfo(user);
                    this.GetManagerAvater(user);
                    this.GetSecurity(user);
                }
            }
        }

        /// <summary>
        /// 初始化子控件
        /// </summary>
        protected void InitializeChildControls()
        {
            // The account-status options are bound on every request, before GetAccountInfo sets
            // the selected status on the first one.
            if (this.dropAccountList != null)
                this.dropAccountList.DataBind();
            if (this.btnEditManagerAccount != null)
                this.btnEditManagerAccount.Click += new EventHandler(btnEditManagerAccount_Click);
            if (this.btnEditProfile != null)
                this.btnEditProfile.Click += new EventHandler(this.btnEditProfile_Click);
            if (this.btnEditPassWordOK != null)
                this.btnEditPassWordOK.Click += new EventHandler(this.btnEditPassWordOK_Click);
            if (this.btnEditTransactionPassWord != null)
                this.btnEditTransactionPassWord.Click += new EventHandler(this.btnEditTransactionPassWord_Click);
            if (this.btnSaveChanage != null)
                this.btnSaveChanage.Click += new EventHandler(this.btnSaveChanage_Click);
        }
        /// <summary>
        /// 头像编辑事件
        /// </summary>
        /// <param name="sender">触发此事件的控件</param>
        /// <param name="e">包含触发此事件对象的事件参数</param>
        private void btnSaveChanage_Click(object sender, EventArgs e)
        {
            if (!this.Page.IsValid)
                return;
            // Sequence: take EnableAvatar from the radio list, store any uploaded file, point
            // AvatarUrl at the avatar page, save, then reload and redraw the preview. An exception
            // from the upload or the save shows the unknown-error text in Statuses4. Because the
            // upload comes first, a failed upload also keeps the EnableAvatar change from being
            // saved.
            User user = Users.GetUser(currentUserId, false);
            user.EnableAvatar = this.radlISopenAvaters.SelectedValue;
            try
            {
                this.UpDateManagerAvater(user.UserId);
                // Set even when no file was posted. Example: user 42 gets
                // "users/avatar.aspx?userid=42", and the invariant culture keeps the number free
                // of culture formatting.
                user.AvatarUrl = "users/avatar.aspx?userid=" + user.UserId.ToString(CultureInfo.InvariantCulture);
                Users.UpdateUser(user);
                // Reloaded rather than reusing user, so the preview reflects what was stored.
                User newUser = Users.GetUser(currentUserId, false);
                this.GetManagerAvater(newUser);
                this.ShowMessage(Statuses4, HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_Message_Eidt_Avater_Success") as string, true);
            }
            catch
            {
                this.ShowMessage(Statuses4, HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_ErrorMessage_UnKownError") as string, false);
            }
        }
        /// <summary>
        ///  个人属性编辑事件
        /// </summary>
        /// <param name="sender">触发此事件的控件</param>
        /// <param name="e">包含触发此事件对象的事件参数</param>
        private void btnEditProfile_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid)
            {
                return;
            }
            // Loaded with a profile object, because BirthDate and Gender below are written to
            // user.Profile.
            User user = Users.GetUserWithWriteableProfile(currentUserId, null);
            // Stored HTML-encoded. GetPersonaInfo later writes the stored value back into this
            // text box as it is.
            user.RealName = Globals.HtmlEncode(this.txtRealName.Text.Trim());
            DateTime? birthDate = this.calBirthday.SelectedDate;
            // An empty calendar keeps the stored birth date; this handler never clears it.
            if (birthDate.HasValue)
            {
                user.Profile.BirthDate = new DateTime?(this.calBirthday.SelectedDate.Value);
            }
            user.Email = this.txtprivateEmail.Text;
            // Checked after Email is assigned but before anything is saved. On a duplicate the
            // handler returns, and none of the changes made above are saved. This message goes
            // through the two-argument ShowMessage, not Statuses2.
            if (Users.EmailExitis(user.UserId, user.Email))  //判断邮件是否重复
            {
                this.ShowMessage(HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_ErrorMessage_DuplicateEmailAddress") as string, false);
                return;
            }
            // Stored as an int; GetPersonaInfo casts it back to Gender.
            user.Profile.Gender = (int)this.gender.SelectedValue;
            if (Users.UpdateUser(user))
            {
                this.ShowMessage(Statuses2, HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_Message_Eidt_Profile_Success") as string, true);
            }
            else
            {
                this.ShowMessage(Statuses2, HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_ErrorMessage_Eidt_Profile_Error") as string, false);
            }

        }
        /// <summary>
        /// 修改交易密码
        /// </summary>
        /// <param name="sender">触发此事件的控件</param>
        /// <param name="e">包含触发此事件对象的事件参数</param>
        private void btnEditTransactionPassWord_Click(object sender, EventArgs e)
        {
            // A locked-out member makes the handler return with no message. Turning the trade
            // password on requires a non-empty new password and a matching confirmation. It also
            // requires the old trade password whenever panelOldTran is visible. Success depends
            // only on ChangeTradePassword. Turning it off just saves EnableTradePassword as false
            // and ignores the password boxes.
            bool changed = false;
            User user = Users.GetUser(currentUserId, false);
            if (user.Member != null)
                if (user.Member.IsLockedOut) return;
            if (this.radlEnablePassWord.SelectedValue)
            {
                // Assigned before the checks, but it reaches storage only through the UpdateUser
                // call after a successful ChangeTradePassword.
                user.EnableTradePassword = this.radlEnablePassWord.SelectedValue;
                if (string.IsNullOrEmpty(this.txtTransactionPassWord.Text))
                {
                    this.ShowMessage(Statuses3, HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_ErrorMessage_TranPassword") as string, false);
                    return;
                }
                if (this.txtTransactionPassWord.Text != this.txtTransactionPassWordCompare.Text)
                {
                    this.ShowMessage(Statuses3, HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_ErrorMessage_PasswordCompare") as string, false);
                    return;
                }
                // Depends on the visibility GetSecurity set. When the panel is hidden, the
                // old-password box is not required, and its text, possibly empty, is passed to
                // ChangeTradePassword as it is.
                if (this.panelOldTran.Visible && string.IsNullOrEmpty(this.txtOldTranPassWord.Text))
                {
                    this.ShowMessage(Statuses3, HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_ErrorMessage_OldTranPassword") as string, false);
                    return;
                }
                changed = user.ChangeTradePassword(this.txtOldTranPassWord.Text, this.txtTransactionPassWord.Text);
                if (changed)
                {
                    Users.UpdateUser(user);
                    this.ShowMessage(Statuses3, HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_Message_Eidt_TryPassword_Success") as string, true);
                }
                else
                {
                    this.ShowMessage(Statuses3, HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_ErrorMessage_Eidt_TryPassword_Error") as string, false);
                }
            }
            else
            {
                user.EnableTradePassword = this.radlEnablePassWord.SelectedValue;
                Users.UpdateUser(user);
                this.ShowMessage(Statuses3, HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_Message_TryPassword_Close") as string, true);
            }
        }
        /// <summary>
        /// 更新新密码
        /// </summary>
        /// <param name="sender">触发此事件的控件</param>
        /// <param name="e">包含触发此事件对象的事件参数</param>
        private void btnEditPassWordOK_Click(object sender, EventArgs e)
        {
            // Unlike the trade-password handler, this one does not call Users.UpdateUser. The
            // message depends only on the boolean from ChangePassword, and it shares Statuses3
            // with the trade-password result.
            User user = Users.GetUser(currentUserId, false);
            bool changed = false;
            // A locked-out member makes the handler return without any message.
            if (user.Member != null)
                if (user.Member.IsLockedOut) return; 
            changed = user.ChangePassword(this.txtOldPassWord.Text, this.txtNewPassWord.Text);
            if (changed)
            {
                this.ShowMessage(Statuses3, HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_Message_Eidt_Password_Success") as string, true);
            }
            else
            {
                this.ShowMessage(Statuses3, HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_ErrorMessage_Eidt_Password_Error") as string, false);
            }
        }
        /// <summary>
        /// 基础编辑事件
        /// </summary>
        /// <param name="sender">触发此事件的控件</param>
        /// <param name="e">包含触发此事件对象的事件参数</param>
        private void btnEditManagerAccount_Click(object sender, EventArgs e)
        {
            // All account-panel fields are saved together by EditAccountInfo, and its one boolean
            // picks the Statuses1 message.
            if (this.EditAccountInfo())
            {
                this.ShowMessage(Statuses1, HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_Message_Eidt_Account_Success") as string, true);
            }
            else
            {
                this.ShowMessage(Statuses1, HttpContext.GetGlobalResourceObject("AgentEditMember", "IDS_ErrorMessage_Eidt_Account_Error") as string, false);
            }
        }

        /// <summary>
        /// 初始化基础信息
        /// </summary>
        /// <param name="user">选定的用户</param>
        public void GetAccountInfo(User user)
        {
            // First-request fill of the account panel. The identity and time labels and the two
            // radio lists are null-checked. The three profile lists, the total label and
            // dropAccountList are used without a check.
            if (this.radlHeadISPass != null)
                this.radlHeadISPass.SelectedValue = user.IsAvatarApproved;
            if (this.radlMandatoryLogin != null)
                this.radlMandatoryLogin.SelectedValue = user.ForceLogin;
            if (this.lblIdentificationValue != null)
                this.lblIdentificationValue.Text = user.UserId.ToString(CultureInfo.InvariantCulture);
            if (this.lblLoginNameValue != null)
                this.lblLoginNameValue.Text = user.Username;
            if (this.lblRegsTimeValue != null)
            {
                lblRegsTimeValue.Time = user.DateCreated;
            }
            if (this.lblLastLoginTimeValue != null)
                this.lblLastLoginTimeValue.Time = user.LastLogin;
            if (this.lblLastVisitTimeValue != null)
                this.lblLastVisitTimeValue.Time = user.LastActivity;
            this.fontSizeList.SelectedValue = user.Profile.FontSize;
            this.timezoneList.SelectedValue = user.Profile.Timezone;
            this.dateFormatDate.SelectedValue = user.Profile.DateFormat;
            // The member's Expenditure is shown, formatted by Formatter.FormatMoneyForAdmin.
            this.lblTotalAmountValue.Text = Formatter.FormatMoneyForAdmin(user.Expenditure);
            this.dropAccountList.SelectedValue = user.AccountStatus;
        }
        /// <summary>
        /// 初始化个人信息
        /// </summary>
        /// <param name="user">选定的用户</param>
        protected void GetPersonaInfo(User user)
        {
            if (this.txtRealName != null)
                this.txtRealName.Text = user.RealName;

            // The birth date is shown only when it has a value later than DateTime.MinValue. A
            // null date, or one equal to DateTime.MinValue, leaves the calendar empty.
            DateTime? birthDate = user.Profile.BirthDate;
            DateTime minValue = DateTime.MinValue;
            if ((birthDate.HasValue ? (birthDate.GetValueOrDefault() > minValue) : false))
            {
                this.calBirthday.SelectedDate = user.Profile.BirthDate;
            }
            if (this.txtprivateEmail != null)
                this.txtprivateEmail.Text = user.Email;
            // Reverses the int cast made in btnEditProfile_Click.
            this.gender.SelectedValue = (Gender)user.Profile.Gender;
        }
        /// <summary>
        /// 初始化头像
        /// </summary>
        /// <param name="user">选定的用户</param>
        protected void GetManagerAvater(User user)
        {
            //用户信息是否有头像、用户是否开启头像及是否通过审核，三点任一为否则显示没有头像，否则显示头像
            if (user.HasAvatar && user.EnableAvatar && user.IsAvatarApproved)
            {
                // The UserAvatar control draws the image from the user assigned here.
                this.userAvatar.User = user;
                this.lbluserAvatarNull.Visible = false;
                this.userAvatar.Visible = true;
            }
            else
            {
                this.lbluserAvatarNull.Visible = true;
                this.userAvatar.Visible = false;
            }
            //初始化头像是否开启 
            this.radlISopenAvaters.SelectedValue = user.EnableAvatar;
        }
        /// <summary>
        /// 初始化用户登录密码和交易密码
        /// </summary>
        /// <param name="user">选定的用户</param>
        protected void GetSecurity(User user)
        {
            // Both old-password panels are hidden when the current user is an agent whose UserId
            // differs from currentUserId, or when HiContext.Current.Token is non-null; otherwise
            // both are shown. Example: agent 7 editing member 42 gets both panels hidden.
            if ((HiContext.Current.User.UserId != currentUserId && HiContext.Current.User.IsAgent) || HiContext.Current.Token != null)
            {
                this.panelOld.Visible = false;
                this.panelOldTran.Visible = false;
                return;
            }
            this.panelOld.Visible = true;
            this.panelOldTran.Visible = true;

        }
        /// <summary>
        /// 基本信息编辑的控件
        /// </summary>
        /// <returns></returns>
        private bool EditAccountInfo()
        {
            // Writes six values at once: avatar approval, forced login, account status, font size,
            // time zone and date format. It returns the boolean from Users.UpdateUser.
            User user = Users.GetUserWithWriteableProfile(currentUserId, null);
            user.IsAvatarApproved = this.radlHeadISPass.SelectedValue;
            user.ForceLogin = this.radlMandatoryLogin.SelectedValue;
            user.AccountStatus = this.dropAccountList.SelectedValue;
            user.Profile.FontSize = this.fontSizeList.SelectedValue;
            user.Profile.Timezone = this.timezoneList.SelectedValue;
            user.Profile.DateFormat = this.dateFormatDate.SelectedValue;
            return Users.UpdateUser(user);
        }
        /// <summary>
        /// 头像上传
        /// </summary>
        /// <param name="userId">用户ID</param>
        protected virtual void UpDateManagerAvater(int userId)
        {
            // Does nothing when no file was posted. The method is virtual, so a derived control
            // can replace how the uploaded stream is stored.
            if (this.uploadedAvatar.HasFile)
                ResourcesHelper.UpdateAvatar(userId, this.uploadedAvatar.PostedFile.InputStream);
        }
        /// <summary>
        /// 用户信息变更状态信息显示
        /// </summary>
        /// <param name="state">模块状态条</param>
        /// <param name="msg">模块状态条显示的文本</param>
        /// <param name="success">是否操作成功</param>
        protected virtual void ShowMessage(SmallStatusMessage state, string msg, bool success)
        {
            // A null status bar, for example one the skin lacks, makes the message disappear
            // silently.
            if ((state != null))
            {
                state.Success = success;
                state.Text = msg;
                state.Visible = true;
            }
        }
    }
}
