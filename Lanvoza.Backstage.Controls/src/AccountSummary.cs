/*
 * Shows one user's name with rank and three money balances on an admin page, for the user id taken
 * from the query string. On the first request only, AttachChildControls finds the skin's controls
 * and redirects to the agent list when no id is given. Otherwise it builds the name text and calls
 * GetAccountSummary to fill the labels. OnInit picks the skin before the base class initializes.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI.WebControls;

    [AdministerCheck(true), System.Web.UI.ParseChildren(true)]
    public class AccountSummary : AdminFramedTemplatedWebControl
    {
        private Literal litUser;
        private FormatedMoneyLabelForAdmin lblAccountAmount;
        private FormatedMoneyLabelForAdmin lblFreezeBalance;
        private FormatedMoneyLabelForAdmin lblUseableBalance;

        protected override void AttachChildControls()
        {
            this.litUser = (Literal) this.FindControl("litUser");
            this.lblAccountAmount = (FormatedMoneyLabelForAdmin) this.FindControl("lblAccountAmount");
            this.lblUseableBalance = (FormatedMoneyLabelForAdmin) this.FindControl("lblUseableBalance");
            this.lblFreezeBalance = (FormatedMoneyLabelForAdmin) this.FindControl("lblFreezeBalance");
            if (!base.Page.IsPostBack)
            {
                // GetUserId yields 0 both when userId is missing and when it is not a number, so
                // either case leads to the redirect.
                if (this.GetUserId == 0)
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ManageAgents"));
                }
                else
                {
                    User user = Users.GetUser(this.GetUserId, false);
                    // The agent and member checks are not exclusive: a user that is both ends with
                    // the member text, because it is written last.
                    if (user.IsAgent)
                    {
                        int? agentRank = ((UserAgent)user).AgentRank;
                        Lanvoza.Common.AgentialRankInfo agentialRank = Lanvoza.Common.Member.GetAgentialRank(agentRank.Value);
                        // The stored name is decoded and then encoded so already-encoded text is
                        // not encoded twice. For example, "a&amp;b" decodes to "a&b" and encodes
                        // back to "a&amp;b" rather than "a&amp;amp;b".
                        this.litUser.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username)) + "(" + agentialRank.Name.ToString() + ")";
                    }
                    if (user.IsMember)
                    {
                        Lanvoza.Common.MemberRankInfo memberRank = Lanvoza.Common.Member.GetMemberRank(((UserMember)user).UserRank.Value);
                        if (memberRank != null)
                        { 
                            this.litUser.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username)) + "(" + memberRank.Name.ToString() + ")";
                        }
                        else 
                        {
                            // When no member rank is found, only the name is shown, with no
                            // brackets.
                            this.litUser.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username));
                        }
                    }
                    this.GetAccountSummary();
                }
            }
        }

        /// <summary>
        /// Makes one summary lookup for the current query-string id and copies its total, frozen
        /// and usable amounts into the three labels, which AttachChildControls must already have
        /// found.
        /// </summary>
        public void GetAccountSummary()
        {
            Lanvoza.Common.AccountSummaryInfo accountSummary = null;
            accountSummary = Lanvoza.Common.Member.GetAccountSummary(this.GetUserId);
            this.lblAccountAmount.Money = accountSummary.AccountAmount;
            this.lblFreezeBalance.Money = accountSummary.FreezeBalance;
            this.lblUseableBalance.Money = accountSummary.UseableBalance;
        }

        protected override void OnInit(EventArgs e)
        {
            // A null SkinName falls back to the default skin path; any other value is used as
            // given.
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Membership/Skin-AccountSummary.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected int GetUserId
        {
            get
            {
                // Parsed on every read; a missing or non-numeric value gives 0.
                return Globals.SafeInt(base.Page.Request.QueryString["userId"], 0);
            }
        }
    }
}
