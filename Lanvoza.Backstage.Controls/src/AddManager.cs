/*
 * Admin control that creates a back-office user and assigns roles to it. The click handler checks
 * the page validators, then the user control's own checks, and requires at least one role in the
 * role drop-down. It then creates the user through Users.Create and maps the resulting
 * CreateUserStatus to a resource message. On success the user is added to the selected role and to
 * the Manager role, and the form is cleared.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Web.Validator;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.Shops_StoreManageUsers, ResourceOperation.Create)]
    public class AddManager : AdminFramedTemplatedWebControl
    {
        private AddUserControl userControl;
        private RoleDropDownList dropRole;
        private ValidateTarget validateTargetdropRole;
        private IButton btnCreate;
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Shop/Skin-AddManager.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // Page.IsValid reflects the page's ASP.NET validators. When any of them fails, nothing
            // else runs and those validators show their own messages.
            if (!Page.IsValid)
            {
                return;
            }
            string msg = string.Empty;
            // ValidatUser returns its failure text through the out parameter, and that text is
            // shown as is.
            if (!userControl.ValidatUser(out msg))
            {
                ShowMsg(msg, false);
                return;
            }
            // With no roles listed there is nothing to assign, so the click ends silently before
            // any user is created.
            if (dropRole.Items.Count == 0)
            {
                return;
            }

            // UnknownFailure is the starting value, so a path that sets no other status ends in
            // the unknown-error message.
            CreateUserStatus errorCode = CreateUserStatus.UnknownFailure;

            HiContext context = HiContext.Current;
            User user = new User();
            user = userControl.User;
            // The name anonymous is refused without calling Users.Create. Both sides are
            // lower-cased with the invariant culture, so, for example, Anonymous is reported as
            // DuplicateUsername.
            if (string.Compare(user.Username.ToLower(CultureInfo.InvariantCulture), "anonymous", false, CultureInfo.InvariantCulture) == 0)
            {
                errorCode = CreateUserStatus.DuplicateUsername;
            }
            else
            {
                // A CreateUserException carries its own status. Any other exception is turned into
                // a status by the member provider, so both kinds of exception reach the switch
                // below as a status.
                try
                {
                    errorCode = Users.Create(user, false, true);
                }
                catch (CreateUserException ex)
                {
                    errorCode = ex.CreateUserStatus;
                }
                catch (System.Exception exc)
                {
                    errorCode = MemberRoleProfileProvider.Instance().Members.GetCreateUserStatus(exc);
                }
            }
            // Each listed status shows its own resource text. A status not listed here matches no
            // case and shows no message.
            switch (errorCode)
            {
                case CreateUserStatus.DisallowedUsername:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddManager", "IDS_ErrorMessage_DisallowedUsername"), false);
                    return;
                case CreateUserStatus.DuplicateUsername:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddManager", "IDS_ErrorMessage_DuplicateUsername"), false);
                    return;
                case CreateUserStatus.DuplicateEmailAddress:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddManager", "IDS_ErrorMessage_DuplicateEmailAddress"), false);
                    return;
                case CreateUserStatus.InvalidEmail:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddManager", "IDS_ErrorMessage_InValidEmail"), false);
                    return;
                case CreateUserStatus.InvalidPassword:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddManager", "IDS_ErrorMessage_InValidPassWord"), false);
                    return;
                case CreateUserStatus.UnknownFailure:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddManager", "IDS_ErrorMessage_UnKownError"), false);
                    return;
                case CreateUserStatus.Success:
                    {
                        // Roles are added only after creation succeeds: first the role picked in
                        // the drop-down, by its display text, then Manager. The form is cleared
                        // only after both role calls.
                        Lanvoza.SystemServices.Roles.AddUserToRole(user.Username, this.dropRole.SelectedItem.Text, true);
                        Lanvoza.SystemServices.Roles.AddUserToRole(user.Username, "Manager", true);
                        this.userControl.ClearValue();
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddManager", "IDS_Message_Create_Success"), true);
                        return;
                    }
            }
        }
    }
}
