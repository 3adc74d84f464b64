/*
 * Creates an agent account from an admin form. AttachChildControls finds the shared user-input
 * control, the rank dropdown, the expiry calendar and the create button, then wires the click
 * handler. On a click, page validation and the input control's own checks run first. The handler
 * then builds the agent, sets its rank, an optional expiry and a hashed trade password, creates it
 * and turns the resulting status into a localized message. On success, it also adds a default
 * member rank owned by the agent and registers the account with every integrated forum that passes
 * both flag checks.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.API.Integration;
    using Lanvoza.Customers.Components;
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

    [PrivilegeCheck(Privilege.AddAgent), ParseChildren(true)]
    public class AddAgent : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Wrapped by ButtonManager.Create, so the handler works against IButton rather than a
        /// concrete button type.
        /// </summary>
        private IButton btnCreate;
        private WebCalendar calendrExpires;
        private AgentialRankDropDownList dropAgent;
        private ValidateTarget validateTargetAgentRank;
        private AddUserControl userControl;

        protected override void AttachChildControls()
        {
            this.userControl = (AddUserControl) this.FindControl("userControl");
            this.dropAgent = (AgentialRankDropDownList) this.FindControl("dropAgent");
            this.validateTargetAgentRank = (ValidateTarget) this.FindControl("validateTargetAgentRank");
            this.calendrExpires = (WebCalendar) this.FindControl("calendrExpires");
            this.btnCreate = ButtonManager.Create(this.FindControl("btnCreate"));
            // The handler is attached on every request, including postbacks, so the click event
            // can reach it.
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            if (!this.Page.IsPostBack)
            {
                // The rank list is bound only on the first request.
                this.dropAgent.DataBind();
            }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // Page.IsValid covers the server-side validators; ValidatUser then adds the username
            // length, password length and confirmation checks.
            if (base.Page.IsValid)
            {
                string message;
                if (!this.userControl.ValidatUser(out message))
                {
                    this.ShowMsg(message, false);
                }
                else
                {
                    // This starting value is replaced on every path below, by the reserved-name
                    // check, by Create, or by one of the two catch blocks.
                    CreateUserStatus status = CreateUserStatus.UnknownFailure;
                    User userAgent = this.userControl.UserAgent;
                    // The nullable's Value is read directly, so a rank must be selected by this
                    // point.
                    userAgent.UserRank = new int?(this.dropAgent.SelectedValue.Value);
                    SubSiteSettings siteSettings = new SubSiteSettings();
                    DateTime? selectedDate = this.calendrExpires.SelectedDate;
                    // Expiry settings are applied only when a date was picked; otherwise
                    // RefreshSettings is not called.
                    if (selectedDate.HasValue)
                    {
                        siteSettings.Expires = this.calendrExpires.SelectedDate.Value;
                        userAgent.RefreshSettings(siteSettings);
                    }
                    userAgent.EnableTradePassword = true;
                    // The salt is made before Encrypt runs. The trade password starts as the plain
                    // login password, and that value is then replaced by its hashed form using the
                    // same format and salt.
                    userAgent.TradePasswordFormat = MembershipPasswordFormat.Hashed;
                    userAgent.TradePasswordSalt = Users.CreateSalt();
                    userAgent.TradePassword = userAgent.Password;
                    userAgent.TradePassword = Users.Encrypt(userAgent.TradePasswordFormat, userAgent.TradePassword, userAgent.TradePasswordSalt);
                    // The name is lowercased before the comparison, so "Anonymous" is also treated
                    // as a duplicate and Users.Create is never called for it.
                    if (string.Compare(userAgent.Username.ToLower(CultureInfo.InvariantCulture), "anonymous", false, CultureInfo.InvariantCulture) == 0)
                    {
                        status = CreateUserStatus.DuplicateUserName;
                    }
                    else
                    {
                        try
                        {
                            status = Users.Create(userAgent, false, true);
                        }
                        catch (CreateUserException exception)
                        {
                            // A CreateUserException carries its own status. Any other exception is
                            // mapped to a status by the provider's members object.
                            status = exception.CreateUserStatus;
                        }
                        catch (Exception error)
                        {
                            status = MemberRoleProfileProvider.Instance().Members.GetCreateUserStatus(error);
                        }
                    }
                    // Statuses without a case below produce no message.
                    switch (status)
                    {
                        case CreateUserStatus.Success:
                            {
                                // The member rank is created only after the account exists,
                                // because it records the new agent's id as its creator.
                                UserRankInfo rankInfo = this.ExamplesUserRankInfo(userAgent);
                                MemberManager.CreateAgentMemberRank(rankInfo);
                                IList<IntegrationForumInfo> integrationForum = StoreManager.GetIntegrationForum();
                                foreach (IntegrationForumInfo forum in integrationForum)
                                {
                                    // A forum is registered only when IsOff and IsUsing are both
                                    // true. It receives the username, the plain login password,
                                    // the email and the client's address.
                                    if (forum.IsOff && forum.IsUsing)
                                    {
                                        IntegrateProvider.Instance(HiContext.Current.Config.IntegratedApplications[forum.ApplicationName], forum.IntegrationForumXML).Register(userAgent.Username, 0, userAgent.Password, userAgent.Email, HttpContext.Current.Request.UserHostAddress, string.Empty, string.Empty);
                                    }
                                }
                                // ClearValue empties only the username and email boxes.
                                this.userControl.ClearValue();
                                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddAgent", "IDS_Message_Create_Success"), true);
                                break;
                            }
                        case CreateUserStatus.InvalidUserName:
                            this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddAgent", "IDS_ErrorMessage_DisallowedUsername"), false);
                            break;

                        case CreateUserStatus.DuplicateUserName:
                            this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddAgent", "IDS_ErrorMessage_DuplicateUsername"), false);
                            break;

                        case CreateUserStatus.DuplicateEmail:
                            this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddAgent", "IDS_ErrorMessage_DuplicateEmailAddress"), false);
                            break;

                        case CreateUserStatus.InvalidEmail:
                            this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddAgent", "IDS_ErrorMessage_InValidEmail"), false);
                            break;

                        case CreateUserStatus.InvalidPassword:
                            this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddAgent", "IDS_ErrorMessage_InValidPassWord"), false);
                            break;

                        case CreateUserStatus.UnknownFailure:
                            this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddAgent", "IDS_ErrorMessage_UnKownError"), false);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the default member rank for a new agent: a fixed HTML-encoded name, the agent as
        /// creator, 0 points and RankId 0. It is flagged as default and member-created but not as
        /// an agent rank, and its price fields are "SalePrice" with "+" and 0.
        /// </summary>
        private UserRankInfo ExamplesUserRankInfo(User user)
        {
            return new UserRankInfo
            {
                Name = Globals.HtmlEncode("初级会员"),
                CreatorUserId = new int?(user.UserId),
                Description = "",
                Point = new int?(0),
                IsDefault = true,
                IsMemberCreated = true,
                IsAgentRank = false,
                RankId = 0,
                PriceType = "SalePrice",
                PriceOperations = "+",
                PriceValue = 0M
            };
        }
    }
}
