/*
 * An admin control that loads a skin with four tabs (account settings, personal profile, password
 * and avatar) and fills them for the user named by the "userid" query string. AttachChildControls
 * first finds every child control inside its tab panel, then loads that user into the user field.
 * Only if the user is a manager does it wire the save buttons, and only on the first request does
 * it fill the tabs. Each click handler checks page validity, writes one group of values back
 * through Users.UpdateUser or ChangePassword, and reports the outcome through ShowMsg with a
 * string from the EditManager global resources.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{

    /// <summary>
    /// ParseChildren(true) makes ASP.NET treat nested markup inside the control tag as property
    /// values rather than as child controls; the visible children come from the external skin file
    /// instead.
    /// </summary>
    [ParseChildren(true)]
    public class EditManager : AdminFramedTemplatedWebControl
    {
        
        /// <summary>
        /// All control fields are filled by FindControl in AttachChildControls and are null when
        /// the skin lacks that ID. Some uses check for null, but others (the three drop-down lists,
        /// gender, calBirthday, userAvatar, panelOld) do not, so the skin must supply those.
        /// </summary>
        private Literal lblIdentificationValue;
        private Literal lblLoginNameValue;
        private FormatedTimeLabel lblRegsTimeValue;
        private FormatedTimeLabel lblLastLoginTimeValue;
        private FormatedTimeLabel lblLastVisitTimeValue;
        private TimezoneDropDownList timezoneList;
        private YesNoRadioButtonList radlHeadISPass;
        private YesNoRadioButtonList radlMandatoryLogin;
        private FontSizeDropDownList fontSizeList;
        private DateFormatDropDownList dateFormatDate;
        private TextBox txtRealName;
        private Lanvoza.Web.Controls.Calendar calBirthday;
        private GenderRadioButtonList gender;
        private TextBox txtprivateEmail;
        private IButton btnEditProfile;
        private TextBox txtOldPassWord;
        private TextBox txtNewPassWord;
        private IButton btnEditPassWordOK;
        private RegularExpressionValidator valePassWordValue;
        private RegularExpressionValidator valeTransactionPassWord;
        private Panel panelOld;
        private Literal lblshowNull;
        private UserAvatar userAvatar;
        private YesNoRadioButtonList radlISopenAvaters;
        private FileUpload uploadedAvatar;
        private IButton btnSaveChanage;
        private TabContainer tabContainerEditManager;
        private TabPanel tabpanelAccountManager;
        private TabPanel tabPanelprofile;
        private TabPanel tabPanelSecurity;
        private TabPanel tabPanelAvaters;
        private IButton btnEditManagerAccount;
        /// <summary>
        /// Loaded only when a userid query value is present and stays null otherwise. It is read by
        /// every Get method and every click handler.
        /// </summary>
        private User user;

        /// <summary>
        /// The skin path is assigned before base.OnInit runs, so it is already set when the base
        /// initialization executes.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // Only a null SkinName selects the default skin path; any other value, including an
            // empty string, is used as the path.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Shop/Skin-EditManager.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Lookups are nested: each tab panel is found in tabContainerEditManager, and each field
        /// is found inside its own panel. A panel missing from the skin therefore fails at the
        /// first lookup made inside it.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.tabContainerEditManager = (TabContainer)this.FindControl("tabContainerEditManager");
            this.tabpanelAccountManager = (TabPanel)tabContainerEditManager.FindControl("tabpanelAccountManager");
            this.lblIdentificationValue = (Literal)tabpanelAccountManager.FindControl("lblIdentificationValue");
            this.lblLoginNameValue = (Literal)tabpanelAccountManager.FindControl("lblLoginNameValue");
            this.lblLoginNameValue = (Literal)tabpanelAccountManager.FindControl("lblLoginNameValue");
            this.lblRegsTimeValue = (FormatedTimeLabel)tabpanelAccountManager.FindControl("lblRegsTimeValue");
            this.lblLastLoginTimeValue = (FormatedTimeLabel)tabpanelAccountManager.FindControl("lblLastLoginTimeValue");
            this.lblLastVisitTimeValue = (FormatedTimeLabel)tabpanelAccountManager.FindControl("lblLastVisitTimeValue");
            this.radlHeadISPass = (YesNoRadioButtonList)tabpanelAccountManager.FindControl("radlHeadISPass");
            this.radlMandatoryLogin = (YesNoRadioButtonList)tabpanelAccountManager.FindControl("radlMandatoryLogin");
            this.timezoneList = (TimezoneDropDownList)tabpanelAccountManager.FindControl("timezoneList");
            this.fontSizeList = (FontSizeDropDownList)tabpanelAccountManager.FindControl("fontSizeList");
            this.dateFormatDate = (DateFormatDropDownList)tabpanelAccountManager.FindControl("dateFormatDate");
            // ButtonManager.Create wraps the found control as an IButton; InitializeChildControls
            // checks each result for null before attaching a handler.
            this.btnEditManagerAccount = ButtonManager.Create(tabpanelAccountManager.FindControl("btnEditManagerAccount"));
            this.tabPanelprofile = (TabPanel)this.tabContainerEditManager.FindControl("tabPanelprofile");
            this.txtRealName = (TextBox)this.tabPanelprofile.FindControl("txtRealName");
            this.calBirthday = (Lanvoza.Web.Controls.Calendar)this.tabPanelprofile.FindControl("calBirthday");
            this.gender = (GenderRadioButtonList)this.tabPanelprofile.FindControl("gender");
            this.txtprivateEmail = (TextBox)tabPanelprofile.FindControl("txtprivateEmail");
            this.btnEditProfile = ButtonManager.Create(tabPanelprofile.FindControl("btnEditProfile"));
            this.tabPanelSecurity = (TabPanel)this.tabContainerEditManager.FindControl("tabPanelSecurity");
            this.txtOldPassWord = (TextBox)tabPanelSecurity.FindControl("txtOldPassWord");
            this.txtNewPassWord = (TextBox)tabPanelSecurity.FindControl("txtNewPassWord");
            this.btnEditPassWordOK = ButtonManager.Create(tabPanelSecurity.FindControl("btnEditPassWordOK"));
            this.panelOld = (Panel)tabPanelSecurity.FindControl("panelOld");
            this.valePassWordValue = (RegularExpressionValidator)tabPanelSecurity.FindControl("valePassWordValue");
            this.valeTransactionPassWord = (RegularExpressionValidator)tabPanelSecurity.FindControl("valeTransactionPassWord");
            this.tabPanelAvaters = (TabPanel)this.tabContainerEditManager.FindControl("tabPanelAvaters");
            this.lblshowNull = (Literal)this.tabPanelAvaters.FindControl("lblshowNull");
            this.radlISopenAvaters = (YesNoRadioButtonList)this.tabPanelAvaters.FindControl("radlISopenAvaters");
            this.userAvatar = (UserAvatar)this.tabPanelAvaters.FindControl("userAvatar");
            this.uploadedAvatar = (FileUpload)this.tabPanelAvaters.FindControl("uploadedAvatar");
            this.btnSaveChanage = ButtonManager.Create(tabPanelAvaters.FindControl("btnSaveChanage"));

            // This runs on every request, including postbacks. For a user who is not a manager no
            // handlers are attached, so their buttons post back without saving anything.
            if (this.Page.Request.QueryString["userid"] != null)
            {
                this.user = Lanvoza.SystemServices.Users.GetUser(this.GetUserID, false);
                if (this.user.IsManager)
                {
                    InitializeChildControls();
                }
            }

            // Filling only on the first request keeps the values posted on a postback from being
            // overwritten by the stored ones before the click handler reads them.
            if (!Page.IsPostBack)
            {
                if (this.user != null && this.user.IsManager)
                {
                    GetAccountInfo();
                    GetPersonaInfo();
                    GetManagerAvater(user);
                    GetSecurity();
                }
                else
                {
                    // This message is shown both when no user was loaded and when the loaded user
                    // is not a manager.
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_UserIsNotAdministrator"), false, true);
                }
            }
        }

        /// <summary>
        /// Event handlers are not kept across requests, so they must be attached again on every
        /// request for a postback click to reach its handler. Both validators get the site's
        /// PasswordRegex, so the new and transaction password fields follow the same pattern.
        /// </summary>
        protected void InitializeChildControls()
        {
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
            if (this.valePassWordValue != null)
            {
                this.valePassWordValue.ValidationExpression = Lanvoza.SystemServices.HiContext.Current.SiteSettings.PasswordRegex;
            }
            if (this.valeTransactionPassWord != null)
            {
                this.valeTransactionPassWord.ValidationExpression = Lanvoza.SystemServices.HiContext.Current.SiteSettings.PasswordRegex;
            }
            if (this.btnSaveChanage != null)
            {
                this.btnSaveChanage.Click += new EventHandler(this.btnSaveChanage_Click);
            }
        }

        private void btnSaveChanage_Click(object sender, EventArgs e)
        {
            if (!this.Page.IsValid)
            {
                return;
            }
            // EnableAvatar is changed on the in-memory user before the try block, but it is saved
            // only if the upload succeeds and UpdateUser is reached.
            user.EnableAvatar = this.radlISopenAvaters.SelectedValue;

            try
            {
                this.UpDateManagerAvater(user.UserId);
                // The URL adds a "t" value made from the current minutes and seconds, so the URL
                // differs between saves. For example, user 42 saved at 14:05:09 gets
                // "users/avatar.aspx?userid=42&t=0509".
                this.user.AvatarUrl = "users/avatar.aspx?userid=" + this.user.UserId.ToString(CultureInfo.InvariantCulture) + "&t=" + DateTime.Now.ToString("mmss");
                Users.UpdateUser(this.user);
                // The avatar tab is refreshed from the updated user, so the image or the
                // placeholder reflects the new flags at once.
                this.GetManagerAvater(user);
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_Edit_Manager_Avater_Success"), true);
            }
            catch
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_Edit_Manager_Avater_unKonwEorror"), false);
            }
        }

        private void btnEditProfile_Click(object sender, EventArgs e)
        {
            if (!this.Page.IsValid)
            {
                return;
            }
            // Edits go to a freshly loaded copy that has a writable profile, not to this.user. The
            // user field therefore keeps its old values for the rest of the request.
            User userWhithWritableProfile = Users.GetUserWithWriteableProfile(this.user.UserId, null);
            // RealName is stored HTML-encoded, and GetPersonaInfo decodes it for display, so the
            // text box shows what was typed.
            userWhithWritableProfile.RealName = Globals.HtmlEncode(this.txtRealName.Text.Trim());
            DateTime? selectedDate = this.calBirthday.SelectedDate;
            // The birth date is written only when a date is selected; an empty calendar leaves the
            // stored date unchanged.
            if (selectedDate.HasValue)
            {
                userWhithWritableProfile.Profile.BirthDate = new DateTime?(this.calBirthday.SelectedDate.Value);
            }
            // The email is assigned before the duplicate check because EmailExitis reads it from
            // this copy. When the check fails, nothing is saved, and the gender is not applied
            // either.
            userWhithWritableProfile.Email = this.txtprivateEmail.Text;
            if (Users.EmailExitis(userWhithWritableProfile.UserId, userWhithWritableProfile.Email))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_ErrorMessage_DuplicateEmailAddress"), false);
            }
            else
            {
                // Gender is stored as an int; GetPersonaInfo casts it back to the Gender enum.
                userWhithWritableProfile.Profile.Gender = (int)this.gender.SelectedValue;
                if (Users.UpdateUser(userWhithWritableProfile))
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_Edit_Manager_Profile_Success"), true);
                }
                else
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_Edit_Manager_Profile_Error"), false);
                }
            }
        }

        private void btnEditPassWordOK_Click(object sender, EventArgs e)
        {
            if (!this.Page.IsValid)
            {
                return;
            }

            bool status = false;
            // A locked-out member leaves the handler without any message and without attempting a
            // change.
            if (this.user.Member != null && this.user.Member.IsLockedOut)
            {
                return;
            }
            // The old password text is always passed, even when GetSecurity has hidden panelOld.
            // Whether an empty value is accepted is decided by ChangePassword.
            status = user.ChangePassword(txtOldPassWord.Text, txtNewPassWord.Text);
            if (status)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_Edit_Manager_Password_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_ErrorMessage_UpdatePassword_Error"), false);
            }
        }

        private void btnEditManagerAccount_Click(object sender, EventArgs e)
        {
            if (!this.Page.IsValid)
            {
                return;
            }

            if (this.EditAccountInfo())
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_Edit_Manager_Account_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_Edit_Manager_Account_Error"), false);
            }
        }

        /// <summary>
        /// The labels are null-checked, but fontSizeList, timezoneList and dateFormatDate are set
        /// directly, so the skin must contain those three.
        /// </summary>
        public void GetAccountInfo()
        {
            if (this.radlHeadISPass != null)
            {
                this.radlHeadISPass.SelectedValue = this.user.IsAvatarApproved;
            }
            if (this.radlMandatoryLogin != null)
            {
                this.radlMandatoryLogin.SelectedValue = this.user.ForceLogin;
            }
            if (this.lblIdentificationValue != null)
            {
                // Invariant culture keeps the ID free of culture-specific formatting.
                this.lblIdentificationValue.Text = this.user.UserId.ToString(CultureInfo.InvariantCulture);
            }
            if (this.lblLoginNameValue != null)
            {
                this.lblLoginNameValue.Text = this.user.Username;
            }
            if (this.lblRegsTimeValue != null)
            {
                this.lblRegsTimeValue.Time = this.user.DateCreated;
            }
            if (this.lblLastLoginTimeValue != null)
            {
                this.lblLastLoginTimeValue.Time = this.user.LastLogin;
            }
            if (this.lblLastVisitTimeValue != null)
            {
                this.lblLastVisitTimeValue.Time = this.user.LastActivity;
            }
            this.fontSizeList.SelectedValue = this.user.Profile.FontSize;
            this.timezoneList.SelectedValue = this.user.Profile.Timezone;
            this.dateFormatDate.SelectedValue = this.user.Profile.DateFormat;
        }

        protected void GetPersonaInfo()
        {
            DateTime? birthDate = this.user.Profile.BirthDate;
            DateTime minValue = DateTime.MinValue;
            // DateTime.MinValue is treated as "no birth date", so the calendar keeps its default
            // unless the stored date is later than MinValue.
            if (birthDate.HasValue && (birthDate.GetValueOrDefault() > minValue))
            {
                this.calBirthday.SelectedDate = this.user.Profile.BirthDate;
            }
            if (this.txtprivateEmail != null)
            {
                this.txtprivateEmail.Text = this.user.Email;
            }
            if (this.txtRealName != null)
            {
                this.txtRealName.Text = Globals.HtmlDecode(this.user.RealName);
            }
            this.gender.SelectedValue = (Gender)this.user.Profile.Gender;
        }

        /// <summary>
        /// Besides the account tab's fields, this also writes the gender currently selected on the
        /// profile tab. Saving the account tab therefore saves that selection too.
        /// </summary>
        private bool EditAccountInfo()
        {
            User userWhithWritableProfile = Users.GetUserWithWriteableProfile(this.user.UserId, null);
            userWhithWritableProfile.IsAvatarApproved = this.radlHeadISPass.SelectedValue;
            userWhithWritableProfile.ForceLogin = this.radlMandatoryLogin.SelectedValue;
            userWhithWritableProfile.Profile.FontSize = this.fontSizeList.SelectedValue;
            userWhithWritableProfile.Profile.Gender = (int)this.gender.SelectedValue;
            userWhithWritableProfile.Profile.Timezone = this.timezoneList.SelectedValue;
            userWhithWritableProfile.Profile.DateFormat = this.dateFormatDate.SelectedValue;
            // The method returns UpdateUser's result, which btnEditManagerAccount_Click turns into
            // the success or error message.
            return Users.UpdateUser(userWhithWritableProfile);
        }

        /// <summary>
        /// The avatar image is shown only when HasAvatar, EnableAvatar and IsAvatarApproved are all
        /// true; otherwise the lblshowNull placeholder is shown. The radio list reflects
        /// EnableAvatar in both cases.
        /// </summary>
        protected void GetManagerAvater(User user)
        {
            if (user.HasAvatar && user.EnableAvatar && user.IsAvatarApproved)
            {
                this.userAvatar.User = user;
                this.userAvatar.Visible = true;
                this.lblshowNull.Visible = false;
            }
            else
            {
                this.userAvatar.Visible = false;
                this.lblshowNull.Visible = true;
            }
            this.radlISopenAvaters.SelectedValue = user.EnableAvatar;
        }

        protected void GetSecurity()
        {
            // The old-password panel is hidden when a signed-in manager edits a different user, or
            // whenever HiContext has a token. For example, manager 7 editing user 12 sees no
            // old-password field, while user 12 editing themselves with no token does.
            if ((HiContext.Current.User.UserId != user.UserId && HiContext.Current.User.IsManager) || HiContext.Current.Token != null)
            {
                this.panelOld.Visible = false;
            }
            else
            {
                this.panelOld.Visible = true;
            }
        }

        /// <summary>
        /// The method is virtual, so a subclass can replace how the posted stream is stored. Any
        /// exception raised here is caught by btnSaveChanage_Click.
        /// </summary>
        protected virtual void UpDateManagerAvater(int userId)
        {
            ResourcesHelper.UpdateAvatar(userId, this.uploadedAvatar.PostedFile.InputStream);
        }

        /// <summary>
        /// Returns int.MinValue when userid is absent. A value that Convert.ToInt32 rejects, such
        /// as "abc" or "99999999999", is rethrown as UnknownErrorException rather than as the
        /// original format or overflow exception.
        /// </summary>
        protected int GetUserID
        {
            get
            {
                int result = int.MinValue;
                if (this.Page.Request.QueryString["userid"] != null)
                {
                    try
                    {
                        result = Convert.ToInt32(this.Page.Request.QueryString["userid"], CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        throw new Lanvoza.SystemServices.UnknownErrorException();
                    }
                }
                return result;
            }
        }
    }
}
