/*
 * Shows a signed-in agent a paged list of their withdrawal requests, filtered by a date range and
 * a status. AttachChildControls finds the skin's controls and subscribes the search button and the
 * pager to their handlers. On first load it also shows the agent's name with rank and loads the
 * list. Both handlers, like the first load, call GetBalanceDrawRequest for the current user. That
 * method reads the calendars, the status list and the pager index on every call, so their state
 * from the postback decides each page of results.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// A paged list of the agent's withdrawal requests, filtered by date range and status.
    /// </summary>
    [ParseChildren(true)]
    public class AgentBalanceDrawRequest : AgentTemplatedWebControl
    {
        private Repeater rptListItems;
        private ASPNET.WebControls.Pager pager;
        private CurrentPage currentPage;
        private Literal litUser;
        private Lanvoza.Web.Controls.Calendar calendarStart;
        private Lanvoza.Web.Controls.Calendar calendarEnd;
        /// <summary>
        /// Its SelectedValue is passed unchanged as the query's DealResult filter.
        /// </summary>
        private Common_Advance_RequestMoneySelect dropBanlanceDrawRequestStatus;
        private IButton btnSearch;

        protected override void OnInit(EventArgs e)
        {
            // A SkinName set on the control replaces the default agent skin file.
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Agent/Skin-AgentBalanceDrawRequest.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.rptListItems = (Repeater)this.FindControl("rptListItems");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.litUser = (Literal)this.FindControl("litUser");
            this.calendarStart = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarStart");
            this.calendarEnd = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarEnd");
            // ButtonManager.Create wraps whatever control has this ID, and the null check below
            // allows a skin without a search button.
            this.btnSearch = ButtonManager.Create(this.FindControl("btnSearch"));
            this.dropBanlanceDrawRequestStatus = (Common_Advance_RequestMoneySelect)this.FindControl("drop_Common_Advance_RequestMoneySelect");
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("MyBalanceDrawRequest", "IDS_PageTitle"), HiContext.Current.Context);
            // Handlers are attached on every request, postbacks included, so that click and paging
            // events raised on a postback reach this control.
            if (this.btnSearch != null)
            {
                this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            }
            if (this.pager != null)
            {
                this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            }
            // Data is loaded only on the first request; on postbacks the handlers reload the list
            // from the posted filter values.
            if (!base.Page.IsPostBack)
            {
                // Users who are not agents are redirected to the account summary.
                if (HiContext.Current.User.IsAgent)
                {
                    UserAgent userAgent = Users.GetUserAgent(HiContext.Current.User.UserId, false);
                    // The rank is turned into text and parsed back with 0 as the fallback before
                    // its rank info is looked up.
                    Lanvoza.Common.AgentialRankInfo agentialRank = Lanvoza.Common.Member.GetAgentialRank(Globals.SafeInt(userAgent.AgentRank.ToString(), 0));
                    // The stored username is HTML-decoded before it is shown, with the rank name
                    // in parentheses.
                    this.litUser.Text = Globals.HtmlDecode(userAgent.Username) + "(" + agentialRank.Name.ToString() + ")";
                    this.GetBalanceDrawRequest(HiContext.Current.User.UserId);
                }
                else
                {
                    // The single-argument Redirect ends the response, so on this path the calendar
                    // defaults below are not set.
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentAccountSummarys"));
                }
                // The start date becomes the first day of the current UTC month at the current
                // time of day. On the 17th, for example, it adds -17 + 1 = -16 days. The end date
                // is the same time tomorrow.
                this.calendarStart.SelectedDate = new DateTime?(DateTime.UtcNow.AddDays(-DateTime.UtcNow.Day + 1.0));
                this.calendarEnd.SelectedDate = new DateTime?(DateTime.UtcNow.AddDays(1.0));
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.GetBalanceDrawRequest(HiContext.Current.User.UserId);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // A new search starts at the first page, so an old index cannot point past a shorter
            // result.
            this.pager.PageIndex = 0;
            this.GetBalanceDrawRequest(HiContext.Current.User.UserId);
        }

        /// <summary>
        /// The userId parameter selects whose requests are read; the filters and the page index
        /// always come from the current controls.
        /// </summary>
        public void GetBalanceDrawRequest(int userId)
        {
            BalanceDrawRequestQuery query = new BalanceDrawRequestQuery();
            query.FromDate = this.calendarStart.SelectedDate;
            query.ToDate = this.calendarEnd.SelectedDate;
            query.DealResult = this.dropBanlanceDrawRequestStatus.SelectedValue;
            // Only the page index comes from the pager; the query object supplies the other paging
            // settings.
            query.Page.PageIndex = this.pager.PageIndex;
            RecordTable balanceDrawRequests = UserControlPanel.GetBalanceDrawRequests(query, userId);
            this.rptListItems.DataSource = balanceDrawRequests.Items;
            this.rptListItems.DataBind();
            // TotalRecords must be set on the pager before CalculateTotalPages is called.
            this.pager.TotalRecords = (this.currentPage.TotalRecords = balanceDrawRequests.TotalRecords);
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            // The currentPage display gets the same page index that was used for this query.
            this.currentPage.PageIndex = this.pager.PageIndex;
        }
    }
}
