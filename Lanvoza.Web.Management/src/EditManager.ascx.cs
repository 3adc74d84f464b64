/*
 * Lets an administrator edit one manager account, chosen by the userid query string value, across
 * three tab sections: account settings, personal profile and password. On the first request the
 * user is loaded. If the user exists and is a manager, GetAccountInfo, GetPersonaInfo and
 * GetSecurity fill the tabs; otherwise an error message is shown. Each tab's button has its own
 * handler, and each handler reloads the user by userId and saves only that tab's fields. A
 * successful password change is also passed on to every integrated forum that is enabled.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using ASPNET.WebControls;
using Lanvoza.API.Integration;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls;
using Lanvoza.StoreManagement.Components;
using Lanvoza.StoreManagement;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 后台管理平台_管理员账户设置页面的用户控件类
    /// </summary>
    [ParseChildren(true)]
	[AdministerCheck(true)]
	public class EditManager : AdminFramedTemplatedWebControl
	{
        private Literal lblLoginNameValue;

        private FormatedTimeLabel lblRegsTimeValue;

        private FormatedTimeLabel lblLastLoginTimeValue;

        private YesNoRadioButtonList radlMandatoryLogin;

        private HtmlTableRow trRoles;

        private RoleDropDownList dropRole;

        private TextBox txtRealName;

        private WebCalendar calBirthday;

        private GenderRadioButtonList gender;

        private TextBox txtprivateEmail;

        private IButton btnEditProfile;

        private TextBox txtOldPassWord;

        private TextBox txtNewPassWord;

        private IButton btnEditPassWordOK;

        private RegularExpressionValidator valePassWordValue;

        private RegularExpressionValidator valeTransactionPassWord;

        private Panel panelOld;

        private TabStrip tabStrip;

        private IButton btnEditManagerAccount;

        private int userId;

		protected override void AttachChildControls()
		{
            // int.Parse throws if userid is missing or not a whole number, so the page fails
            // before any control is looked up.
            userId = int.Parse(Page.Request.QueryString["userid"]);

            this.tabStrip = (TabStrip)this.FindControl("tabStrip");
            this.lblLoginNameValue = (Literal)tabStrip.FindControl("lblLoginNameValue");
            this.lblLoginNameValue = (Literal)tabStrip.FindControl("lblLoginNameValue");
            this.lblRegsTimeValue = (FormatedTimeLabel)tabStrip.FindControl("lblRegsTimeValue");
            this.lblLastLoginTimeValue = (FormatedTimeLabel)tabStrip.FindControl("lblLastLoginTimeValue");
            this.radlMandatoryLogin = (YesNoRadioButtonList)tabStrip.FindControl("radlMandatoryLogin");
            this.trRoles = (HtmlTableRow)FindControl("trRoles");
            this.dropRole = (RoleDropDownList)trRoles.FindControl("dropRole");
            // The role list is bound on every request, before GetAccountInfo selects an item in it
            // on the first load.
            this.dropRole.DataBind();
            this.btnEditManagerAccount = ButtonManager.Create(tabStrip.FindControl("btnEditManagerAccount"));
            this.txtRealName = (TextBox)tabStrip.FindControl("txtRealName");
            this.calBirthday = (WebCalendar)tabStrip.FindControl("calBirthday");
            this.gender = (GenderRadioButtonList)tabStrip.FindControl("gender");
            this.txtprivateEmail = (TextBox)tabStrip.FindControl("txtprivateEmail");
            this.btnEditProfile = ButtonManager.Create(tabStrip.FindControl("btnEditProfile"));
            this.txtOldPassWord = (TextBox)tabStrip.FindControl("txtOldPassWord");
            this.txtNewPassWord = (TextBox)tabStrip.FindControl("txtNewPassWord");
            this.btnEditPassWordOK = ButtonManager.Create(tabStrip.FindControl("btnEditPassWordOK"));
            this.panelOld = (Panel)tabStrip.FindControl("panelOld");
            this.valePassWordValue = (RegularExpressionValidator)tabStrip.FindControl("valePassWordValue");
            this.valeTransactionPassWord = (RegularExpressionValidator)tabStrip.FindControl("valeTransactionPassWord");

			this.btnEditManagerAccount.Click += new EventHandler(btnEditManagerAccount_Click);
            this.btnEditProfile.Click += new EventHandler(btnEditProfile_Click);
            this.btnEditPassWordOK.Click += new EventHandler(btnEditPassWordOK_Click);
			if (!Page.IsPostBack)
			{
                Lanvoza.SystemServices.User user = Lanvoza.SystemServices.Users.GetUser(userId,false);

                // Only an existing user with IsManager gets the tabs filled; anyone else gets the
                // error message and empty fields.
                if (user != null && user.IsManager)
                {                   
                    // Administrators get no role choice, which matches btnEditManagerAccount_Click
                    // skipping role changes for them.
                    if (user.IsAdministrator)
                    {
                        trRoles.Visible = false;
                    }

                    GetAccountInfo(user);
                    GetPersonaInfo(user);
                    GetSecurity(user);
                }else
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_UserIsNotAdministrator"), false, true);
                }
			}
		}


		#region 持久化


        #region 修改个人资料

        private void btnEditProfile_Click(object sender, EventArgs e)
        {
            // Nothing is saved when any validator on the page fails.
            if (!Page.IsValid)
            {
                return;
            }

            Lanvoza.SystemServices.User user = Users.GetUserWithWriteableProfile(userId, null);
            // The real name is stored HTML-encoded and decoded again in GetPersonaInfo for
            // editing.
            user.RealName = Lanvoza.SystemServices.Globals.HtmlEncode( txtRealName.Text.Trim());

            // The stored birth date is replaced only when a date is chosen; an empty calendar
            // keeps the old value.
            if (calBirthday.SelectedDate != null)
            {
                user.BirthDate = new DateTime?(calBirthday.SelectedDate.Value);
            }
            user.Email = txtprivateEmail.Text;
            // The email check runs after the address is set on the user but before UpdateUser, so
            // a true result leaves the stored record unchanged.
            if (Users.EmailExitis(user.UserId, user.Email))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_ErrorMessage_DuplicateEmailAddress"), false);
                return;
            }

            // The gender enum is stored as an int and cast back to Gender in GetPersonaInfo.
            user.Gender = (int)gender.SelectedValue;

            if (Users.UpdateUser(user))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_Edit_Manager_Profile_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_Edit_Manager_Profile_Error"), false);
            }
        }
        #endregion 

        #region 重置密码

        private void btnEditPassWordOK_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid)
            {
                return;
            }
            bool flag = false;
            Lanvoza.SystemServices.User user = Users.GetUser(userId, false);
            // The change succeeds only if ChangePassword accepts the old password typed into
            // txtOldPassWord.
            flag = user.ChangePassword(txtOldPassWord.Text, txtNewPassWord.Text);
            if (flag)
            {
                // The new password is pushed to each integrated forum whose IsOff and IsUsing are
                // both true. Each forum's provider is built from the configured integrated
                // application with the same ApplicationName.
                System.Collections.Generic.IList<IntegrationForumInfo> integrationForumInfos = StoreManager.GetIntegrationForum();
                foreach (IntegrationForumInfo info in integrationForumInfos)
                {
                    if (info.IsOff && info.IsUsing)
                    {
                        IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[info.ApplicationName], info.IntegrationForumXML).ChangePassword(user.Username, txtNewPassWord.Text);
                    }
                }
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_Edit_Manager_Password_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_ErrorMessage_UpdatePassword_Error"), false);
            }
        }
        #endregion 


        #region 账户设置
        private void btnEditManagerAccount_Click(object sender, EventArgs e)
        {
            // The user is loaded before the validity check, so the lookup runs even when
            // validation then stops the save.
            Lanvoza.SystemServices.User user = Users.GetUser(userId, false);
            if (!Page.IsValid)
            {
                return;
            }
            user.ForceLogin = radlMandatoryLogin.SelectedValue;

            if (Users.UpdateUser(user))
            {
                // Roles are replaced only for non-administrators with a selected role. Every role
                // that is not built in is removed, then the selected role is added by its text.
                // For example, a user in a built-in role and in Editors, saved with Sales
                // selected, ends in the built-in role and Sales.
                if (!user.IsAdministrator && dropRole.SelectedItem != null)
                {
                    string[] userRole = Lanvoza.SystemServices.Roles.GetUserRoleNames(user.Username);
                    foreach (string str in userRole)
                    {
                        if (!Lanvoza.SystemServices.Roles.IsBuiltInRole(str))
                        {
                            Lanvoza.SystemServices.Roles.RemoveUserFromRole(user.Username, str);
                        }
                    }
                    Lanvoza.SystemServices.Roles.AddUserToRole(user.Username, dropRole.SelectedItem.Text);
                }
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_Edit_Manager_Account_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditManager", "IDS_Edit_Manager_Account_Error"), false);
            }
        }

        public void GetAccountInfo(Lanvoza.SystemServices.User user)
        {

            radlMandatoryLogin.SelectedValue = user.ForceLogin;
            this.lblLoginNameValue.Text = user.Username;
            lblRegsTimeValue.Time = user.DateCreated;
            lblLastLoginTimeValue.Time = user.LastLogin;
            // The first role that is not built in is selected. If the list has no item with that
            // text, FindByText returns null, IndexOf gives -1, and the list is left with no
            // selection.
            string[] userRole = Lanvoza.SystemServices.Roles.GetUserRoleNames(user.Username);
            foreach (string str in userRole)
            {
                if (!Lanvoza.SystemServices.Roles.IsBuiltInRole(str))
                {
                    dropRole.SelectedIndex = dropRole.Items.IndexOf(dropRole.Items.FindByText(str));
                    break;
                }
            }
        }
        #endregion 

        #region 个人信息
        /// <summary>
        /// 获取个人信息
        /// </summary>
        /// <param name="user"></param>
        protected void GetPersonaInfo(Lanvoza.SystemServices.User user)
        {
            calBirthday.SelectedDate = user.BirthDate;
            txtprivateEmail.Text = user.Email;
            txtRealName.Text = HttpUtility.HtmlDecode(user.RealName);
            gender.SelectedValue = (Gender)user.Gender;
        }
        #endregion 

        #region 密保设置
        /// <summary>
        /// 密保设置
        /// </summary>
        /// <param name="user"></param>
        protected void GetSecurity(Lanvoza.SystemServices.User user)
        {
            // The && is evaluated before the ||. The old-password panel is hidden when a manager
            // is editing someone else's account, or whenever a token is present, so a manager
            // editing their own account without a token must give the old password.
            if (HiContext.Current.User.UserId != userId && HiContext.Current.User.IsManager || HiContext.Current.Token != null)
            {
                panelOld.Visible = false;
            }
            else
            {
            panelOld.Visible = true;
            }
        }
        #endregion 


		#endregion
	}
}
