/*
 * Admin page control for viewing and editing one member, chosen by the userId query-string value,
 * across tabs for account status, personal profile, login password and trade password.
 * AttachChildControls looks up every child control, wires the four button handlers and, on first
 * load only, fills the tabs through GetAccountInfo, GetPersonaInfo and GetSecurity. Each click
 * handler reloads the user by currentUserId, applies the posted values and reports the outcome
 * through ShowMsg. The two password handlers depend on the panel visibility that GetSecurity sets
 * on first load.
 */
using Lanvoza.API.Integration;
using Lanvoza.Plugins;
using Lanvoza.SalesManagement.Components;
using Lanvoza.StoreManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Web.Validator;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ASPNET.WebControls;

namespace Lanvoza.Web.Management
{
	[ParseChildren(true)]
	[PrivilegeCheck(Privilege.EditMember)]
	public class EditMember : AdminTemplatedWebControl
	{
		private Literal lblUserLink;

		private HtmlTableRow htmTrUserLink;

		private Literal lblLoginNameValue;

		private MemberRankDropDownList drpMemberRankList;

		private FormatedTimeLabel lblRegsTimeValue;

		private FormatedTimeLabel lblLastLoginTimeValue;

		private ThemeDropDownList themeList;

		private Literal lblTotalAmountValue;

		private AccountStatusDropDownList dropAccountList;

		/// <summary>
		/// The three return links get the same target, which GetAccountInfo picks from whether the
		/// user has a parent user.
		/// </summary>
		private LinkButton lkbtnReturn;

		private LinkButton lkbtnReturn1;

		private LinkButton lkbtnReturn2;

		private TextBox txtRealName;

		private WebCalendar calBirthday;

		private GenderRadioButtonList gender;

		private RegionSelector rsddlRegion;

		private TextBox txtAddress;

		private TextBox txtQQ;

		private TextBox txtMSN;

		private TextBox txtTel;

		private TextBox txtCellPhone;

		private TextBox txtprivateEmail;

		private IButton btnEditProfile;

		private TextBox txtOldPassWord;

		private TextBox txtNewPassWord;

		private IButton btnEditPassWordOK;

		private TextBox txtOldTranPassWord;

		private TextBox txtTransactionPassWord;

		private IButton btnEditTransactionPassWord;

		/// <summary>
		/// Panels holding the old-password boxes; GetSecurity hides them when the old password is
		/// not demanded, and the trade-password handler reads panelOldTran's visibility to decide
		/// whether an old password is required.
		/// </summary>
		private Panel panelOld;

		private Panel panelOldTran;

		private TextBox txtTransactionPassWordCompare;

		private IButton btnEditManagerAccount;

		/// <summary>
		/// Container most child controls are looked up in; btnEditManagerAccount is the one button
		/// found on the control itself instead.
		/// </summary>
		private TabStrip tabs;

		/// <summary>
		/// Member being edited, read from the query string on every request so postback handlers
		/// reload the same user.
		/// </summary>
		private int currentUserId;

