/*
 * Lets an administrator edit one member's account settings, profile, passwords and avatar across
 * four tab panels of a skinned control. OnInit picks the skin file. AttachChildControls finds each
 * field by ID inside its tab panel, wires the button handlers and, on the first request only,
 * loads the member named by the userId query string into every tab. Each button handler reloads
 * that member through the shared currentUserId field, applies its own tab's values and reports the
 * outcome with a message from the EditMember resource set. The old-password panels that
 * GetSecurity shows or hides decide whether the transaction password handler requires the old
 * value.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Backstage.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using System.IO;
using System.Globalization;



namespace Lanvoza.Backstage.Controls
{
	/// <summary>
	/// ParseChildren(true) makes markup nested inside the control tag be read as property values,
	/// not as child controls.
	/// </summary>
	[ParseChildren(true)]
	public class EditMember : AdminTemplatedWebControl
	{
		private Literal lblIdentificationValue;


		private Literal lblLoginNameValue;


		private Lanvoza.Web.Controls.FormatedTimeLabel lblRegsTimeValue;


		private Lanvoza.Web.Controls.FormatedTimeLabel lblLastLoginTimeValue;


		private Lanvoza.Web.Controls.FormatedTimeLabel lblLastVisitTimeValue;


		private Lanvoza.Web.Controls.FontSizeDropDownList fontSizeList;


		private Lanvoza.Web.Controls.TimezoneDropDownList timezoneList;


		private Lanvoza.Web.Controls.DateFormatDropDownList dateFormatDate;


		

		private Literal lblTotalAmountValue;

		private ASPNET.WebControls.YesNoRadioButtonList radlHeadISPass;


		private ASPNET.WebControls.YesNoRadioButtonList radlMandatoryLogin;


		private Lanvoza.Web.Controls.AccountStatusDropDownList dropAccountList;


		private TextBox txtRealName;


		 private Lanvoza.Web.Controls.Calendar calBirthday;


		 private Lanvoza.Web.Controls.GenderRadioButtonList gender;


		 private TextBox txtprivateEmail;

		private Lanvoza.Web.Controls.IButton btnEditProfile;

		private TextBox txtOldPassWord;

		private TextBox txtNewPassWord;


		private Lanvoza.Web.Controls.IButton btnEditPassWordOK;

		private TextBox txtOldTranPassWord;


		private TextBox txtTransactionPassWord;



		 private Lanvoza.Web.Controls.IButton btnEditTransactionPassWord;

		private Panel panelOld;

		private Panel panelOldTran;

		private TextBox txtTransactionPassWordCompare;

		private Lanvoza.Web.Controls.UserAvatar userAvatar;


		private Literal lbluserAvatarNull;

		 private ASPNET.WebControls.YesNoRadioButtonList radlISopenAvaters;


		 private FileUpload uploadedAvatar;

		 private Lanvoza.Web.Controls.IButton btnSaveChanage;

		private AjaxControlToolkit.TabContainer tabContainerEditManager;

		 private AjaxControlToolkit.TabPanel tabpanelAccountManager;


		 private AjaxControlToolkit.TabPanel tabPanelprofile;

		private AjaxControlToolkit.TabPanel tabPanelSecurity;

		 private AjaxControlToolkit.TabPanel tabPanelAvaters;

		private Lanvoza.Web.Controls.IButton btnEditManagerAccount;

		/// <summary>
		/// Id of the member being edited, read from the query string on every request; handlers
		/// reload the user with it instead of keeping a user object across postbacks.
		/// </summary>
		private int currentUserId;


		/// <summary>
		/// ExternalSkinFileName is set before base.OnInit runs, so base initialization already has
		/// the chosen name; without a SkinName the default admin membership skin path is used.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			if (SkinName== null)
			{
				ExternalSkinFileName ="Admin/Membership/Skin-EditMember.ascx";
				
			}
			else
			{
				ExternalSkinFileName = SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			// A missing userId parameter yields 0, the default argument.
			currentUserId=HiContext.Current.GetIntFromQueryString("userId",0);
			// Lookups are chained: container from the skin, each panel from the container, then
			// fields from their panel. If the container or a panel is not found, the cast gives
			// null and the next FindControl call throws.
			tabContainerEditManager= (AjaxControlToolkit.TabContainer)FindControl("tabContainerEditManager");
			tabpanelAccountManager=(AjaxControlToolkit.TabPanel)tabContainerEditManager.FindControl("tabpanelAccountManager");
			lblIdentificationValue = (Literal)tabpanelAccountManager.FindControl("lblIdentificationValue");

			lblLoginNameValue = (Literal)tabpanelAccountManager.FindControl("lblLoginNameValue");

			lblRegsTimeValue = (Lanvoza.Web.Controls.FormatedTimeLabel)tabpanelAccountManager.FindControl("lblRegsTimeValue");

			lblLastLoginTimeValue = (Lanvoza.Web.Controls.FormatedTimeLabel)tabpanelAccountManager.FindControl("lblLastLoginTimeValue");

			lblLastVisitTimeValue = (Lanvoza.Web.Controls.FormatedTimeLabel)tabpanelAccountManager.FindControl("lblLastVisitTimeValue");

	
			lblTotalAmountValue = (Literal)tabpanelAccountManager.FindControl("lblTotalAmountValue");

			fontSizeList = (Lanvoza.Web.Controls.FontSizeDropDownList)tabpanelAccountManager.FindControl("fontSizeList");
	
			timezoneList =(Lanvoza.Web.Controls.TimezoneDropDownList)tabpanelAccountManager.FindControl("timezoneList");


			dateFormatDate = (Lanvoza.Web.Controls.DateFormatDropDownList)tabpanelAccountManager.FindControl("dateFormatDate");

			radlHeadISPass = (ASPNET.WebControls.YesNoRadioButtonList)tabpanelAccountManager.FindControl("radlHeadISPass");


			radlMandatoryLogin = (ASPNET.WebControls.YesNoRadioButtonList)tabpanelAccountManager.FindControl("radlMandatoryLogin");

			dropAccountList = (Lanvoza.Web.Controls.AccountStatusDropDownList )tabpanelAccountManager.FindControl("dropAccountList");

			// Buttons are wrapped by ButtonManager.Create into IButton; their Click events are
			// wired in InitializeChildControls.
			btnEditManagerAccount = Lanvoza.Web.Controls.ButtonManager.Create(tabpanelAccountManager.FindControl("btnEditManagerAccount"));

			tabPanelprofile = (AjaxControlToolkit.TabPanel)tabContainerEditManager.FindControl("tabPanelprofile");

			txtRealName = (TextBox)tabPanelprofile.FindControl("txtRealName");

		calBirthday = (Lanvoza.Web.Controls.Calendar)tabPanelprofile.FindControl("calBirthday");

			 txtprivateEmail =(TextBox) tabPanelprofile.FindControl("txtprivateEmail");

			gender = (Lanvoza.Web.Controls.GenderRadioButtonList)tabPanelprofile.FindControl("gender");
			btnEditProfile = Lanvoza.Web.Controls.ButtonManager.Create(tabPanelprofile.FindControl("btnEditProfile"));
			tabPanelSecurity = (AjaxControlToolkit.TabPanel)tabContainerEditManager.FindControl("tabPanelSecurity");

			txtOldPassWord = (TextBox)tabPanelSecurity.FindControl("txtOldPassWord");
			txtNewPassWord = (TextBox)tabPanelSecurity.FindControl("txtNewPassWord");
			txtOldTranPassWord = (TextBox)tabPanelSecurity.FindControl("txtOldTranPassWord");
			txtTransactionPassWord = (TextBox)tabPanelSecurity.FindControl("txtTransactionPassWord");
			btnEditPassWordOK =Lanvoza.Web.Controls.ButtonManager.Create(tabPanelSecurity.FindControl("btnEditPassWordOK"));
			btnEditTransactionPassWord = Lanvoza.Web.Controls.ButtonManager.Create(tabPanelSecurity.FindControl("btnEditTransactionPassWord"));
			panelOld = (Panel)tabPanelSecurity.FindControl("panelOld");
			panelOldTran = (Panel)tabPanelSecurity.FindControl("panelOldTran");

			txtTransactionPassWordCompare = (TextBox)tabPanelSecurity.FindControl("txtTransactionPassWordCompare");
			tabPanelAvaters = (AjaxControlToolkit.TabPanel)tabContainerEditManager.FindControl("tabPanelAvaters");

			radlISopenAvaters = (ASPNET.WebControls.YesNoRadioButtonList)tabPanelAvaters.FindControl("radlISopenAvaters");
			lbluserAvatarNull = (Literal)tabPanelAvaters.FindControl("lbluserAvatarNull");
		userAvatar = (Lanvoza.Web.Controls.UserAvatar)tabPanelAvaters.FindControl("userAvatar");

		
			uploadedAvatar = (FileUpload)tabPanelAvaters.FindControl("uploadedAvatar");
			btnSaveChanage = Lanvoza.Web.Controls.ButtonManager.Create(tabPanelAvaters.FindControl("btnSaveChanage"));
			// Handlers are attached on every request, postbacks included, so a button's Click can
			// be raised during postback event processing.
			InitializeChildControls();
			// Fields are filled only on the first request; on postback the controls keep what the
			// administrator entered, which the handlers then read.
			if (!Page.IsPostBack)
			{
				User user =  Users.GetUser(currentUserId, false);
				if (user == null || !user.IsMember)
				{
					ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember","IDS_UserIsNotMember"), false, true);
					return;
				}
				if (user != null)
				{
					GetAccountInfo(user);
					GetPersonaInfo(user);
					GetManagerAvater(user);
					GetSecurity(user);
					
				}
			}
		}

		/// <summary>
		/// Binds the account status list and hooks up each button. The null checks let a skin leave
		/// out any button or the status list.
		/// </summary>
		protected void InitializeChildControls()
		{
			if(dropAccountList!=null)
			{
				// Binding happens before GetAccountInfo sets SelectedValue on the first request,
				// so the items exist when the stored status is selected.
				dropAccountList.DataBind();
			}
			if (btnEditManagerAccount!= null)
			{
				btnEditManagerAccount.Click += new EventHandler(btnEditManagerAccount_Click);
			}
			if (btnEditProfile != null)
			{
				btnEditProfile.Click += new EventHandler(btnEditProfile_Click);
			}
			if (btnEditPassWordOK != null)
			{
				btnEditPassWordOK.Click += new EventHandler(btnEditPassWordOK_Click);
			}
			if (btnEditTransactionPassWord != null)
			{
			  btnEditTransactionPassWord.Click += new EventHandler (btnEditTransactionPassWord_Click);
			}
			if (btnSaveChanage != null)
			{
				btnSaveChanage.Click +=new EventHandler(btnSaveChanage_Click);
			}
		}

		/// <summary>
		/// Saves the avatar on/off switch and, when a file was posted, stores the image and points
		/// AvatarUrl at the avatar page for this user.
		/// </summary>
		private void btnSaveChanage_Click(object sender, EventArgs e)
		{
			if (Page.IsValid)
			{
				User user = Users.GetUser(currentUserId, false);
				user.EnableAvatar = radlISopenAvaters.SelectedValue;
				// Any exception from storing the file or saving the user ends in the generic error
				// message, and the avatar preview is not refreshed.
				try
				{
					if (uploadedAvatar.HasFile)
					{
					UpDateManagerAvater(user.UserId);
					// The t value is minutes and seconds of the current time. For example,
					// 10:07:42 gives t=0742, so the URL changes between uploads unless they fall
					// on the same minute and second.
					user.AvatarUrl = "users/avatar.aspx?userid=" + user.UserId.ToString(CultureInfo.InvariantCulture) + "&t=" + DateTime.Now.ToString("mmss");
					}
					Users.UpdateUser(user);
					// The avatar tab is re-rendered from the updated user, because the
					// first-request loading does not run on postback.
					GetManagerAvater(user);
					ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember","IDS_Message_Eidt_Avater_Success"), true);
				}
				catch
				{
					ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember","IDS_ErrorMessage_UnKownError"), false);
				}

			}
		}

		/// <summary>
		/// Copies name, birthday, email and gender onto a user loaded with a writable profile and
		/// saves them.
		/// </summary>
		private void btnEditProfile_Click(object sender, EventArgs e)
		{
			if (Page.IsValid)
			{
				User user = Users.GetUserWithWriteableProfile(currentUserId, null);
				// The name is stored HTML-encoded; GetPersonaInfo decodes it for the text box, so
				// the two steps must stay paired.
				user.RealName = Globals.HtmlEncode(txtRealName.Text.Trim());
				// The birthday is overwritten only when a date is picked; an empty calendar keeps
				// the stored date.
				if (calBirthday.SelectedDate != null)
					user.Profile.BirthDate = calBirthday.SelectedDate.Value;
				user.Email = txtprivateEmail.Text;
				// When Users.EmailExitis returns true for this user id and address, the method
				// returns before saving, and nothing is written.
				if (Users.EmailExitis(user.UserId, user.Email))
				{
					ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember","IDS_ErrorMessage_DuplicateEmailAddress"), false);
					return;
				}
				// The gender enum is stored as an int; GetPersonaInfo casts it back.
				user.Profile.Gender = (int)gender.SelectedValue;
				if (Users.UpdateUser(user))
				{
					ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember","IDS_Message_Eidt_Profile_Success"), true);
					
				}
				else
					ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember","IDS_ErrorMessage_Eidt_Profile_Error"), false);
			}
		}

		/// <summary>
		/// Checks run in this order: a locked-out member returns with no message, then empty new
		/// password, mismatched confirmation, and finally a missing old password only while the
		/// old-password panel is visible.
		/// </summary>
		private void btnEditTransactionPassWord_Click(object sender, EventArgs e)
		{
			bool success = false;
			User user = Users.GetUser(currentUserId, false);
			if (user.Member != null && user.Member.IsLockedOut)
				return;
			// The flag is set on the in-memory user before validation; it reaches storage only
			// through UpdateUser after ChangeTradePassword succeeds.
			user.EnableTradePassword = true;
			if (string.IsNullOrEmpty(txtTransactionPassWord.Text))
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember","IDS_ErrorMessage_TranPassword"), false);
				return;
			}
			if (txtTransactionPassWord.Text != txtTransactionPassWordCompare.Text)
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember","IDS_ErrorMessage_PasswordCompare"), false);
				return;
			}
			// GetSecurity sets panelOldTran's visibility on the first request. When the panel is
			// hidden, an empty old value is passed straight to ChangeTradePassword.
			if (panelOldTran.Visible && string.IsNullOrEmpty(txtOldTranPassWord.Text))
			{
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember","IDS_ErrorMessage_OldTranPassword"), false);
				return;
			}
			success = user.ChangeTradePassword(txtOldTranPassWord.Text, txtTransactionPassWord.Text);
			if (success)
			{
				Users.UpdateUser(user);
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember","IDS_Message_Eidt_TryPassword_Success"), true);
			}
			else
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember","IDS_ErrorMessage_Eidt_TryPassword_Error"), false);
		}

		/// <summary>
		/// The old and new values go to ChangePassword as entered, with no UpdateUser call
		/// afterward; a locked-out member returns with no message.
		/// </summary>
		private void btnEditPassWordOK_Click(object sender, EventArgs e)
		{
			User user = Users.GetUser(currentUserId, false);
			bool success = false;
			if (user.Member != null && user.Member.IsLockedOut)
				return;
			success =user.ChangePassword(txtOldPassWord.Text, txtNewPassWord.Text);
			if (success)
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember","IDS_Message_Eidt_Password_Success"), true);
			else
				ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember","IDS_ErrorMessage_Eidt_Password_Error"), false);

		}

		private void btnEditManagerAccount_Click(object sender, EventArgs e)
		{
				if(EditAccountInfo())
					ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember","IDS_Message_Eidt_Account_Success"), true);
				else
					ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember","IDS_ErrorMessage_Eidt_Account_Error"), false);
		}

		/// <summary>
		/// Fills the account tab. The labels and the two yes/no lists are null-checked, but the
		/// font size, timezone, date format, total amount and status controls are used directly, so
		/// the skin must contain them.
		/// </summary>
		public void GetAccountInfo(User user)
		{
			if (radlHeadISPass != null)
			{
				radlHeadISPass.SelectedValue = user.IsAvatarApproved;
			}
			if (radlMandatoryLogin != null)
			{
				radlMandatoryLogin.SelectedValue = user.ForceLogin;
			}
			if (lblIdentificationValue != null)
			{
				lblIdentificationValue.Text = user.UserId.ToString(CultureInfo.InvariantCulture);
			}
			if (lblLoginNameValue != null)
			{
				lblLoginNameValue.Text = user.Username;
			}
			if (lblRegsTimeValue != null)
			{
				lblRegsTimeValue.Time = user.DateCreated;
			}
			if (lblLastLoginTimeValue != null)
			{
				lblLastLoginTimeValue.Time = user.LastLogin;
			}
			if (lblLastVisitTimeValue != null)
			{
				lblLastVisitTimeValue.Time = user.LastActivity;
			}
			fontSizeList.SelectedValue=user.Profile.FontSize;
			timezoneList.SelectedValue = user.Profile.Timezone;
			((ListControl)dateFormatDate).SelectedValue = user.Profile.DateFormat;
			lblTotalAmountValue.Text = Formatter.FormatMoneyForAdmin(user.Expenditure);
			dropAccountList.SelectedValue = user.AccountStatus;
		}

		protected void GetPersonaInfo(User user)
		{
			if (txtRealName != null)
			{
				txtRealName.Text = HttpUtility.HtmlDecode(user.RealName);
			}
			// A birthday equal to DateTime.MinValue counts as unset and leaves the calendar empty.
			if (user.Profile.BirthDate != null && user.Profile.BirthDate > DateTime.MinValue)
			{
				calBirthday.SelectedDate = user.Profile.BirthDate;
			}
			if (txtprivateEmail != null)
			{
				txtprivateEmail.Text = user.Email;
			}
			gender.SelectedValue =(Lanvoza.SystemServices.Gender)user.Profile.Gender;
			
		}

		/// <summary>
		/// The image is shown only when the user has an avatar that is both enabled and approved;
		/// otherwise the no-avatar literal is shown. The on/off switch is set from EnableAvatar in
		/// either case.
		/// </summary>
		protected void GetManagerAvater(User user)
		{
			if (user.HasAvatar && user.EnableAvatar && user.IsAvatarApproved)
			{
                userAvatar.User = user;
				lbluserAvatarNull.Visible = false;
				userAvatar.Visible = true;
			}
			else
			{
				lbluserAvatarNull.Visible = true;
				userAvatar.Visible = false;
			}
			radlISopenAvaters.SelectedValue = user.EnableAvatar;
		}

		protected void GetSecurity(User user)
		{

			// The old-password panels are hidden when a manager edits another user's account, or
			// whenever the current context carries a Token. In all other cases the old values are
			// asked for.
			if ((HiContext.Current.User.UserId != currentUserId && HiContext.Current.User.IsManager) || HiContext.Current.Token != null)
			{
				panelOld.Visible = false;
				panelOldTran.Visible = false;
			}
			else
			{
				panelOld.Visible = true;
				panelOldTran.Visible = true;
			}
		}

		/// <summary>
		/// Reloads the user with a writable profile, copies the editable account-tab values back as
		/// the inverse of GetAccountInfo, and returns the result of Users.UpdateUser. The read-only
		/// labels are not written back.
		/// </summary>
		private bool EditAccountInfo()
		{
			User user = Users.GetUserWithWriteableProfile(currentUserId, null);
			
			user.IsAvatarApproved = radlHeadISPass.SelectedValue;
			
			user.ForceLogin = radlMandatoryLogin.SelectedValue;
			user.AccountStatus = dropAccountList.SelectedValue;
			user.Profile.FontSize = fontSizeList.SelectedValue;
			user.Profile.Timezone = timezoneList.SelectedValue;
			user.Profile.DateFormat= ((ListControl)dateFormatDate).SelectedValue;
			return Users.UpdateUser(user);
		}

		/// <summary>
		/// Called only after uploadedAvatar.HasFile is true, so PostedFile is present. Because the
		/// method is virtual, a derived control can change how the stream is stored.
		/// </summary>
		protected virtual void UpDateManagerAvater(int userId)
		{
			ResourcesHelper.UpdateAvatar(userId, uploadedAvatar.PostedFile.InputStream);
		}
	}
}
