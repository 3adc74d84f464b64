/*
 * Handles the admin form that adds a member. AttachChildControls finds the shared user form, the
 * rank list and the create button, and btnCreate_Click does the work on postback. The click runs
 * page validation, then the form's own server checks, then builds the member from the form with
 * its rank and a hashed trade password. Creation goes through Users.Create, and each outcome,
 * whether thrown or returned, ends as a CreateUserStatus that picks one message. Only on success
 * is the member registered with the linked forums and the form cleared.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.API.Integration;
    using Lanvoza.StoreManagement.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using Lanvoza.Web.Validator;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;

    /// <summary>
    /// Admin page that creates a member with a rank and a trade password, then registers the member
    /// with each linked forum.
    /// </summary>
    [ParseChildren(true), PrivilegeCheck(Privilege.AddMember)]
    public class AddMember : AdminFramedTemplatedWebControl
    {
        private IButton btnCreate;
        private MemberRankDropDownList dropMember;
        private ValidateTarget validateTargetMemberRank;
        private AddUserControl userControl;

        /// <summary>
        /// The click handler is attached on every request so that postback clicks reach it. The
        /// rank list is bound only on the first request, so a postback does not rebind it and lose
        /// the chosen rank.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.userControl = (AddUserControl) this.FindControl("userControl");
            this.dropMember = (MemberRankDropDownList) this.FindControl("dropMember");
            this.validateTargetMemberRank = (ValidateTarget) this.FindControl("validateTargetMemberRank");
            this.btnCreate = ButtonManager.Create(this.FindControl("btnCreate"));
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            if (!this.Page.IsPostBack)
            {
                this.dropMember.DataBind();
            }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // When page validation fails, the handler does nothing and leaves only the validators'
            // own output.
            if (base.Page.IsValid)
            {
                string message;
                // ValidatUser gathers every form error into one message. That message is shown as
                // a failure, and nothing is created.
                if (!this.userControl.ValidatUser(out message))
                {
                    this.ShowMsg(message, false);
                }
                else
                {
                    // Starts as UnknownFailure, so a status that no step below sets falls to the
                    // generic unknown-error message.
                    CreateUserStatus status = CreateUserStatus.UnknownFailure;
                    // UserMember builds a new User on each read, so this one instance is the one
                    // that is created and later sent to the forums.
                    User userMember = this.userControl.UserMember;
                    userMember.IsAnonymous = false;
                    // The rank list must hold a selection here, since SelectedValue.Value is read
                    // without a check.
                    userMember.UserRank = new int?(this.dropMember.SelectedValue.Value);
                    // Order matters here: the hash format and salt must be set before Encrypt
                    // reads them together with the copied password.
                    userMember.EnableTradePassword = true;
                    userMember.TradePasswordFormat = MembershipPasswordFormat.Hashed;
                    userMember.TradePasswordSalt = Users.CreateSalt();
                    // The trade password starts as the login password and is then replaced by its
                    // salted hash.
                    userMember.TradePassword = userMember.Password;
                    userMember.TradePassword = Users.Encrypt(userMember.TradePasswordFormat, userMember.TradePassword, userMember.TradePasswordSalt);
                    // The name "anonymous" in any letter case is refused as a duplicate before any
                    // call to create the user.
                    if (string.Compare(userMember.Username.ToLower(CultureInfo.InvariantCulture), "anonymous", false, CultureInfo.InvariantCulture) == 0)
                    {
                        status = CreateUserStatus.DuplicateUserName;
                    }
                    else
                    {
                        try
                        {
                            status = Users.Create(userMember, false, true);
                        }
                        catch (CreateUserException exception)
                        {
                            status = exception.CreateUserStatus;
                        }
                        catch (Exception error)
                        {
                            // Any other failure is mapped to a status by the membership provider,
                            // so the switch below still reports it.
                            status = MemberRoleProfileProvider.Instance().Members.GetCreateUserStatus(error);
                        }
                    }
                    // Any status without a case here shows no message and leaves the form as it
                    // was.
                    switch (status)
                    {
                        case CreateUserStatus.Success:
                            IList<IntegrationForumInfo> integrationForum = StoreManager.GetIntegrationForum();
                            foreach (IntegrationForumInfo forumInfo in integrationForum)
                            {
                                // A forum gets the new account only when both IsOff and IsUsing
                                // are set; it receives the plain login password.
                                if (forumInfo.IsOff && forumInfo.IsUsing)
                                {
                                    // Register gets the name, 0, the password, the e-mail, the
                                    // client's host address and two empty strings. An exception
                                    // here is not caught, so it stops the loop before the form is
                                    // cleared and the success message is shown.
                                    IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[forumInfo.ApplicationName], forumInfo.IntegrationForumXML).Register(userMember.Username, 0, userMember.Password, userMember.Email, HttpContext.Current.Request.UserHostAddress, string.Empty, string.Empty);
                                }
                            }
                            // ClearValue empties only the name and e-mail boxes.
                            this.userControl.ClearValue();
                            this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddMember", "IDS_Message_Create_Success"), true);
                            break;
                        // InvalidUserName reuses the disallowed-name message text.
                        case CreateUserStatus.InvalidUserName:
                            this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddMember", "IDS_ErrorMessage_DisallowedUsername"), false);
                            break;
                        case CreateUserStatus.DuplicateUserName:
                            this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddMember", "IDS_ErrorMessage_DuplicateUsername"), false);
                            break;
                        case CreateUserStatus.DuplicateEmail:
                            this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddMember", "IDS_ErrorMessage_DuplicateEmailAddress"), false);
                            break;
                        case CreateUserStatus.InvalidEmail:
                            this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddMember", "IDS_ErrorMessage_InValidEmail"), false);
                            break;
                        case CreateUserStatus.InvalidPassword:
                            this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddMember", "IDS_ErrorMessage_InValidPassWord"), false);
                            break;
                        case CreateUserStatus.UnknownFailure:
                            this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddMember", "IDS_ErrorMessage_UnKownError"), false);
                            break;
                    }
                }
            }
        }
    }
}
