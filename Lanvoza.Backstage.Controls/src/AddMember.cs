/*
 * Creates a member account from an admin form, using the embedded AddUserControl for the name,
 * email and password and a drop-down for the member rank. After validation the click handler fills
 * in the rank and a trade password and rejects the reserved name "anonymous". It then calls the
 * member-creation service and maps the resulting status, or any exception, to one localized
 * message. OnInit selects the skin file before base initialization.
 */
namespace Lanvoza.Backstage.Controls
{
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
    using System.Web.Security;

    [PrivilegeCheck(Resource.Member_AddMember, ResourceOperation.Add), ParseChildren(true)]
    public class AddMember : AdminFramedTemplatedWebControl
    {
        private IButton btnCreate;
        private MemberRankDropDownList dropMember; 
        private AddUserControl userControl;
        private ValidateTarget validateTargetMemberRank;


        private void btnCreate_Click(object sender, EventArgs e)
        {
            if (base.Page.IsValid)
            {
                string message = string.Empty;

                // The control reports every failed check at once in message, and on failure
                // nothing else runs.
                if (!this.userControl.ValidatUser(out message))
                {
                    this.ShowMsg(message, false);
                    return;
                }

                CreateUserStatus status = CreateUserStatus.UnknownFailure;
                // Each read of UserMember builds a fresh object from the current form text, so it
                // is read once here and all later changes go to this instance.
                UserMember member = this.userControl.UserMember;

                member.IsAnonymous = false;
                member.UserRank = new int?(this.dropMember.SelectedValue.Value);

                //新会员的交易密码与登录密码相同
                member.EnableTradePassword = true;
                // The trade password gets its own new salt and is always hashed, whatever format
                // the site settings give the login password.
                member.TradePasswordFormat = MembershipPasswordFormat.Hashed;
                member.TradePasswordSalt = Users.CreateSalt();
                // At this point Password holds the plain trimmed input; it is then replaced by its
                // hashed form. The format and salt must already be set because Encrypt reads both.
                member.TradePassword = member.Password;
                member.TradePassword = Users.Encrypt(member.TradePasswordFormat, member.TradePassword, member.TradePasswordSalt);

                // Matches "anonymous" in any letter case and reports it as a duplicate name
                // without calling the service.
                if (string.Compare(member.Username.ToLower(CultureInfo.InvariantCulture), "anonymous", false, CultureInfo.InvariantCulture) == 0)
                {
                    status = CreateUserStatus.DuplicateUserName;
                }
                else
                {
                        try
                        {
                            status = Users.CreateUserMember(member, false, true);
                        }
                        catch (CreateUserException exception)
                        {
                            // A CreateUserException carries its own status; any other exception is
                            // mapped to a status by the membership provider.
                            status = exception.CreateUserStatus;
                        }
                        catch (Exception exception2)
                        {
                            status = MemberRoleProfileProvider.Instance().Members.GetCreateUserStatus(exception2);
                        }
                }

                // Each case returns; a status that is not listed shows no message.
                switch (status)
                {
                    case CreateUserStatus.InvalidUserName:
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddMember", "IDS_ErrorMessage_DisallowedUsername"), false);
                        return;

                    case CreateUserStatus.DuplicateUserName:
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddMember", "IDS_ErrorMessage_DuplicateUsername"), false);
                        return;

                    case CreateUserStatus.DuplicateEmailAddress:
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddMember", "IDS_ErrorMessage_DuplicateEmailAddress"), false);
                        return;

                    case CreateUserStatus.InvalidEmail:
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddMember", "IDS_ErrorMessage_InValidEmail"), false);
                        return;

                    case CreateUserStatus.InvalidPassword:
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddMember", "IDS_ErrorMessage_InValidPassWord"), false);
                        return;

                    case CreateUserStatus.UnknownFailure:
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddMember", "IDS_ErrorMessage_UnKownError"), false);
                        return;

                    // The form is cleared only on success.
                    case CreateUserStatus.Created:
                        this.userControl.ClearValue();
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddMember", "IDS_Message_Create_Success"), true);
                        return;
                }
            }
        }
        

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Membership/Skin-AddMember.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
    }
}