		protected override void AttachChildControls()
		{
			// Defaults to 0 when the query string has no usable userId.
			this.currentUserId = HiContext.Current.GetIntFromQueryString("userId", 0);
			this.tabs = (TabStrip)this.FindControl("tabs");
			this.htmTrUserLink = (HtmlTableRow)this.tabs.FindControl("htmTrUserLink");
			this.lkbtnReturn = (LinkButton)this.tabs.FindControl("lkbtnReturn");
			this.lkbtnReturn1 = (LinkButton)this.tabs.FindControl("lkbtnReturn1");
			this.lkbtnReturn2 = (LinkButton)this.tabs.FindControl("lkbtnReturn2");
			this.lblUserLink = (Literal)this.tabs.FindControl("lblUserLink");
			this.lblLoginNameValue = (Literal)this.tabs.FindControl("lblLoginNameValue");
			this.lblRegsTimeValue = (FormatedTimeLabel)this.tabs.FindControl("lblRegsTimeValue");
			this.lblLastLoginTimeValue = (FormatedTimeLabel)this.tabs.FindControl("lblLastLoginTimeValue");
			this.lblTotalAmountValue = (Literal)this.tabs.FindControl("lblTotalAmountValue");
			this.themeList = (ThemeDropDownList)this.tabs.FindControl("themeList");
			this.dropAccountList = (AccountStatusDropDownList)this.tabs.FindControl("dropAccountList");
			this.btnEditManagerAccount = ButtonManager.Create(this.FindControl("btnEditManagerAccount"));
			this.lkbtnReturn = (LinkButton)this.tabs.FindControl("lkbtnReturn");
			this.drpMemberRankList = (MemberRankDropDownList)this.tabs.FindControl("drpMemberRankList");
			this.txtRealName = (TextBox)this.tabs.FindControl("txtRealName");
			this.calBirthday = (WebCalendar)this.tabs.FindControl("calBirthday");
			this.txtprivateEmail = (TextBox)this.tabs.FindControl("txtprivateEmail");
			this.txtAddress = (TextBox)this.tabs.FindControl("txtAddress");
			this.txtQQ = (TextBox)this.tabs.FindControl("txtQQ");
			this.txtMSN = (TextBox)this.tabs.FindControl("txtMSN");
			this.txtTel = (TextBox)this.tabs.FindControl("txtTel");
			this.txtCellPhone = (TextBox)this.tabs.FindControl("txtCellPhone");
			this.rsddlRegion = (RegionSelector)this.tabs.FindControl("rsddlRegion");
			this.gender = (GenderRadioButtonList)this.tabs.FindControl("gender");
			this.btnEditProfile = ButtonManager.Create(this.tabs.FindControl("btnEditProfile"));
			this.txtOldPassWord = (TextBox)this.tabs.FindControl("txtOldPassWord");
			this.txtNewPassWord = (TextBox)this.tabs.FindControl("txtNewPassWord");
			this.txtOldTranPassWord = (TextBox)this.tabs.FindControl("txtOldTranPassWord");
			this.txtTransactionPassWord = (TextBox)this.tabs.FindControl("txtTransactionPassWord");
			this.btnEditPassWordOK = ButtonManager.Create(this.tabs.FindControl("btnEditPassWordOK"));
			this.btnEditTransactionPassWord = ButtonManager.Create(this.tabs.FindControl("btnEditTransactionPassWord"));
			this.panelOld = (Panel)this.tabs.FindControl("panelOld");
			this.panelOldTran = (Panel)this.tabs.FindControl("panelOldTran");
			this.txtTransactionPassWordCompare = (TextBox)this.tabs.FindControl("txtTransactionPassWordCompare");
			// Handlers are wired on every request, including postbacks, so button clicks reach
			// their handlers; the account drop-down is also bound here, before GetAccountInfo sets
			// its selected value.
			this.InitializeChildControls();
			// Fields are filled only on first load so that on postback the handlers read what the
			// admin typed instead of stored values.
			if (!base.Page.IsPostBack)
			{
				User user = Users.GetUser(this.currentUserId, false);
				if (user == null || !user.IsMember)
				{
					// A missing user or one that is not a member stops loading, leaving every
					// field empty.
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember", "IDS_UserIsNotMember"), false, true);
					return;
				}
				if (user != null)
				{
					this.GetAccountInfo(user);
					this.GetPersonaInfo(user);
					this.GetSecurity(user);
					// The referral-link row is shown only for users without a parent user, the
					// same test that picks the return URLs.
					this.htmTrUserLink.Visible = !user.ParentUserId.HasValue;
				}
			}
		}

		/// <summary>
		/// Each control is null-checked because the template may leave some of them out.
		/// </summary>
		protected void InitializeChildControls()
		{
			if (this.dropAccountList != null)
			{
				this.dropAccountList.DataBind();
			}
			if (this.btnEditManagerAccount != null)
			{
				this.btnEditManagerAccount.Click += new EventHandler(this.btnEditManagerAccount_Click);
			}
			if (this.btnEditProfile != null)
			{
				this.btnEditProfile.Click += new EventHandler(this.btnEditProfile_Click);
			}
			if (this.btnEditPassWordOK != null)
			{
				this.btnEditPassWordOK.Click += new EventHandler(this.btnEditPassWordOK_Click);
			}
			if (this.btnEditTransactionPassWord != null)
			{
				this.btnEditTransactionPassWord.Click += new EventHandler(this.btnEditTransactionPassWord_Click);
			}
		}

