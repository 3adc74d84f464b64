/*
 * Lets a logged-in agent create a new member account under itself. AttachChildControls finds the
 * skin's user-entry control, rank dropdown and create button, and fills the rank list only on the
 * first request. On click, the handler runs page and user-control validation, then fills in fields
 * the form does not supply: parent, rank, flags and a hashed trade password. It rejects a reserved
 * name, asks the user store to create the member, and turns the resulting CreateUserStatus into a
 * localized message.
 */
#region
using System;
using System.Globalization;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Validator;
using System.Web.Security;

#endregion


namespace Lanvoza.Business.Controls
{
    public class AgentAddMember : AgentTemplatedWebControl
    {
        AgentAddUserControl userControl;
        MemberRankDropDownList dropMember = null;
        IButton btnCreate = null;
        ValidateTarget validateTargetMemberRank;
        #region OnInit
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                ExternalSkinFileName = "Agent/Skin-AgentAddMember.ascx";
            }
            else
            {
                ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }
        #endregion

        protected override void AttachChildControls()
        {
            this.userControl = (AgentAddUserControl)this.FindControl("userControl");
            this.dropMember = (MemberRankDropDownList)this.FindControl("dropMember");
            // The create button is handled through the IButton wrapper that ButtonManager.Create
            // returns for the found control.
            this.btnCreate = ButtonManager.Create(this.FindControl("btnCreate"));
            this.validateTargetMemberRank = (ValidateTarget)this.FindControl("validateTargetMemberRank");
            // The handler is attached on every request, postbacks included, because the click
            // event is raised while the postback is processed.
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            if (!this.Page.IsPostBack)
            {
                // Binding only on the first request keeps the agent's rank selection from being
                // reset on postback.
                this.dropMember.DataBind();
            }
        }

        #region 创建会员处理
        private void btnCreate_Click(object sender, EventArgs e)
        {
            // Stops without a message when a page validator failed, since those validators show
            // their own text.
            if (!this.Page.IsValid)
            {
                return;
            }

            string errorMsg = string.Empty;
            // The user control applies its own checks and returns the error text that is shown as
            // a failure.
            if (!userControl.ValidatUser(out errorMsg))
            {
                ShowMessage(errorMsg, false);
                return;
            }
  
            // Starting at UnknownFailure means any path that leaves status unassigned still shows
            // the generic error.
            CreateUserStatus status = CreateUserStatus.UnknownFailure;


            UserMember member = userControl.UserMember;


            // The new member is owned by the current agent; ParentUserId is the link that
            // AgentAccountSummary checks before showing a member.
            member.ParentUserId = HiContext.Current.User.UserId;
            member.UserRank = this.dropMember.SelectedValue.Value;
            member.IsAnonymous = false;
            member.EnableTradePassword = true;
            member.TradePasswordFormat = MembershipPasswordFormat.Hashed;
            // The trade password starts as the login password from the form and is replaced by its
            // hash using a newly created salt.
            member.TradePasswordSalt = Users.CreateSalt();
            member.TradePassword = member.Password;
            member.TradePassword = Users.Encrypt(member.TradePasswordFormat, member.TradePassword, member.TradePasswordSalt);


            // The name is lower-cased with the invariant culture and compared case-sensitively, so
            // "Anonymous" or "ANONYMOUS" is reported as a duplicate username without calling the
            // store.
            if (
                string.Compare(
                    member.Username.ToLower(System.Globalization.CultureInfo.InvariantCulture),
                    "anonymous",
                    false,
                    System.Globalization.CultureInfo.InvariantCulture) == 0)
            {
                status = CreateUserStatus.DuplicateUsername;


            }
            else
            {
                try
                {
                    status = Users.CreateUserMember(member, false, true);
                }
                catch (CreateUserException createUserException)
                {
                    // A CreateUserException carries its own status; any other exception is mapped
                    // to a status by the member provider's GetCreateUserStatus.
                    status = createUserException.CreateUserStatus;
                }
                catch (Exception exception)
                {
                    status = MemberRoleProfileProvider.Instance().Members.GetCreateUserStatus(exception);
                }
            }
            // Each listed status shows a message from the AgentAddMember resource; only Success
            // clears the form and reports success.
            switch (status)
            {
                case CreateUserStatus.Success:
                    // Clearing the inputs after success readies the form for the next member.
                    userControl.ClearValue();
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentAddMember", "IDS_Message_Create_Success"), true);
                    break;

                case CreateUserStatus.DisallowedUsername:
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentAddMember", "IDS_ErrorMessage_DisallowedUsername"), false);

                    break;

                case CreateUserStatus.DuplicateUsername:
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentAddMember", "IDS_ErrorMessage_DuplicateUsername"), false);
                    break;

                case CreateUserStatus.DuplicateEmail:
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentAddMember", "IDS_ErrorMessage_DuplicateEmailAddress"), false);
                    break;

                case CreateUserStatus.InvalidEmail:
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentAddMember", "IDS_ErrorMessage_InValidEmail"), false);
                    break;
                case CreateUserStatus.InvalidPassword:
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentAddMember", "IDS_ErrorMessage_InValidPassWord"), false);
                    break;
                case CreateUserStatus.UnknownFailure:
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("AgentAddMember", "IDS_ErrorMessage_UnKownError"), false);
                    break;

                // Any status not listed returns without showing a message.
                default:
                    return;
            }
        }
        #endregion
    }
}
