/*
 * Handles the create button of the global manager form. OnInit picks the skin, then
 * AttachChildControls finds the shared user form and wires the button. The click handler runs the
 * page and form checks and reads one User from the form. It then tries to create the account, maps
 * the outcome to a CreateUserStatus and shows the localized message for that status. Roles are
 * added only when the status is Success.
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
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// Guarded by the administrator check rather than a resource privilege. Accounts created here
    /// get both the SystemAdministrator and Manager roles.
    /// </summary>
    [AdministerCheck(true)]
    public class AddGlobalManager : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// The shared sign-up form. Its User getter builds a fresh object on every read, so the
        /// handler reads it once and works on that copy.
        /// </summary>
        private AddUserControl userControl;
        private IButton btnCreate;
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                // This default skin path is used only when the page gives no SkinName.
                this.ExternalSkinFileName = "Admin/Shop/Skin-AddGlobalManager.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.userControl = (AddUserControl)this.FindControl("userControl");
            btnCreate = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnCreate"));
            // The handler is attached on every request, postbacks included, so the button's click
            // event can reach btnCreate_Click.
            btnCreate.Click += new System.EventHandler(btnCreate_Click);
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // Page validators run first, then the user control's own checks. If either fails, no
            // account is created.
            if (!Page.IsValid)
            {
                // Leaves without a message from this handler and without touching the user form.
                return;
            }
            string msg = string.Empty;
            if (!userControl.ValidatUser(out msg))
            {
                // msg can hold several joined messages, one for each failed form check.
                ShowMsg(msg, false);
                return;
            }

            CreateUserStatus errorCode = CreateUserStatus.UnknownFailure;

            HiContext context = HiContext.Current;
            User user = new User();
            // This object replaces the one made on the line above. It is the copy whose Username
            // is checked, created and later given roles.
            user = userControl.User;
            // "anonymous" is reserved in any letter case. It is reported as a duplicate username
            // without calling Users.Create.
            if (string.Compare(user.Username.ToLower(CultureInfo.InvariantCulture), "anonymous", false, CultureInfo.InvariantCulture) == 0)
            {
                // The form trims the name and HTML-encodes it before this check, so " Anonymous "
                // typed with spaces also lands here.
                errorCode = CreateUserStatus.DuplicateUsername;
            }
            else
            {
                try
                {
                    errorCode = Users.Create(user, false, true);
                }
                catch (CreateUserException ex)
                {
                    // A CreateUserException carries its own status, which is used as it is.
                    errorCode = ex.CreateUserStatus;
                }
                catch (System.Exception exc)
                {
                    // The provider turns any other exception into a status, so that failure goes
                    // through the same switch as a returned status.
                    errorCode = MemberRoleProfileProvider.Instance().Members.GetCreateUserStatus(exc);
                }
            }
            // Each failure status shows its own localized message and returns without assigning
            // roles.
            switch (errorCode)
            {
                case CreateUserStatus.DisallowedUsername:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGlobalManager", "IDS_ErrorMessage_DisallowedUsername"), false);
                    return;
                case CreateUserStatus.DuplicateUsername:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGlobalManager", "IDS_ErrorMessage_DuplicateUsername"), false);
                    return;
                case CreateUserStatus.DuplicateEmailAddress:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGlobalManager", "IDS_ErrorMessage_DuplicateEmailAddress"), false);
                    return;
                case CreateUserStatus.InvalidEmail:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGlobalManager", "IDS_ErrorMessage_InValidEmail"), false);
                    return;
                case CreateUserStatus.InvalidPassword:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGlobalManager", "IDS_ErrorMessage_InValidPassWord"), false);
                    return;
                case CreateUserStatus.UnknownFailure:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGlobalManager", "IDS_ErrorMessage_UnKownError"), false);
                    return;
                case CreateUserStatus.Success:
                    {
                        // Roles are added only after the account exists, and the form is cleared
                        // only on this path.
                        Lanvoza.SystemServices.Roles.AddUserToRole(user.Username, "SystemAdministrator", true);
                        // The roles are looked up by the name that was just created. The form is
                        // cleared only after both role calls return.
                        Lanvoza.SystemServices.Roles.AddUserToRole(user.Username, "Manager", true);
                        this.userControl.ClearValue();
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddGlobalManager", "IDS_Message_Create_Success"), true);
                        return;
                    }
            }
        }
    }
}
