/*
 * Renders and handles an admin page that edits one agent's account, profile, passwords, member
 * ranks and allowed themes, for the user whose id comes from the "userId" query string.
 * AttachChildControls finds every child control under the "tabs" strip and wires the event
 * handlers on each request. On the first load it fills each tab from the stored user. Each button
 * handler reloads the user by currentUserId, applies only its own tab's fields, saves through
 * Users.UpdateUser or a manager call, and reports through ShowMsg. The theme tab lists theme
 * folders found on disk and marks those already assigned to the agent.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.API.Integration;
    using Lanvoza.Components.Validation;
    using Lanvoza.Customers.Components;
    using Lanvoza.StoreManagement.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices.Configuration;
    using Lanvoza.Common.BaseStationService.ServiceAuthorization;
    using Lanvoza.Web.Controls;
    using ASPNET.WebControls;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Xml;

    /// <summary>
    /// 修改审核申请经销商的页面
    /// </summary>
    [PrivilegeCheck(Privilege.ModifyAgent), ParseChildren(true)]
    public class EditAgent : AdminFramedTemplatedWebControl
    {
        private Literal lblAgentLink;
        /// <summary>
        /// Filled only on first load; it shows the agent's Username, and no handler reads it back.
        /// </summary>
        private Literal lblLoginNameValue; // 隐藏的用户名
        private FormatedTimeLabel lblRegsTimeValue, lblLastLoginTimeValue, lblLastVisitTimeValue; // 隐藏的显示注册时间，最后一次登录时间，最后一次活动控件
        private AccountStatusDropDownList dropAccountList; // 账户转态控件

        private WebCalendar calExpires;
        private YesNoRadioButtonList radlIsUrlBindApproved;
        private TextBox txtSiteUrl;
        private IButton btnEditManagerAccount;

        private TextBox txtRealName;
        private RegionSelector rsddlRegion;
        private TextBox txtAddress;
        private TextBox txtQQ;
        private TextBox txtMSN;
        private TextBox txtTel;
        private TextBox txtCellPhone;
        private WebCalendar calBirthday;
        private GenderRadioButtonList gender;
        private TextBox txtprivateEmail;
        private IButton btnEditProfile;
        private TextBox txtOldPassWord;
        private TextBox txtNewPassWord;
        private IButton btnEditPassWordOK;
        private TextBox txtOldTranPassWord;
        private TextBox txtTransactionPassWord;
        private TextBox txtTransactionPassWordCompare;
        private IButton btnEditTransactionPassWord;
        private Panel panelOld;
        private Panel panelOldTran;

        private AgentialRankDropDownList drpAgentRankList;
        /// <summary>
        /// Lists the member ranks that belong to the agent; its DataKeys values are read as rank
        /// ids by the row command handler.
        /// </summary>
        private GridView grdKidMemberRankList;

        DataList dtManageThemes;
        IButton btnManageThemesOK;
        /// <summary>
        /// Container for every other control: all of them are looked up through tabs.FindControl,
        /// so they must sit inside this strip in the template.
        /// </summary>
        TabStrip tabs;

        /// <summary>
        /// Id of the agent being edited, taken from the query string; it is 0 when the parameter is
        /// absent, and every handler reloads the user by this id.
        /// </summary>
        int currentUserId;

        protected override void AttachChildControls()
        {
            // Read on every request, including postbacks, because each click handler reloads the
            // user from this id.
            this.currentUserId = HiContext.Current.GetIntFromQueryString("userId", 0);

            this.tabs = (TabStrip)this.FindControl("tabs");

            this.calExpires = (WebCalendar)tabs.FindControl("calExpires");
            this.radlIsUrlBindApproved = (YesNoRadioButtonList)tabs.FindControl("radlIsUrlBindApproved");
            this.txtSiteUrl = (TextBox)tabs.FindControl("txtSiteUrl");
            this.lblAgentLink = (Literal)tabs.FindControl("lblAgentLink");


            this.lblLoginNameValue = (Literal)tabs.FindControl("lblLoginNameValue");
            this.lblRegsTimeValue = (FormatedTimeLabel)tabs.FindControl("lblRegsTimeValue");
            this.lblLastLoginTimeValue = (FormatedTimeLabel)tabs.FindControl("lblLastLoginTimeValue");
            this.lblLastVisitTimeValue = (FormatedTimeLabel)tabs.FindControl("lblLastVisitTimeValue");
            this.dropAccountList = (AccountStatusDropDownList)tabs.FindControl("dropAccountList");
            this.drpAgentRankList = (AgentialRankDropDownList)tabs.FindControl("drpAgentRankList");
            this.btnEditManagerAccount = ButtonManager.Create(tabs.FindControl("btnEditManagerAccount"));

            this.txtRealName = (TextBox)tabs.FindControl("txtRealName");
            this.calBirthday = (WebCalendar)tabs.FindControl("calBirthday");
            this.gender = (GenderRadioButtonList)tabs.FindControl("gender");
            this.txtprivateEmail = (TextBox)tabs.FindControl("txtprivateEmail");
            this.txtAddress = (TextBox)tabs.FindControl("txtAddress");
            this.txtQQ = (TextBox)tabs.FindControl("txtQQ");
            this.txtMSN = (TextBox)tabs.FindControl("txtMSN");
            this.txtTel = (TextBox)tabs.FindControl("txtTel");
            this.txtCellPhone = (TextBox)tabs.FindControl("txtCellPhone");
            this.rsddlRegion = (RegionSelector)tabs.FindControl("rsddlRegion");
            this.btnEditProfile = ButtonManager.Create(tabs.FindControl("btnEditProfile"));
            this.txtOldPassWord = (TextBox)tabs.FindControl("txtOldPassWord");
            this.txtNewPassWord = (TextBox)tabs.FindControl("txtNewPassWord");
            this.txtOldTranPassWord = (TextBox)tabs.FindControl("txtOldTranPassWord");
            this.txtTransactionPassWord = (TextBox)tabs.FindControl("txtTransactionPassWord");
            this.txtTransactionPassWordCompare = (TextBox)tabs.FindControl("txtTransactionPassWordCompare");
            this.btnEditPassWordOK = ButtonManager.Create(tabs.FindControl("btnEditPassWordOK"));
            this.btnEditTransactionPassWord = ButtonManager.Create(tabs.FindControl("btnEditTransactionPassWord"));
            this.panelOld = (Panel)tabs.FindControl("panelOld");
            this.panelOldTran = (Panel)tabs.FindControl("panelOldTran");

            this.grdKidMemberRankList = (GridView)(tabs.FindControl("grdKidMemberRankList"));

            this.dtManageThemes = (DataList)tabs.FindControl("dtManageThemes");

            this.btnManageThemesOK = ButtonManager.Create(tabs.FindControl("btnManageThemesOK"));

            // Event wiring runs on every request, not only the first, so that click and
            // row-command events raised by a postback reach their handlers.
            this.InitializeChildControls();

            if (!Page.IsPostBack)
            {
                // Filling the controls only when not posting back keeps the values the admin typed
                // from being overwritten before the click handlers read them.
                var user = Users.GetUser(currentUserId, true);
                if (user == null || !user.IsAgent)
                {
                    // Stops before any tab is filled, so a missing or non-agent user leaves the
                    // form empty.
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_UserIsNotAgent"), false, true);
                    return;
                }

                // GetAccountInfo must run before GetPersonaInfo, because the latter copies the
                // url-bind radio value that the former sets.
                this.GetAccountInfo(user);
                this.GetPersonaInfo(user);
                this.GetSecurity(user);
                this.BindMemberRanks(user.UserId);

                this.GetThemes();
            }
        }

        /// <summary>
        /// Binds the account status list and attaches the handlers; optional controls are
        /// null-checked, while the theme button and rank grid are expected to exist in the
        /// template.
        /// </summary>
        protected void InitializeChildControls()
        {
            if (this.dropAccountList != null)
            {
                this.dropAccountList.DataBind();
            }

            if (this.radlIsUrlBindApproved != null)
            {
                // AutoPostBack makes toggling the radio post back at once so the site url box is
                // enabled or disabled without a save.
                this.radlIsUrlBindApproved.AutoPostBack = true;
                this.radlIsUrlBindApproved.SelectedIndexChanged += new EventHandler(this.radlIsUrlBindApproved_SelectedIndexChanged);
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
                this.btnEditTransactionPassWord.Click += new EventHandler(btnEditTransactionPassWord_Click);
            }
            this.btnManageThemesOK.Click += new EventHandler(BtnManageThemesOK_Click);

            this.grdKidMemberRankList.RowCommand += new GridViewCommandEventHandler(grdKidMemberRankList_RowCommand);
        }

        /// <summary>
        /// Handles the "SetYesOrNo" command of a rank row by making that rank the agent's default
        /// and rebinding the grid; any other command name is ignored.
        /// </summary>
        private void grdKidMemberRankList_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The row is found from the button's naming container, and its index selects the
            // matching DataKeys entry.
            int rowIndex = ((GridViewRow)((Control)e.CommandSource).NamingContainer).RowIndex;

            if (e.CommandName == "SetYesOrNo")
            {

                UserRankInfo ranInfo = Lanvoza.Customers.Components.MemberManager.GetMemberRank((int)this.grdKidMemberRankList.DataKeys[rowIndex].Value);

                // A rank that is already the default is left untouched, so the grid is neither
                // updated nor rebound.
                if (ranInfo.IsDefault)
                {
                    return;
                }
                else
                {
                    ranInfo.IsDefault = true;
                }

                // Only IsDefault is changed before the update; the grid is then rebound from
                // storage so the new state shows.
                Lanvoza.Agents.Components.AgentMemberManage.UpdateMemberRank(ranInfo);
                BindMemberRanks(currentUserId);
            }
        }
        private void radlIsUrlBindApproved_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.radlIsUrlBindApproved.SelectedValue)
            {
                this.txtSiteUrl.Enabled = true;
            }
            else
            {
                this.txtSiteUrl.Enabled = false;
            }
        }

        /// <summary>
        /// Saves the profile tab; page validators run first, and a duplicate email stops the save
        /// before anything is written.
        /// </summary>
        private void btnEditProfile_Click(object sender, EventArgs e)
        {
            if (!this.Page.IsValid)
            {
                return;
            }

            User user = Users.GetUserWithWriteableProfile(currentUserId, null);

            user.RealName = Globals.HtmlEncode(this.txtRealName.Text.Trim());
            user.RegionId = (int)this.rsddlRegion.GetSelectedRegionId();

            // Address and MSN are passed through HtmlDecode, while the real name is HtmlEncoded
            // and the other fields are stored as typed.
            user.Address =Globals.HtmlDecode(this.txtAddress.Text);
            user.QQ = this.txtQQ.Text;
            user.MSN =Globals.HtmlDecode(this.txtMSN.Text);
            user.TelPhone = this.txtTel.Text;
            user.CellPhone = this.txtCellPhone.Text;
            // When no birthday is picked, BirthDate keeps the value already loaded with the user.
            if (this.calBirthday.SelectedDate != null)
            {
                user.BirthDate = new DateTime?(this.calBirthday.SelectedDate.Value);
            }

            user.Email = this.txtprivateEmail.Text;

            // EmailExitis receives the user's own id along with the email, so the duplicate check
            // is made against other users' addresses.
            if (Users.EmailExitis(user.UserId, user.Email))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_DuplicateEmailAddress"), false);
                return;
            }

            user.Gender = (int)this.gender.SelectedValue;

            if (Users.UpdateUser(user))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_Message_Edit_Profile_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_Edit_Profile_Error"), false);
            }
        }

        /// <summary>
        /// Changes the agent's trade password, and the three input checks below run in order before
        /// any change is attempted.
        /// </summary>
        private void btnEditTransactionPassWord_Click(object sender, EventArgs e)
        {
            if (!this.Page.IsValid)
            {
                return;
            }

            bool isSuccess = false;
            User user = Users.GetUser(currentUserId, false);
            // Set on the loaded object before the checks; it is stored only if ChangeTradePassword
            // succeeds and UpdateUser is reached.
            user.EnableTradePassword = true;
            if (string.IsNullOrEmpty(txtTransactionPassWord.Text))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_TranPassword"), false);
                return;
            }
            if (txtTransactionPassWord.Text != this.txtTransactionPassWordCompare.Text)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_PasswordCompare"), false);
                return;
            }

            // The old trade password is required only when its panel is shown; GetSecurity hides
            // it when a manager edits someone else's account or a token is present.
            if (this.panelOldTran.Visible && string.IsNullOrEmpty(txtOldTranPassWord.Text))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_OldTranPassword"), false);
                return;
            }

            // When the old-password panel is hidden its box stays empty, and that empty text is
            // what gets passed as the old password here.
            isSuccess = user.ChangeTradePassword(this.txtOldTranPassWord.Text, this.txtTransactionPassWord.Text);
            if (isSuccess)
            {
                Users.UpdateUser(user);
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_Message_Edit_TryPassWord_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_Edit_TryPassWord_Error"), false);
            }
        }

        /// <summary>
        /// Changes the login password and, on success, pushes the new password to each linked
        /// application whose integration record has both IsOff and IsUsing set.
        /// </summary>
        private void btnEditPassWordOK_Click(object sender, EventArgs e)
        {
            if (!this.Page.IsValid)
            {
                return;
            }

            bool isSuccess = false;
            User user = Users.GetUser(currentUserId, false);


            // A locked-out member makes the handler return with no message.
            if (user.Member != null && user.Member.IsLockedOut)
            {
                return;
            }

            isSuccess = user.ChangePassword(txtOldPassWord.Text, this.txtNewPassWord.Text);
            if (isSuccess)
            {
                IList<IntegrationForumInfo> integraions = StoreManager.GetIntegrationForum();


                foreach (IntegrationForumInfo integration in integraions)
                {
                    if (integration.IsOff && integration.IsUsing)
                    {
                        // The provider is built from the configured application entry named by the
                        // record plus the record's own XML settings, then told the user's new
                        // password.
                        IntegrateProvider ip = IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[integration.ApplicationName], integration.IntegrationForumXML);
                        ip.ChangePassword(user.Username, txtNewPassWord.Text);
                    }
                }

                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_Message_Edit_PassWord_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_Edit_PassWord_Error"), false);
            }
        }

        /// <summary>
        /// Saves the account tab: expiry date, url-bind approval with its site url, and account
        /// status.
        /// </summary>
        private void btnEditManagerAccount_Click(object sender, EventArgs e)
        {
            if (!this.Page.IsValid)
            {
                return;
            }

            User user = Users.GetUser(currentUserId, false);

            // An empty site url skips the duplicate check; IsExitSitUrl also takes this user's id
            // along with the url.
            if (!string.IsNullOrEmpty(txtSiteUrl.Text))
            {
                //判断独立域名是否重复
                if (Lanvoza.Customers.Components.AgentManager.IsExitSitUrl(txtSiteUrl.Text, user.UserId))
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_Message_EixtSiteUrl"), false);
                    return;
                }
            }

            // The licence limit is checked only when approval switches from off to on; an agent
            // who is already approved can keep or change its url without a new check.
            if (!user.Settings.IsUrlBindApproved && this.radlIsUrlBindApproved.SelectedValue)
            {
                if (!UrlBindLicenser.AllowBind())
                {
                    this.ShowMsg("当前已经绑定的独立域名数量已经达到了您的授权数量，不能再绑定更多的独立域名", false);
                    return;
                }

            }
            // With no expiry picked, a fixed fallback of January 1 in year 0x76c is stored
            // instead.
            user.Settings.Expires = this.calExpires.SelectedDate.HasValue ? this.calExpires.SelectedDate.Value : new DateTime(0x76c, 1, 1);
            user.Settings.IsUrlBindApproved = this.radlIsUrlBindApproved.SelectedValue;
            // The site url is kept only while binding is approved; turning approval off clears it
            // even if the box has text.
            user.Settings.SiteUrl = user.Settings.IsUrlBindApproved ? this.txtSiteUrl.Text : string.Empty;

            user.AccountStatus = this.dropAccountList.SelectedValue;

            if (Users.UpdateUser(user))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_Message_Edit_Account_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditAgent", "IDS_ErrorMessage_Edit_Account_Error"), false);
            }
        }


        /// <summary>
        /// Replaces the agent's allowed theme list with the themes whose check boxes are ticked,
        /// then rebinds the list so it shows the saved state.
        /// </summary>
        private void BtnManageThemesOK_Click(object sender, EventArgs e)
        {


            IList<string> thememsulist = new List<string>();

            CheckBox chkSel;
            foreach (DataListItem row in this.dtManageThemes.Items)
            {
                chkSel = row.FindControl("rbCheckThemes") as CheckBox;
                if (chkSel.Checked)
                {
                    DisplayThemesImages img = (DisplayThemesImages)row.FindControl("themeImg");
                    // Theme names are stored HtmlEncoded, and the Contains test below compares the
                    // agent's current theme against these encoded names.
                    thememsulist.Add(Globals.HtmlEncode(img.ThemeName));
                }
            }
            {
                // The id is read from the query string again; when it is 0 nothing is saved and no
                // message is shown.
                int userid = HiContext.Current.GetIntFromQueryString("userId", 0);
                if (userid != 0)
                {
                    User user = Users.GetUser(userid, false);
                    // When the agent's active theme is not among the allowed ones it is cleared
                    // and saved before the new list is stored.
                    if (!thememsulist.Contains(user.Settings.Theme))
                    {
                        user.Settings.Theme = string.Empty;

                        Users.UpdateUser(user);
                    }

                    AgentManager.AgentThemesSet(userid, thememsulist);


                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageThemes", "IDS_Message_ManageThemes_Success"), true);

                    // Rebinding reloads the folders and re-ticks boxes from the stored
                    // assignments, so the page shows what was saved rather than what was posted.
                    this.GetThemes();
                }
            }



        }

        /// <summary>
        /// Fills the account tab from the user and also sets the gender and account status
        /// selections.
        /// </summary>
        public void GetAccountInfo(User user)
        {
            if (this.calExpires != null)
            {
                this.calExpires.SelectedDate = new DateTime?(user.Settings.Expires);
            }

            // The chained assignment puts the stored approval flag in the radio list, and the same
            // value enables or disables the site url box.
            this.txtSiteUrl.Enabled = this.radlIsUrlBindApproved.SelectedValue = user.Settings.IsUrlBindApproved;
            this.txtSiteUrl.Text = user.Settings.SiteUrl;

            if (this.lblAgentLink != null)
            {
                Uri url = HttpContext.Current.Request.Url;
                // A port suffix is added only for ports other than 80: for example port 8080 gives
                // ":8080" and port 80 gives nothing.
                string appPath = url.Port != 80 ? ":" + url.Port.ToString(CultureInfo.InvariantCulture) : string.Empty;
                // The host part comes from the site settings' SiteUrl, not from the request; only
                // the scheme and port are taken from the request.
                string agentLink = string.Format(CultureInfo.InvariantCulture, "{0}://{1}{2}", new object[] { url.Scheme, HiContext.Current.SiteSettings.SiteUrl, appPath });

                // The agent link ends with the application path and the agent's id as the AgentID
                // query value.
                agentLink = agentLink + Globals.ApplicationPath + "/?AgentID=" + user.UserId.ToString();
                lblAgentLink.Text = agentLink;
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
            this.gender.SelectedValue = (Gender)user.Gender;

            this.dropAccountList.SelectedValue = user.AccountStatus;//状态
        }
        /// <summary>
        /// Fills the personal tab; birthday and email are only set when a value or control exists.
        /// </summary>
        protected void GetPersonaInfo(User user)
        {
            // BirthDate is nullable, so a null date fails this comparison and the calendar stays
            // empty.
            if (user.BirthDate > DateTime.MinValue)
            {
                this.calBirthday.SelectedDate = user.BirthDate;
            }

            if (this.txtprivateEmail != null)
            {
                this.txtprivateEmail.Text = user.Email;
            }

            this.rsddlRegion.SetSelectedRegionId(user.RegionId);
            this.txtAddress.Text = user.Address;
            this.txtQQ.Text = user.QQ;
            this.txtMSN.Text = user.MSN;
            this.txtTel.Text = user.TelPhone;
            this.txtCellPhone.Text = user.CellPhone;
            if (this.txtRealName != null)
            {
                this.txtRealName.Text = user.RealName;
            }
            this.gender.SelectedValue = (Gender)user.Gender;
            // Copies the radio value set by GetAccountInfo, so this relies on that method running
            // first.
            this.txtSiteUrl.Enabled =this.radlIsUrlBindApproved.SelectedValue;
        }
        /// <summary>
        /// Decides whether the old-password and old trade password boxes appear; both panels always
        /// share one visibility.
        /// </summary>
        protected void GetSecurity(User user)
        {
            // They are hidden when a manager edits another user's account or when the current
            // context carries a token; a user editing their own account without a token must give
            // the old passwords.
            if ((HiContext.Current.User.UserId != this.currentUserId && HiContext.Current.User.IsManager) || HiContext.Current.Token != null)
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
        /// Binds the rank grid to the ranks stored for the given agent id; the row command handler
        /// calls it again after a change.
        /// </summary>
        private void BindMemberRanks(int agentId)
        {
            this.grdKidMemberRankList.DataSource = Lanvoza.Customers.Components.MemberManager.GetAgentMemberRanks(agentId);
            this.grdKidMemberRankList.DataBind();
        }



        /// <summary>
        /// Binds the theme list first and ticks boxes afterwards, because LoadThemsSet walks the
        /// items that DataBind creates.
        /// </summary>
        public void GetThemes()
        {
            this.dtManageThemes.DataSource = this.LoadThemes();
            this.dtManageThemes.DataBind();

            LoadThemsSet();
        }


        /// <summary>
        /// 装载当前皮肤名称ID
        /// </summary>
        /// <returns></returns>
        protected IList<ManageThemeInfo> LoadThemes()
        {
            // Scans the agent theme folder on disk and builds one entry per theme description file
            // found, returning an empty list when the folder is absent.
            HttpContext context = HiContext.Current.Context;
            XmlDocument document = new XmlDocument();
            // With no resolver set, the loaded theme files cannot pull in external entities or
            // DTDs.
            document.XmlResolver = null;
            IList<ManageThemeInfo> themes = new List<ManageThemeInfo>();
            string themesPath = context.Request.PhysicalApplicationPath + HiConfiguration.GetConfig().FilesPath + "\\themes\\_agents";

            if (!Directory.Exists(themesPath))
            {
                return themes;
            }
            string[] directories = (Directory.Exists(themesPath) ? Directory.GetDirectories(themesPath) : null);
            foreach (string directory in directories)
            {
                DirectoryInfo dirInfo = new DirectoryInfo(directory);
                // The folder name is lowercased with the invariant culture and used both as the
                // theme key and as the base of its file name: a folder "Blue" gives key "blue" and
                // file "blue.xml".
                string name = dirInfo.Name.ToLower(CultureInfo.InvariantCulture);

                // Folders whose names begin with an underscore are skipped and not offered as
                // themes.
                if ((name.Length > 0) && !name.StartsWith("_"))
                {
                    FileInfo[] files = dirInfo.GetFiles(name + ".xml");
                    ManageThemeInfo ThemeInfo = null;
                    foreach (FileInfo file in files)
                    {
                        ThemeInfo = new ManageThemeInfo();
                        Stream inStream = file.OpenRead();
                        // One XmlDocument is reused, and each Load replaces its previous content.
                        document.Load(inStream);
                        inStream.Close();
                        // Each file must have ManageTheme/Name and ManageTheme/ImageUrl nodes; the
                        // display name and image url come from them, while ThemeName stays the
                        // folder key.
                        ThemeInfo.Name = document.SelectSingleNode("ManageTheme/Name").InnerText;
                        ThemeInfo.ThemeImgUrl = document.SelectSingleNode("ManageTheme/ImageUrl").InnerText;
                        ThemeInfo.ThemeName = name;
                        themes.Add(ThemeInfo);
                    }
                }
            }
            return themes;
        }

        /// <summary>
        /// Ticks the box of each listed theme the agent already has, using the query-string user
        /// id; with id 0 nothing is ticked.
        /// </summary>
        private void LoadThemsSet()
        {
            int userid = HiContext.Current.GetIntFromQueryString("userId", 0);
            if (userid != 0)
            {
                CheckBox chkSel;
                foreach (DataListItem row in this.dtManageThemes.Items)
                {
                    chkSel = row.FindControl("rbCheckThemes") as CheckBox;
                    DisplayThemesImages img = (DisplayThemesImages)row.FindControl("themeImg");
                    // Boxes are only ever set to checked here; a theme that is not assigned keeps
                    // the state it got from binding.
                    if (AgentManager.IsAgentThemeSet(userid, img.ThemeName))
                    {
                        chkSel.Checked = true;
                    }
                }
            }
        }
    }
}
