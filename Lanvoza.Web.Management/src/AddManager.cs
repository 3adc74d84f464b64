/*
 * Creates a new administrator account from a posted form and reports the outcome. When the create
 * button is clicked, the handler checks page validation and the user control's own validation,
 * then gets a creation status from a name check, the create call or the exception it throws, and
 * maps that status to a localized message. On success the user is put in the selected role and in
 * "Manager", the form is cleared, and each integration forum with both flags set gets an admin
 * login call with the new credentials. The role list is data-bound only on the first request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Components.Validation;
using Lanvoza.Messages;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Web.Validator;
using Lanvoza.API.Integration;
using Lanvoza.StoreManagement.Components;
using Lanvoza.TransferManager;
using Lanvoza.SalesManagement.Components;
using System.Collections.Generic;

namespace Lanvoza.Web.Management
{
    [AdministerCheck(true)]
    [ParseChildren(true)]
    public class AddManager:AdminFramedTemplatedWebControl
    {
        private AddUserControl userControl;
        /// <summary>
        /// Role list whose selected item text names the extra role granted on success.
        /// </summary>
        private RoleDropDownList dropRole;
        private ValidateTarget validateTargetdropRole;
        private IButton btnCreate;

        protected override void AttachChildControls()
        {
            this.userControl = (AddUserControl)this.FindControl("userControl");
            this.dropRole = (RoleDropDownList)this.FindControl("dropRole");
            this.validateTargetdropRole = (ValidateTarget)this.FindControl("validateTargetdropRole");
            this.btnCreate = ButtonManager.Create(this.FindControl("btnCreate"));
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            // Binding only on the first request means a postback does not rebind the list and
            // replace the choice before the click handler reads SelectedItem.
            if (!this.Page.IsPostBack)
            {
                this.dropRole.DataBind();
            }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            if (!base.Page.IsValid)
            {
                return;
            }

            string msg = string.Empty;
            // ValidatUser reports its reason through msg, and that text is shown unchanged as a
            // failure message.
            if (!this.userControl.ValidatUser(out msg))
            {
                this.ShowMsg(msg, false);
                return;
            }
            // With no roles to pick, the handler stops without creating the user or showing any
            // message, because the success path reads SelectedItem.
            if (this.dropRole.Items.Count == 0)
            {
                return;
            }
            CreateUserStatus status = CreateUserStatus.ProviderError;
            HiContext context = HiContext.Current;
            User user = new User();
            user = this.userControl.User;

            // The name is lower-cased with the invariant culture before a case-sensitive compare,
            // so "Anonymous" or "ANONYMOUS" are also refused and reported as a duplicate username
            // without calling Users.Create.
            if (string.Compare(user.Username.ToLower(System.Globalization.CultureInfo.InvariantCulture), "anonymous",false, System.Globalization.CultureInfo.InvariantCulture) == 0)
            {
                status = CreateUserStatus.DuplicateUsername;
            }
            else
            {
                // A CreateUserException carries its own status, and any other exception is turned
                // into a status by the member provider, so every branch sets status.
                try
                {
                    status = Users.Create(user, false, true);
                }
                catch (CreateUserException exception)
                {
                    status = exception.CreateUserStatus;
                }
                catch (Exception ex)
                {
                    status = MemberRoleProfileProvider.Instance().Members.GetCreateUserStatus(ex);
                }
            }
            IList<IntegrationForumInfo> integrationForum;
            // Status values not listed below show no message.
            switch (status)
            {
                case CreateUserStatus.Success:
                    // The user joins the chosen role first and then the fixed "Manager" role,
                    // keyed by the username from the user control.
                    Lanvoza.SystemServices.Roles.AddUserToRole(user.Username, this.dropRole.SelectedItem.Text);
                    Lanvoza.SystemServices.Roles.AddUserToRole(user.Username, "Manager");
                    this.userControl.ClearValue();
                    integrationForum = StoreManager.GetIntegrationForum();
                    foreach (IntegrationForumInfo forum in integrationForum)
                    {
                        // Only forums with both IsOff and IsUsing true get an admin login; the
                        // provider is built from the configured application keyed by the forum's
                        // ApplicationName plus its forum XML.
                        if (forum.IsOff && forum.IsUsing)
                        {
                            IntegrateProvider provider = IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[forum.ApplicationName], forum.IntegrationForumXML);
                            provider.AdminLogin(user.Username, user.Password, "index.aspx");
                        }
                    }
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddManager", "IDS_Message_Create_Success"), true);
                    break;

                case CreateUserStatus.DuplicateEmail:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddManager", "IDS_ErrorMessage_DuplicateEmailAddress"), false);
                    break;

                case CreateUserStatus.DuplicateUsername:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddManager", "IDS_ErrorMessage_DuplicateUsername"), false);
                    break;
                case CreateUserStatus.DisallowedUsername:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddManager", "IDS_ErrorMessage_DisallowedUsername"), false);
                    break;
                case CreateUserStatus.InvalidEmail:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddManager", "IDS_ErrorMessage_InValidEmail"), false);
                    break;
                case CreateUserStatus.InvalidPassword:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddManager", "IDS_ErrorMessage_InValidPassWord"), false);
                    break;
                case CreateUserStatus.ProviderError:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddManager", "IDS_ErrorMessage_UnKownError"), false);
                    break;
            }
        }
    }
}
