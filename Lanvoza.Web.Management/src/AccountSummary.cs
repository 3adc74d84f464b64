/*
 * Shows an admin summary of one user's funds: the name with rank, the total balance, the frozen
 * amount and the usable balance. AttachChildControls reads the user id from the query string,
 * finds the four template controls by id, and only on a first request loads the user and account
 * summary and fills those controls.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.Customers.Components;
    using Lanvoza.SystemServices;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    [ParseChildren(true), PrivilegeCheck(Privilege.AccountSummary)]
    public class AccountSummary : AdminFramedTemplatedWebControl
    {
        private FormatedMoneyLabelForAdmin lblAccountAmount;
        private FormatedMoneyLabelForAdmin lblFreezeBalance;
        private FormatedMoneyLabelForAdmin lblUseableBalance;
        private Literal litUser;
        /// <summary>
        /// Taken from the userId query value, with 0 passed to SafeInt as the fallback.
        /// </summary>
        private int userId;

        protected override void AttachChildControls()
        {
            this.userId = Globals.SafeInt(this.Page.Request.QueryString["userId"], 0);
            this.litUser = (Literal) this.FindControl("litUser");
            this.lblAccountAmount = (FormatedMoneyLabelForAdmin) this.FindControl("lblAccountAmount");
            this.lblUseableBalance = (FormatedMoneyLabelForAdmin) this.FindControl("lblUseableBalance");
            this.lblFreezeBalance = (FormatedMoneyLabelForAdmin) this.FindControl("lblFreezeBalance");
            // The data is loaded only on a first request, so a postback does not read the user or
            // the summary again.
            if (!this.Page.IsPostBack)
            {
                User user = Users.GetUser(this.userId, false);
                // The agent and member checks are independent; when both hold, the member branch
                // runs second and its text replaces the agent text.
                if (user.IsAgent)
                {
                    UserRankInfo info = AgentManager.GetAgentialRank(user.UserRank.Value);
                    // The name is decoded before it is encoded, so a stored "a&amp;b" becomes
                    // "a&b" and is written back as "a&amp;b" rather than being encoded twice.
                    this.litUser.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username)) + "(" + info.Name.ToString() + ")";
                }
                if (user.IsMember)
                {
                    UserRankInfo info2 = MemberManager.GetMemberRank(user.UserRank.Value);
                    if (info2 != null)
                    {
                        this.litUser.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username)) + "(" + info2.Name.ToString() + ")";
                    }
                    else
                    {
                        this.litUser.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username));
                    }
                }
                AccountSummaryInfo accountSummary = null;
                accountSummary = Accounts.GetAccountSummary(this.userId);
                this.lblAccountAmount.Money = user.Balance;
                this.lblFreezeBalance.Money = accountSummary.FreezeBalance;
                // The usable amount is derived rather than stored: a balance of 100 with 30 frozen
                // shows 70.
                this.lblUseableBalance.Money = user.Balance - accountSummary.FreezeBalance;
            }
        }
    }
}