		private void btnEditProfile_Click(object sender, EventArgs e)
		{
			// Only the profile handler checks page validators; the other handlers run whatever the
			// validators report.
			if (!base.Page.IsValid)
			{
				return;
			}
			User userWithWriteableProfile = Users.GetUserWithWriteableProfile(this.currentUserId, null);
			// The real name is stored HTML-encoded and decoded again by GetPersonaInfo when shown,
			// while address and MSN are decoded before saving.
			userWithWriteableProfile.RealName = Globals.HtmlEncode(this.txtRealName.Text.Trim());
			userWithWriteableProfile.RegionId = this.rsddlRegion.GetSelectedRegionId();
			userWithWriteableProfile.Address = Globals.HtmlDecode(this.txtAddress.Text);
			userWithWriteableProfile.QQ = this.txtQQ.Text;
			userWithWriteableProfile.MSN = Globals.HtmlDecode(this.txtMSN.Text);
			userWithWriteableProfile.TelPhone = this.txtTel.Text;
			userWithWriteableProfile.CellPhone = this.txtCellPhone.Text;
			// With no date picked, the birth date already stored on the loaded profile is kept.
			if (this.calBirthday.SelectedDate != null)
			{
				userWithWriteableProfile.BirthDate = new DateTime?(this.calBirthday.SelectedDate.Value);
			}
			userWithWriteableProfile.Email = this.txtprivateEmail.Text;
			// When this check returns true, the handler exits before gender is set or anything is
			// saved.
			if (Users.EmailExitis(userWithWriteableProfile.UserId, userWithWriteableProfile.Email))
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember", "IDS_ErrorMessage_DuplicateEmailAddress"), false);
				return;
			}
			userWithWriteableProfile.Gender = (int)this.gender.SelectedValue;
			if (Users.UpdateUser(userWithWriteableProfile))
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember", "IDS_Message_Eidt_Profile_Success"), true);
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember", "IDS_ErrorMessage_Eidt_Profile_Error"), false);
		}

