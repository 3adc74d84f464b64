/*
 * Shows the signed-in agent's balance detail records for a date range, one page at a time. On the
 * first request an agent sees their name and rank, the list is bound, and the calendars get
 * default dates; non-agents are redirected to the agent login URL. The query button resets to the
 * first page and rebinds, and a pager change rebinds the current page. GetBalanceDetails reads the
 * date range and page index from the calendar and pager controls on every call, so those controls
 * carry the query state between postbacks.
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
    /// 资讯分销商-余额明细控件
    /// </summary>
    public class AgentBalanceDetails : AgentTemplatedWebControl
    {

        private Repeater rptListItems;
        private ASPNET.WebControls.Pager pager;
        private CurrentPage currentPage;
        private Literal litUser;
        private Calendar calendarStart;
        private Calendar calendarEnd;
        private IButton btnQueryBalanceDetails;
        protected override void OnInit(EventArgs e)
        {

            if (null == SkinName)
            {
                ExternalSkinFileName = "Agent/Skin-AgentBalanceDetails.ascx";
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
            calendarStart = (Calendar)FindControl("calendarStart");
            // ButtonManager.Create wraps whatever control the skin provides as the query button
            // behind IButton.
            btnQueryBalanceDetails = ButtonManager.Create(FindControl("btnQueryBalanceDetails"));
            calendarEnd = (Calendar)FindControl("calendarEnd");
            litUser = (Literal)FindControl("litUser");
            PageTitle.AddSiteNameTitle(((string)HttpContext.GetGlobalResourceObject("AgentBalanceDetails", "IDS_PageTitle")), HiContext.Current.Context);

            // Handlers are attached on every request, not only the first, because postback events
            // are raised only to handlers that are wired in that request.
            btnQueryBalanceDetails.Click += new EventHandler(btnQueryBalanceDetails_Click);
            pager.IndexChanged += new EventHandler(pager_IndexChanged);

            if (!this.Page.IsPostBack)
            {
                int userId = HiContext.Current.User.UserId;
                if (HiContext.Current.User.IsAgent)
                {
                    UserAgent agent = Users.GetUserAgent(HiContext.Current.User.UserId, false);
                    // The rank value is converted through its string form with a fallback of 0,
                    // and the stored username is HTML-decoded for display.
                    AgentialRankInfo agentrank = Member.GetAgentialRank(Globals.SafeInt(agent.AgentRank.ToString(), 0));
                    this.litUser.Text = Globals.HtmlDecode(agent.Username) + "(" + agentrank.Name.ToString() + ")";
                    this.GetBalanceDetails(HiContext.Current.User.UserId);
                }
                else
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_Agentlogin"));
                }
                // Subtracting (Day - 1) days lands on the first of the current UTC month while
                // keeping the time of day. Example: on the 15th, AddDays(-14) gives the 1st. The
                // end date is one day ahead of now.
                calendarStart.SelectedDate = DateTime.UtcNow.AddDays(-DateTime.UtcNow.Day + 1);
                calendarEnd.SelectedDate = DateTime.UtcNow.AddDays(1);
            }
        }


        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.GetBalanceDetails(HiContext.Current.User.UserId);
        }

        private void btnQueryBalanceDetails_Click(object sender, EventArgs e)
        {
            // A new date range starts again at the first page, so a stale page index is not
            // carried over.
            pager.PageIndex = 0;
            this.GetBalanceDetails(HiContext.Current.User.UserId);
        }

        /// <summary>
        /// 绑定数据
        /// </summary>
        private void GetBalanceDetails(int userid)
        {
            BalanceDetailsQuery query = new BalanceDetailsQuery();
            query.FromDate = calendarStart.SelectedDate;
            query.ToDate = calendarEnd.SelectedDate;
            query.Page.PageIndex = pager.PageIndex;
            RecordTable table = Member.GetBalanceDetails(userid, query);
            this.rptListItems.DataSource = table.Items;
            this.rptListItems.DataBind();
            // TotalRecords must be set on the pager before CalculateTotalPages is called, because
            // the page count is derived from it.
            this.pager.TotalRecords = this.currentPage.TotalRecords = table.TotalRecords;
            this.currentPage.TotalPages = pager.CalculateTotalPages();
            this.currentPage.PageIndex = pager.PageIndex;
        }



    }
}
