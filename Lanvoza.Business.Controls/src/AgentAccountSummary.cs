/*
 * Shows the cash summary (total balance, frozen amount and usable balance) either for the current
 * agent or for one of the agent's own members. On the first request, AttachChildControls finds the
 * skin's controls and sends non-agents to the login page. It then reads an optional userId from
 * the query string and shows that member only when the member's parent is the current agent;
 * otherwise it shows the agent itself. GetAccountSummary then copies the three figures into the
 * balance controls found in the skin.
 */
#region
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
#endregion
namespace Lanvoza.Business.Controls
{
    public class AgentAccountSummary : AgentTemplatedWebControl
    {
        Literal litUser;
        Common_Advance_BalanceMoney litAccountAmount = null;
        Common_Advance_UsableBalance litUseableBalance = null;
        Common_Advance_FrozenMoney litFreezeBalance = null;
        protected override void OnInit(EventArgs e)
        {
            // A null SkinName selects the default agent skin; any other value is used as the skin
            // path.
            if (this.SkinName == null)
            {
                ExternalSkinFileName = "Agent/Skin-AgentAccountSummary.ascx";
            }
            else
            {
                ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            // A control found under an ID but of another type throws InvalidCastException here; a
            // missing control leaves the field null.
            litUser = (Literal)this.FindControl("litUser");
            litAccountAmount = (Common_Advance_BalanceMoney)this.FindControl("lit_Common_Advance_BalanceMoney");
            litUseableBalance = (Common_Advance_UsableBalance)this.FindControl("lit_Common_Advance_UsableBalance");
            litFreezeBalance = (Common_Advance_FrozenMoney)this.FindControl("lit_Common_Advance_FrozenMoney");
           
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("AgentAccountSummary", "IDS_PageTitle"), HiContext.Current.Context);
            // Access checks and data loading run only on the initial request, not on postbacks.
            if (!Page.IsPostBack)
            {
                if (!HiContext.Current.User.IsAgent)
                {
                      // Passing true ends the response, so nothing after this runs for non-agents;
                      // the current raw URL is passed into the login URL.
                      Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("login", new object[] { Page.Request.RawUrl }), true);
                }
                int uId = GetUserId;
                // GetUserId is 0 when userId is missing or not an integer, so "?userId=abc" falls
                // through to the agent's own summary.
                if (uId > 0) //从会员页面过来的，获取该会员的账户信息
                {
                    var user = Users.GetUserMember(uId, false);
                    // An unknown id and a member owned by another agent both lead to the summary
                    // page without a userId.
                    if (user != null && user.ParentUserId == HiContext.Current.User.UserId)
                    {
                        // The rank is converted to text and parsed back with SafeInt, defaulting
                        // to 0.
                        MemberRankInfo rank = Member.GetMemberRank(Globals.SafeInt(user.UserRank.ToString(), 0));
                        // The stored name is HTML-decoded and then re-encoded for display.
                        litUser.Text = HttpUtility.HtmlEncode(Globals.HtmlDecode(user.Username)) + "(" + rank.Name.ToString() + ")";
                        GetAccountSummary(uId);
                    }
                    else
                    {
                        HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentAccountSummary"));
                    }
                }
                else if (HiContext.Current.User.IsAgent)     //从代理商中心过来的，显示自己账户金额
                {
                    var user = Users.GetUserAgent(HiContext.Current.User.UserId, false);
                    AgentialRankInfo rank = Member.GetAgentialRank(Globals.SafeInt(user.AgentRank.ToString(), 0));
                    litUser.Text = Globals.HtmlDecode(user.Username) + "(" + rank.Name.ToString() + ")";
                    GetAccountSummary(HiContext.Current.User.UserId);
                }
                else
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentAccountSummary"));
                }
            }
        }

        /// <summary>
        /// 得到账户的现金财务汇总信息
        /// </summary>
        /// <param name="userid"></param>
        public void GetAccountSummary(int userid)
        {
            // A null summary would throw at the first property read, so the lookup is expected to
            // return a record for every id that reaches here.
            AccountSummaryInfo accountSumary = null;
            accountSumary = UserControlPanel.GetAccountSummary(userid);     //得到财务汇总信息
            litAccountAmount.Balance =accountSumary.AccountAmount;
            litFreezeBalance.Balance=accountSumary.FreezeBalance;
            litUseableBalance.Balance = accountSumary.UseableBalance;
        }

        #region Properties

        /// <summary>
        /// Parses the userId query value, giving 0 when it is absent or unparsable.
        /// </summary>
        protected int GetUserId
        {
            get { return Globals.SafeInt(Page.Request.QueryString["userId"], 0); }
        }

        #endregion
    }
}
