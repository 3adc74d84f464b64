/*
 * Lists the signed-in agent's frozen-balance records for a date range with paging. It is built
 * like the balance detail view but queries frozen balances. On the first request an agent gets
 * their name and rank and a first bind, and other users are redirected to the agent account
 * summary URL. The search button resets to the first page, and pager changes rebind using the page
 * index and calendar dates held in the controls.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Calendar = Lanvoza.Web.Controls.Calendar;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 资讯分销商-冻结余额明细控件
    /// </summary>
    public class AgentBalanceFreezeDetails : AgentTemplatedWebControl
    {

        private Repeater rptListItems;
        private ASPNET.WebControls.Pager pager;
        private CurrentPage currentPage;
        private Literal litUser;
        private Calendar calendarStart;
        private Calendar calendarEnd;
        private IButton btnSearch;

        protected override void OnInit(EventArgs e)
        {

            if (null == SkinName)
            {
                ExternalSkinFileName = "Agent/Skin-AgentBalanceFreezeDetails.ascx";
            }
            else
            {
                ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.rptListItems = (Repeater)this.FindControl("rptListItems");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.litUser = (Literal)this.FindControl("litUser");
            this.calendarStart = (Calendar)FindControl("calendarStart");
            this.calendarEnd = (Calendar)FindControl("calendarEnd");
            // Wraps the skin's search control behind IButton. The result is null-checked below
            // before the click handler is attached.
            this.btnSearch = ButtonManager.Create(this.FindControl("btnSearch"));

            PageTitle.AddSiteNameTitle(((string)HttpContext.GetGlobalResourceObject("AgentBalanceFreezeDetails", "IDS_PageTitle")), HiContext.Current.Context);

            // The null checks only skip wiring the events. GetBalanceFreezeDetails still uses
            // pager and the calendars without checks.
            if (btnSearch != null)
                btnSearch.Click += new EventHandler(btnSearch_Click);

            if (pager != null)
                pager.IndexChanged += new EventHandler(pager_IndexChanged);

            if (!this.Page.IsPostBack)
            {
                int userId = HiContext.Current.User.UserId;
                if (HiContext.Current.User.IsAgent)
                {
                    UserAgent agent = Users.GetUserAgent(HiContext.Current.User.UserId, false);
                    // The rank comes from the agent record converted through its string form, with
                    // 0 as the fallback. The name is HTML-decoded for the literal.
                    AgentialRankInfo agentrank = Member.GetAgentialRank(Globals.SafeInt(agent.AgentRank.ToString(), 0));
                    this.litUser.Text = Globals.HtmlDecode(agent.Username) + "(" + agentrank.Name.ToString() + ")";
                    this.GetBalanceFreezeDetails(HiContext.Current.User.UserId);
                }
                else
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentAccountSummarys"));
                }
                // The start date is the first day of the current UTC month, since (Day - 1) days
                // are subtracted. The end date is tomorrow, UTC.
                calendarStart.SelectedDate = DateTime.UtcNow.AddDays(-DateTime.UtcNow.Day + 1);
                calendarEnd.SelectedDate = DateTime.UtcNow.AddDays(1);
            }
           
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        public void GetBalanceFreezeDetails(int userid)
        {
            // The query is built fresh on every call from the calendar dates and pager index. The
            // results fill the repeater, then the totals go to the pager and current-page display,
            // with total pages computed after TotalRecords is set.
            BalanceFreezeDetailsQuery query = new BalanceFreezeDetailsQuery();
            query.FromDate = calendarStart.SelectedDate;
            query.ToDate = calendarEnd.SelectedDate;
            query.Page.PageIndex = pager.PageIndex;
            RecordTable table = Member.GetBalanceFreezeDetails(userid, query);
            this.rptListItems.DataSource = table.Items;
            this.rptListItems.DataBind();
            this.pager.TotalRecords = this.currentPage.TotalRecords = table.TotalRecords;
            this.currentPage.TotalPages = pager.CalculateTotalPages();
            this.currentPage.PageIndex = pager.PageIndex;
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.GetBalanceFreezeDetails(HiContext.Current.User.UserId);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Searching returns to page 0 before rebinding, so the new range is shown from its
            // first page.
            pager.PageIndex = 0;
            this.GetBalanceFreezeDetails(HiContext.Current.User.UserId);
        }

    }
}
