/*
 * A templated admin control that loads an agent account by the "userId" query-string value and
 * lets an administrator view and edit it across four tab panels: account settings, personal
 * profile, login and trade passwords, and avatar. AttachChildControls finds each child control by
 * ID inside its tab panel, wires the button handlers, and on the first load fills the panels from
 * the stored agent, stopping with a message if the user is missing or not an agent. Each button
 * handler checks page validation, re-reads the user by currentUserId, copies form values onto it,
 * saves, and reports the outcome through ShowMsg with text from the "EditAgent" global resources.
 * currentUserId, set in AttachChildControls, is the state that ties every handler to the same
 * record.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SystemServices;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Calendar = Lanvoza.Web.Controls.Calendar;


namespace Lanvoza.Backstage.Controls
{
	/// <summary>
	/// ParseChildren(true) makes nested markup inside this control parse as properties rather than
	/// as child controls.
	/// </summary>
	[ParseChildren(true)]
	public class EditAgent : AdminFramedTemplatedWebControl
	{
		Literal lblIdentificationValue;
		Literal lblLoginNameValue;
		FontSizeDropDownList fontSizeList;
		TimezoneDropDownList timezoneList;
		DateFormatDropDownList dateFormatDate;
		FormatedTimeLabel lblRegsTimeValue;
		FormatedTimeLabel lblLastLoginTimeValue;
		FormatedTimeLabel lblLastVisitTimeValue;
		Literal lblTotalAmountValue;
		YesNoRadioButtonList radlHeadISPass;
		YesNoRadioButtonList radlMandatoryLogin;
		AccountStatusDropDownList dropAccountList;
		Calendar calExpires;
		YesNoRadioButtonList radlIsUrlBindApproved;
		TextBox txtSiteUrl;
		TextBox txtRealName;
		Calendar calBirthday;
		GenderRadioButtonList gender;
		TextBox txtprivateEmail;
		IButton btnEditProfile;
		TextBox txtOldPassWord;
		TextBox txtNewPassWord;
		IButton btnEditPassWordOK;
		TextBox txtOldTranPassWord;
		TextBox txtTransactionPassWord;
		TextBox txtTransactionPassWordCompare;
		IButton btnEditTransactionPassWord;
		Panel panelOld;
		Panel panelOldTran;
		Literal litAvatarNull;
		UserAvatar userAvatar;
		YesNoRadioButtonList radlISopenAvaters;
		TextBox txtUserAvaterLink;
		HtmlInputFile uploadedAvatar;
		IButton btnSaveChanage;
		AjaxControlToolkit.TabContainer tabContainerEditManager;
		AjaxControlToolkit.TabPanel tabpanelAccountManager;
		AjaxControlToolkit.TabPanel tabPanelprofile;
		AjaxControlToolkit.TabPanel tabPanelSecurity;
		AjaxControlToolkit.TabPanel tabPanelAvaters;
		IButton btnEditManagerAccount;
		/// <summary>
		/// Read from the "userId" query-string value, with 0 when it is absent; every load and save
		/// in this control targets this id.
		/// </summary>
		int currentUserId;

		protected override void OnInit(EventArgs e)
		{
			// With no SkinName the built-in agent skin under Admin/Membership is used; otherwise
			// SkinName itself is taken as the external skin file path.
			if (this.SkinName == null)
			{
                this.ExternalSkinFileName = "Admin/Membership/Skin-EditAgent.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}
		/// <summary>
		/// 必须实现的方法，用于将控件与模版控件绑定
		/// </summary>
		protected override void AttachChildControls()
		{
			// A missing or unparsable userId yields 0, which the first-load check below treats
			// like any other id.
			this.currentUserId = HiContext.Current.GetIntFromQueryString("userId", 0);
			// Controls are looked up through the tab container and then each tab panel rather than
			// on this control directly. A missing control just leaves its field null, but a
			// missing panel makes the FindControl calls on it throw, and a control of another type
			// makes its cast throw.
			this.tabContainerEditManager = (AjaxControlToolkit.TabContainer)this.FindControl("tabContainerEditManager");

			//AccountManager TabPanel FindControl

			this.tabpanelAccountManager = (AjaxControlToolkit.TabPanel)this.tabContainerEditManager.FindControl("tabpanelAccountManager");
			this.calExpires = (Calendar)this.tabpanelAccountManager.FindControl("calExpires");
			this.radlIsUrlBindApproved = (YesNoRadioButtonList)this.tabpanelAccountManager.FindControl("radlIsUrlBindApproved");
			this.txtSiteUrl = (TextBox)this.tabpanelAccountManager.FindControl("txtSiteUrl");
			this.lblIdentificationValue = (Literal)this.tabpanelAccountManager.FindControl("lblIdentificationValue");
			this.lblLoginNameValue = (Literal)this.tabpanelAccountManager.FindControl("lblLoginNameValue");
			this.lblRegsTimeValue = (FormatedTimeLabel)this.tabpanelAccountManager.FindControl("lblRegsTimeValue");
			this.lblLastLoginTimeValue = (FormatedTimeLabel)this.tabpanelAccountManager.FindControl("lblLastLoginTimeValue");
			this.lblLastVisitTimeValue = (FormatedTimeLabel)this.tabpanelAccountManager.FindControl("lblLastVisitTimeValue");
			this.lblTotalAmountValue = (Literal)this.tabpanelAccountManager.FindControl("lblTotalAmountValue");
			this.fontSizeList = (FontSizeDropDownList)this.tabpanelAccountManager.FindControl("fontSizeList");
			this.timezoneList = (TimezoneDropDownList)this.tabpanelAccountManager.FindControl("timezoneList");
			this.dateFormatDate = (DateFormatDropDownList)this.tabpanelAccountManager.FindControl("dateFormatDate");
			this.radlHeadISPass = (YesNoRadioButtonList)this.tabpanelAccountManager.FindControl("radlHeadISPass");
			this.radlMandatoryLogin = (YesNoRadioButtonList)this.tabpanelAccountManager.FindControl("radlMandatoryLogin");
			this.dropAccountList = (AccountStatusDropDownList)this.tabpanelAccountManager.FindControl("dropAccountList");
			// Buttons are obtained through ButtonManager.Create as IButton, whose Click event
			// InitializeChildControls hooks.
			this.btnEditManagerAccount = ButtonManager.Create(this.tabpanelAccountManager.FindControl("btnEditManagerAccount"));

			//ProFile TabPanel FindControl

			this.tabPanelprofile = (AjaxControlToolkit.TabPanel)this.tabContainerEditManager.FindControl("tabPanelprofile");
			this.txtRealName = (TextBox)this.tabPanelprofile.FindControl("txtRealName");
			this.calBirthday = (Calendar)this.tabPanelprofile.FindControl("calBirthday");
			this.gender = (GenderRadioButtonList)this.tabPanelprofile.FindControl("gender");
			this.txtprivateEmail = (TextBox)this.tabPanelprofile.FindControl("txtprivateEmail");
			this.btnEditProfile = ButtonManager.Create(this.tabPanelprofile.FindControl("btnEditProfile"));

			//Security TabPanel FindControl

			this.tabPanelSecurity = (AjaxControlToolkit.TabPanel)this.tabContainerEditManager.FindControl("tabPanelSecurity");
			this.txtOldPassWord = (TextBox)this.tabPanelSecurity.FindControl("txtOldPassWord");
			this.txtNewPassWord = (TextBox)this.tabPanelSecurity.FindControl("txtNewPassWord");
			this.txtOldTranPassWord = (TextBox)this.tabPanelSecurity.FindControl("txtOldTranPassWord");
			this.txtTransactionPassWord = (TextBox)this.tabPanelSecurity.FindControl("txtTransactionPassWord");
			this.txtTransactionPassWordCompare = (TextBox)this.tabPanelSecurity.FindControl("txtTransactionPassWordCompare");
			this.btnEditPassWordOK = ButtonManager.Create(this.tabPanelSecurity.FindControl("btnEditPassWordOK"));
			this.btnEditTransactionPassWord = ButtonManager.Create(this.tabPanelSecurity.FindControl("btnEditTransactionPassWord"));
			this.panelOld = (Panel)this.tabPanelSecurity.FindControl("panelOld");
			this.panelOldTran = (Panel)this.tabPanelSecurity.FindControl("panelOldTran");

			//Avaters TabPanel FindControl

			this.tabPanelAvaters = (AjaxControlToolkit.TabPanel)this.tabContainerEditManager.FindControl("tabPanelAvaters");
			this.litAvatarNull = (Literal)this.tabPanelAvaters.FindControl("litAvatarNull");
			this.radlISopenAvaters = (YesNoRadioButtonList)this.tabPanelAvaters.FindControl("radlISopenAvaters");
			this.txtUserAvaterLink = (TextBox)this.tabPanelAvaters.FindControl("txtUserAvaterLink");
			this.userAvatar = (UserAvatar)this.tabPanelAvaters.FindControl("userAvatar");
			this.uploadedAvatar = (HtmlInputFile)this.tabPanelAvaters.FindControl("uploadedAvatar");
			this.btnSaveChanage = ButtonManager.Create(this.tabPanelAvaters.FindControl("btnSaveChanage"));

            // Runs before the first-load block and on postbacks as well, so the Click handlers are
            // attached whenever a button posts back.
            this.InitializeChildControls();

			// Fields are filled only on the first load; on postback the posted values stay in the
			// controls so the handlers read what the administrator entered.
			if (!Page.IsPostBack)
			{
				UserAgent userAgent = Users.GetUserAgent(currentUserId, false);
				// A null result or a user that is not an agent ends with a message and leaves
				// every panel unfilled.
				if (userAgent == null || !userAgent.IsAgent)
				{
					ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_UserIsNotAgent"), false, true);
					return;
				}

				// GetAccountInfo and GetPersonaInfo both set the gender list from the same profile
				// value, so their order does not change it.
				this.GetAccountInfo(userAgent);

				this.GetPersonaInfo(userAgent);

				this.GetManagerAvater(userAgent);

				this.GetSecurity(userAgent);
			}
		}
		
		/// <summary>
		/// The null checks let a skin omit a control without failing here.
		/// </summary>
		protected void InitializeChildControls()
		{
			// The status list is bound before GetAccountInfo assigns its SelectedValue, so the
			// items to select from already exist.
			if (this.dropAccountList != null) this.dropAccountList.DataBind();

			if(this.btnEditManagerAccount!=null)
				this.btnEditManagerAccount.Click += new EventHandler(btnEditManagerAccount_Click);

			if (this.btnEditProfile != null)
				this.btnEditProfile.Click += new EventHandler(btnEditProfile_Click);

			if (this.btnEditPassWordOK != null)
				this.btnEditPassWordOK.Click += new EventHandler(btnEditPassWordOK_Click);

			if (this.btnEditTransactionPassWord != null)
				this.btnEditTransactionPassWord.Click += new EventHandler(btnEditTransactionPassWord_Click);

			if (this.btnSaveChanage != null)
				this.btnSaveChanage.Click += new EventHandler(btnSaveChanage_Click);
		}

		//保存头像
		private void btnSaveChanage_Click(object sender, EventArgs e)
		{
			// An invalid page ends the handler without a message; validators show their own
			// errors.
			if (!Page.IsValid)
				return;
			User user = Users.GetUser(currentUserId, false);
			// The avatar on/off choice is saved even when no file is uploaded.
			user.EnableAvatar = this.radlISopenAvaters.SelectedValue;
			try
			{
				// Only a non-empty upload replaces the stored image and the URL. The "t" value is
				// the current minutes and seconds, e.g. 14:05:09 gives "0509", so the URL changes
				// between uploads made at different minute-second values.
				if (this.uploadedAvatar.PostedFile != null && this.uploadedAvatar.PostedFile.ContentLength > 0)
				{
					UpDateManagerAvater(currentUserId);
					user.AvatarUrl = "users/avatar.aspx?userid=" + user.UserId.ToString(CultureInfo.InvariantCulture) + "&t=" + System.DateTime.Now.ToString("mmss");
				}
				Users.UpdateUser(user);
				// Refreshes the avatar panel from the in-memory user that was just saved.
				GetManagerAvater(user);
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_Message_Edit_Avater_Success"), true);
			}
			catch
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_UnKownError"), false);
			}
		}
		//更改个人信息
		private void btnEditProfile_Click(object sender, EventArgs e)
		{
			if (!Page.IsValid)
				return;
			// The writeable-profile load is needed because BirthDate and Gender live on
			// user.Profile.
			User user = Users.GetUserWithWriteableProfile(currentUserId, null);

			user.RealName = Globals.HtmlEncode(this.txtRealName.Text.Trim());
			// A cleared calendar keeps the existing birth date rather than erasing it.
			if (this.calBirthday.SelectedDate != null)
				user.Profile.BirthDate =  new DateTime?(this.calBirthday.SelectedDate.Value);
		
			user.Email = this.txtprivateEmail.Text;
			// Users.EmailExitis receives the user's own id with the address; when it returns true
			// nothing is saved.
			if (Users.EmailExitis(user.UserId,user.Email))
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_DuplicateEmailAddress"), false);
				return;
			}
            user.Profile.Gender = (int)this.gender.SelectedValue;
			if (Users.UpdateUser(user))  //数据更新
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_Message_Edit_Profile_Success"), true);
			else
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_Edit_Profile_Error"), false);
		}
		//修改交易密码
		private void btnEditTransactionPassWord_Click(object sender, EventArgs e)
		{
			if (!Page.IsValid)
				return;
			bool result = false;
			// A locked-out member ends the handler with no message.
			User manager = Users.GetUser(currentUserId, false);
			if (manager.Member != null && manager.Member.IsLockedOut)  //检测用户是否被锁定
			{
				return;
			}
			else
			{
				// The flag is set only on the in-memory user and is stored only if
				// ChangeTradePassword succeeds and UpdateUser runs.
				manager.EnableTradePassword = true;
				
				// Checks run in order: empty new password, mismatch with the confirmation box,
				// then a missing old password, the last only when GetSecurity left the
				// old-password panel visible.
				if (string.IsNullOrEmpty(this.txtTransactionPassWord.Text))
				{
					ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_TranPassword"), false);
					return;
				}
				if (this.txtTransactionPassWord.Text != this.txtTransactionPassWordCompare.Text)
				{
					ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_PasswordCompare"), false);
					return;
				}
				if (this.panelOldTran.Visible && string.IsNullOrEmpty(this.txtOldTranPassWord.Text))
				{
					ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_OldTranPassword"), false);
					return;
				}
				// When the old-password panel is hidden, whatever text its box holds is still
				// passed as the old value.
				result = manager.ChangeTradePassword(this.txtOldTranPassWord.Text, this.txtTransactionPassWord.Text);
				if (result)
				{
					// The return value of UpdateUser is not checked; the success message follows a
					// successful ChangeTradePassword.
					Users.UpdateUser(manager);
					ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_Message_Edit_TryPassWord_Success"), true);
				}
				else
					ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_Edit_TryPassWord_Error"), false);
			}
		}
		//修改登录密码
		private void btnEditPassWordOK_Click(object sender, EventArgs e)
		{
			if (!Page.IsValid)
				return;
			bool result = false;
			User manager = Users.GetUser(currentUserId,false);
			// Same lockout rule as the trade password: a locked-out member gets no change and no
			// message.
			if (manager.Member != null && manager.Member.IsLockedOut)
			{
				return;
			}
			// The result of ChangePassword alone decides the message; this handler does not call
			// UpdateUser.
			result = manager.ChangePassword(this.txtOldPassWord.Text, this.txtNewPassWord.Text);
			if (result)
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_Message_Edit_PassWord_Success"), true);
			else
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_Edit_PassWord_Error"), false);
		}
		//更改账户信息
		private void btnEditManagerAccount_Click(object sender, EventArgs e)
		{
			if (!Page.IsValid)
				return;

			// All account-tab fields are saved by EditAccountInfo in one UpdateUserAgent call.
			if (EditAccountInfo())
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_Message_Edit_Account_Success"), true);
			else
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_Edit_Account_Error"), false);
		}

		/// <summary>
		/// 获取账户信息
		/// </summary>
		/// <param name="user"></param>
		public void GetAccountInfo(UserAgent user)
		{
			// Only some controls are null-checked; calExpires, radlIsUrlBindApproved, txtSiteUrl,
			// fontSizeList, gender, timezoneList, lblTotalAmountValue, dropAccountList and
			// dateFormatDate must exist in the skin or this method throws.
			if (this.radlHeadISPass != null)
			{
				this.radlHeadISPass.SelectedValue = user.IsAvatarApproved;
			}

			if (this.radlMandatoryLogin != null)
			{
				this.radlMandatoryLogin.SelectedValue = user.ForceLogin;
			}
			
			this.calExpires.SelectedDate = new DateTime?(user.Expires);
			this.radlIsUrlBindApproved.SelectedValue = user.IsUrlBindApproved;
			this.txtSiteUrl.Text = user.SiteUrl;
			if (this.lblIdentificationValue != null)
			{
				this.lblIdentificationValue.Text = user.UserId.ToString(CultureInfo.InvariantCulture);
			}
			if (this.lblLoginNameValue != null)
			{
				this.lblLoginNameValue.Text = user.Username;
			}
			if (this.lblRegsTimeValue != null)
			{
				this.lblRegsTimeValue.Time = user.DateCreated;
			}
			if (this.lblLastLoginTimeValue != null)
			{
				this.lblLastLoginTimeValue.Time = user.LastLogin;
			}
			if (this.lblLastVisitTimeValue != null)
			{
				this.lblLastVisitTimeValue.Time = user.LastActivity;
			}
			this.fontSizeList.SelectedValue = user.Profile.FontSize;
            // The gender list belongs to the profile tab; it is set here as well as in
            // GetPersonaInfo.
            this.gender.SelectedValue = (Gender)user.Profile.Gender;
			this.timezoneList.SelectedValue = user.Profile.Timezone;
			// Expenditure is shown through Formatter.FormatMoneyForAdmin.
			this.lblTotalAmountValue.Text = Formatter.FormatMoneyForAdmin(user.Expenditure);
			this.dropAccountList.SelectedValue = user.AccountStatus;
			this.dateFormatDate.SelectedValue = user.Profile.DateFormat;
		}
		/// <summary>
		/// 获取用户个人资料
		/// </summary>
		/// <param name="user"></param>
		protected void GetPersonaInfo(User user)
		{
			// DateTime.MinValue counts as no birth date, so the calendar is left without a
			// selection for both null and MinValue.
			DateTime? birthDate = user.Profile.BirthDate;
			DateTime minValue = DateTime.MinValue;
			if (birthDate.HasValue && birthDate.Value > minValue)
			{
				this.calBirthday.SelectedDate = user.Profile.BirthDate;
			}
			if (this.txtprivateEmail != null)
			{
				this.txtprivateEmail.Text = user.Email;
			}
			if (this.txtRealName != null)
			{
				this.txtRealName.Text = user.RealName;
			}
			this.gender.SelectedValue =(Gender)user.Profile.Gender;
		}

		protected void GetManagerAvater(User user)
		{
			// The image is shown only when the user has an avatar, has it enabled and it is
			// approved; if any of the three is false the placeholder literal is shown instead.
			if (user.HasAvatar && user.EnableAvatar && user.IsAvatarApproved)
			{
				this.userAvatar.User = user;
				this.userAvatar.Visible = true;
				this.litAvatarNull.Visible = false;
			}
			else
			{
				this.userAvatar.Visible = false;
				this.litAvatarNull.Visible = true;
			}
			this.radlISopenAvaters.SelectedValue = user.EnableAvatar;
		}

		protected void GetSecurity(User user)
		{
			// Both old-password panels are hidden when a manager edits someone else or when the
			// context carries a token. Example: manager 5 editing userId 12 hides them; user 5
			// editing userId 5 with no token shows them.
			if (((HiContext.Current.User.UserId != this.currentUserId) && HiContext.Current.User.IsManager) || (HiContext.Current.Token != null))
			{
				this.panelOld.Visible = false;
				this.panelOldTran.Visible = false;
			}
			else
			{
				this.panelOld.Visible = true;
				this.panelOldTran.Visible = true;
			}
		}
		/// <summary>
		/// 更改账户信息
		/// </summary>
		/// <returns></returns>
		private bool EditAccountInfo()
		{
			// Loaded fresh with a writeable profile because FontSize, Timezone and DateFormat are
			// written to user.Profile.
			UserAgent user = Users.GetUserAgentWithWriteableProfile(this.currentUserId, null);

			user.IsAvatarApproved = this.radlHeadISPass.SelectedValue;
			// A cleared expiry calendar is stored as 1 January 1900.
			user.Expires = this.calExpires.SelectedDate.HasValue ? this.calExpires.SelectedDate.Value : new System.DateTime(1900, 1, 1);
			user.IsUrlBindApproved = this.radlIsUrlBindApproved.SelectedValue;
			user.SiteUrl = this.txtSiteUrl.Text;
			user.Profile.FontSize = this.fontSizeList.SelectedValue;
			user.Profile.Timezone = this.timezoneList.SelectedValue;
			user.Profile.DateFormat = this.dateFormatDate.SelectedValue;
			user.ForceLogin = this.radlMandatoryLogin.SelectedValue;
			user.AccountStatus = this.dropAccountList.SelectedValue;

            // The method returns whatever UpdateUserAgent reports; the click handler turns true
            // and false into the success and error messages.
            return Users.UpdateUserAgent(user);
		}

		/// <summary>
		/// 上传头像
		/// </summary>
		/// <param name="userId"></param>
		protected virtual void UpDateManagerAvater(int userId)
		{
			// try updating a binary userfile
			ResourcesHelper.UpdateAvatar(userId, uploadedAvatar.PostedFile.InputStream);

		}

	}
}