		/// <summary>
		/// Sets a new trade password after three checks in order: a non-empty new value, a matching
		/// confirmation, and an old password when its panel is visible.
		/// </summary>
		private void btnEditTransactionPassWord_Click(object sender, EventArgs e)
		{
			bool changed = false;
			User user = Users.GetUser(this.currentUserId, false);
			// This flag is saved only if the change succeeds, since UpdateUser is called only on
			// that path.
			user.EnableTradePassword = true;
			if (string.IsNullOrEmpty(this.txtTransactionPassWord.Text))
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember", "IDS_ErrorMessage_TranPassword"), false);
				return;
			}
			if (this.txtTransactionPassWord.Text != this.txtTransactionPassWordCompare.Text)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember", "IDS_ErrorMessage_PasswordCompare"), false);
				return;
			}
			// When GetSecurity has hidden the old-password panel, this requirement is skipped and
			// the box's text is passed on as it is.
			if (this.panelOldTran.Visible && string.IsNullOrEmpty(this.txtOldTranPassWord.Text))
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember", "IDS_ErrorMessage_OldTranPassword"), false);
				return;
			}
			changed = user.ChangeTradePassword(this.txtOldTranPassWord.Text, this.txtTransactionPassWord.Text);
			if (changed)
			{
				// The result of this update is not checked; the success message follows either
				// way.
				Users.UpdateUser(user);
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember", "IDS_Message_Eidt_TryPassword_Success"), true);
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember", "IDS_ErrorMessage_Eidt_TryPassword_Error"), false);
		}

		/// <summary>
		/// Changes the login password, then copies the new password to each integrated forum whose
		/// record has both IsOff and IsUsing set.
		/// </summary>
		private void btnEditPassWordOK_Click(object sender, EventArgs e)
		{
			User user = Users.GetUser(this.currentUserId, false);
			bool changed = false;
			changed = user.ChangePassword(this.txtOldPassWord.Text, this.txtNewPassWord.Text);
			if (changed)
			{
				// Forums are updated only after the local change has succeeded, so a rejected old
				// password touches none of them.
				IList<IntegrationForumInfo> integrationForum = StoreManager.GetIntegrationForum();
				foreach (IntegrationForumInfo integrationForumInfo in integrationForum)
				{
					if (integrationForumInfo.IsOff && integrationForumInfo.IsUsing)
					{
						// The provider is built from the configured application found by the
						// forum's ApplicationName plus the forum's own XML settings.
						IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[integrationForumInfo.ApplicationName], integrationForumInfo.IntegrationForumXML).ChangePassword(user.Username, this.txtNewPassWord.Text);
					}
				}
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember", "IDS_Message_Eidt_Password_Success"), true);
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember", "IDS_ErrorMessage_Eidt_Password_Error"), false);
		}

		/// <summary>
		/// Saves only the account status; the other tabs have their own buttons.
		/// </summary>
		private void btnEditManagerAccount_Click(object sender, EventArgs e)
		{
			if (this.EditAccountInfo())
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember", "IDS_Message_Eidt_Account_Success"), true);
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditMember", "IDS_ErrorMessage_Eidt_Account_Error"), false);
		}

		/// <summary>
		/// Fills the read-only account fields and the status drop-down, and aims the return links
		/// at the agent member list for users with a parent and at the main member list otherwise.
		/// </summary>
		public void GetAccountInfo(User user)
		{
			if (user.ParentUserId.HasValue)
			{
				this.lkbtnReturn.PostBackUrl = SiteUrls.Instance().UrlData.FormatUrl("admin_ManageMembersForAgent");
				this.lkbtnReturn1.PostBackUrl = SiteUrls.Instance().UrlData.FormatUrl("admin_ManageMembersForAgent");
				this.lkbtnReturn2.PostBackUrl = SiteUrls.Instance().UrlData.FormatUrl("admin_ManageMembersForAgent");
			}
			else
			{
				this.lkbtnReturn.PostBackUrl = SiteUrls.Instance().UrlData.FormatUrl("admin_ManageMembers");
				this.lkbtnReturn1.PostBackUrl = SiteUrls.Instance().UrlData.FormatUrl("admin_ManageMembers");
				this.lkbtnReturn2.PostBackUrl = SiteUrls.Instance().UrlData.FormatUrl("admin_ManageMembers");
			}
			if (this.lblUserLink != null)
			{
				Uri uri = HttpContext.Current.Request.Url;
				string portSuffix;
				// Any port other than 80 is appended, so port 8080 gives ":8080" and port 80 gives
				// no suffix.
				if (uri.Port != 80)
				{
					int port = uri.Port;
					portSuffix = ":" + port.ToString(CultureInfo.InvariantCulture);
				}
				else
				{
					portSuffix = string.Empty;
				}
				string referralLink = string.Format(CultureInfo.InvariantCulture, "{0}://{1}{2}", new object[]
				{
					uri.Scheme,
					HiContext.Current.SiteSettings.SiteUrl,
					portSuffix
				});
				referralLink = referralLink + Globals.ApplicationPath + "/?ReferralUserId=" + user.UserId;
				this.lblUserLink.Text = referralLink;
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
			this.lblTotalAmountValue.Text = Sales.FormatMoneyForAdmin(user.Expenditure);
			this.dropAccountList.SelectedValue = user.AccountStatus;
		}

		/// <summary>
		/// Copies stored profile values into the edit boxes so the profile handler can save them
		/// back.
		/// </summary>
		protected void GetPersonaInfo(User user)
		{
			if (this.txtRealName != null)
			{
				this.txtRealName.Text = Globals.HtmlDecode(user.RealName);
			}
			DateTime? birthDate = user.BirthDate;
			// A null birth date or DateTime.MinValue leaves the calendar empty instead of showing
			// that value.
			DateTime? dateTime = ((birthDate != null) ? new DateTime?(birthDate.GetValueOrDefault()) : null);
			DateTime minValue = DateTime.MinValue;
			if (dateTime != null && ((dateTime != null) ? new bool?(dateTime.GetValueOrDefault() > minValue) : null).GetValueOrDefault())
			{
				this.calBirthday.SelectedDate = user.BirthDate;
			}
			this.rsddlRegion.SetSelectedRegionId(user.RegionId);
			this.txtAddress.Text = user.Address;
			this.txtQQ.Text = user.QQ;
			this.txtMSN.Text = user.MSN;
			this.txtTel.Text = user.TelPhone;
			this.txtCellPhone.Text = user.CellPhone;
			if (this.txtprivateEmail != null)
			{
				this.txtprivateEmail.Text = user.Email;
			}
			// The stored integer is cast to the Gender enum, the reverse of the cast the profile
			// handler uses when saving.
			this.gender.SelectedValue = (Gender)user.Gender;
		}

		/// <summary>
		/// Old-password panels are hidden when a manager edits someone else's account or when the
		/// context carries a token; otherwise, including a user editing their own record, both are
		/// shown.
		/// </summary>
		protected void GetSecurity(User user)
		{
			if ((HiContext.Current.User.UserId != this.currentUserId && HiContext.Current.User.IsManager) || HiContext.Current.Token != null)
			{
				this.panelOld.Visible = false;
				this.panelOldTran.Visible = false;
				return;
			}
			this.panelOld.Visible = true;
			this.panelOldTran.Visible = true;
		}

		/// <summary>
		/// Loads a writeable profile, replaces just the account status and returns whether the
		/// update succeeded, which the click handler turns into a message.
		/// </summary>
		private bool EditAccountInfo()
		{
			User userWithWriteableProfile = Users.GetUserWithWriteableProfile(this.currentUserId, null);
			userWithWriteableProfile.AccountStatus = this.dropAccountList.SelectedValue;
			return Users.UpdateUser(userWithWriteableProfile);
		}
	}
}
