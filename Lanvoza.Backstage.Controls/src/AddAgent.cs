/*
 * Creates an agent account from an admin form. The embedded AddUserControl supplies and checks the
 * name, email and password, and a drop-down supplies the agent rank. On a valid click the handler
 * builds the agent, blocks the reserved name "anonymous" and calls the user service. It then turns
 * the resulting status, or any exception, into one localized message. OnInit chooses the skin file
 * before base initialization.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Validator;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    

    

    [PrivilegeCheck(Resource.Agent_AddAgent, ResourceOperation.Add), ParseChildren(true)]
    public class AddAgent : AdminFramedTemplatedWebControl
    {
        private IButton btnCreate;
        private AgentialRankDropDownList dropAgent;
        private AddUserControl userControl;
        private ValidateTarget validateTargetAgentRank;

        /// <summary>
        /// Runs only when the page validators pass and the user control's own checks succeed;
        /// otherwise the control's combined message is shown and nothing is created.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            if (base.Page.IsValid)
            {
                string message = string.Empty;
                if (!this.userControl.ValidatUser(out message))
                {
                    this.ShowMsg(message, false);
                }
                else
                {
                    // Starts at UnknownFailure so a path that sets no other status still reports
                    // the generic error.
                    CreateUserStatus status = CreateUserStatus.UnknownFailure;
                    UserAgent agentUser = this.userControl.UserAgent;
                    // The rank is read through .Value of the drop-down's nullable selection, so a
                    // rank must be selected.
                    agentUser.AgentRank = new int?(this.dropAgent.SelectedValue.Value);
                    // Lower-casing with the invariant culture and then comparing exactly makes
                    // "Anonymous" or "ANONYMOUS" match. Such names are reported as duplicates
                    // without calling the service.
                    if (string.Compare(agentUser.Username.ToLower(CultureInfo.InvariantCulture), "anonymous", false, CultureInfo.InvariantCulture) == 0)
                    {
                        status = CreateUserStatus.DuplicateUserName;
                    }
                    else
                    {
                        try
                        {
                            status = Users.CreateUserAgent(agentUser, false, true);
                        }
                        catch (CreateUserException exception)
                        {
                            status = exception.CreateUserStatus;
                        }
                        catch (Exception exception2)
                        {
                            status = MemberRoleProfileProvider.Instance().Members.GetCreateUserStatus(exception2);
                        }
                    }
                    // A status with no case here produces no message.
                    switch (status)
                    {
                        case CreateUserStatus.InvalidUserName:
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddAgent", "IDS_ErrorMessage_DisallowedUsername"), false);
                            break;

                        case CreateUserStatus.DuplicateUserName:
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddAgent", "IDS_ErrorMessage_DuplicateUsername"), false);
                            break;

                        case CreateUserStatus.DuplicateEmailAddress:
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddAgent", "IDS_ErrorMessage_DuplicateEmailAddress"), false);
                            break;

                        case CreateUserStatus.InvalidEmail:
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddAgent", "IDS_ErrorMessage_InValidEmail"), false);
                            break;

                        case CreateUserStatus.InvalidPassword:
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddAgent", "IDS_ErrorMessage_InValidPassWord"), false);
                            break;

                        case CreateUserStatus.UnknownFailure:
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddAgent", "IDS_ErrorMessage_UnKownError"), false);
                            break;

                        // Success clears the name and email fields and shows the message flagged
                        // true; every failure passes false.
                        case CreateUserStatus.Created:
                            this.userControl.ClearValue();
                            this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddAgent", "IDS_Message_Create_Success"), true);
                            break;
                    }
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Membership/Skin-AddAgent.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
    }
}
