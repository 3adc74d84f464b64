/*
 * Shows a paged admin list of balance draw requests, filtered by date range, user name and request
 * status, and lets an operator complete or refuse a pending request from its grid row.
 * AttachChildControls finds the template controls and wires the search button, the grid's row
 * commands and the pager. On the first request it also fills the user name and label, picks
 * default filters, and loads the list. Every later path (search, page change, a successful row
 * command) ends in GetBalanceDrawRequest. That method rebuilds the query from the current control
 * values and rebinds both grid and pager.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.Customers.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [PrivilegeCheck(Privilege.BalanceDrawRequest)]
    [ParseChildren(true)]
    public class BalanceDrawRequest : AdminFramedTemplatedWebControl
    {
        private CustomGridView grdBalanceDrawRequest;
        private ASPNET.WebControls.Pager pager;
        private Literal litUser;
        private WebCalendar calendarStart;
        private WebCalendar calendarEnd;
        /// <summary>
        /// Status filter for the list; on the first request it can be preset from the
        /// DrawRequestStatus query string.
        /// </summary>
        private BalanceDrawRequestStatusDropDownList dropBanlanceDrawRequestStatus;
        private TextBox txtUserName;
        private IButton btnQueryBalanceDrawRequest;
        /// <summary>
        /// Read from the query string and used only by the first-request user lookup; 0 when the
        /// value is absent or unparseable.
        /// </summary>
        private int userId;

        protected override void AttachChildControls()
        {
            this.userId = Globals.SafeInt(base.Page.Request.QueryString["userId"], 0);
            this.grdBalanceDrawRequest = (CustomGridView) this.FindControl("grdBalanceDrawRequest");
            this.pager = (ASPNET.WebControls.Pager) this.FindControl("pager");
            this.litUser = (Literal) this.FindControl("litUser");
            this.calendarStart = (WebCalendar) this.FindControl("calendarStart");
            this.calendarEnd = (WebCalendar) this.FindControl("calendarEnd");
            this.dropBanlanceDrawRequestStatus = (BalanceDrawRequestStatusDropDownList) this.FindControl("dropBanlanceDrawRequestStatus");
            this.txtUserName = (TextBox) this.FindControl("txtUserName");
            this.btnQueryBalanceDrawRequest = ButtonManager.Create(this.FindControl("btnQueryBalanceDrawRequest"));
            // Handlers are attached on every request, postbacks included, because ASP.NET
            // recreates the control each time and raises click, row command and page change events
            // only to handlers present at that point.
            this.btnQueryBalanceDrawRequest.Click += new System.EventHandler(this.btnQueryBalanceDrawRequest_Click);
            this.grdBalanceDrawRequest.RowCommand += new System.Web.UI.WebControls.GridViewCommandEventHandler(this.grdBalanceDrawRequest_RowCommand);
            this.pager.IndexChanged += new System.EventHandler(this.pager_IndexChanged);
            if (!base.Page.IsPostBack)
            {
                // Declared once and reused in the member branch to hold the member rank.
                UserRankInfo agentialRank;
                // An unknown id falls back to the anonymous user; the name box and label are
                // filled only when the user is an agent or a member.
                User user = Users.GetUser(this.userId, false) ?? Users.GetAnonymousUser();
                if (user.IsAgent)
                {
                    // The name box doubles as the user filter, so the first load lists only this
                    // user's requests.
                    this.txtUserName.Text = user.Username;
                    agentialRank = AgentManager.GetAgentialRank(user.UserRank.Value);
                    if (agentialRank != null)
                    {
                        this.litUser.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username)) + "(" + agentialRank.Name.ToString() + ")";
                    }
                    else
                    {
                        this.litUser.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username));
                    }
                }
                else if (user.IsMember)
                {
                    this.txtUserName.Text = user.Username;
                    agentialRank = MemberManager.GetMemberRank(user.UserRank.Value);
                    if (agentialRank != null)
                    {
                        this.litUser.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username)) + "(" + agentialRank.Name.ToString() + ")";
                    }
                    else
                    {
                        this.litUser.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username));
                    }
                }
                // When a status filter arrives in the query string the date range is left empty,
                // so requests of that status from any date are shown.
                bool statusFromQuery = false;
                // An empty DrawRequestStatus value counts as absent, so the dates then get the
                // month default.
                if (!string.IsNullOrEmpty(base.Page.Request.QueryString["DrawRequestStatus"]))
                {
                    // A non-numeric status becomes 0 before the cast to BalanceDrawRequestStatus.
                    this.dropBanlanceDrawRequestStatus.SelectedValue = (BalanceDrawRequestStatus) Globals.SafeInt(base.Page.Request.QueryString["DrawRequestStatus"], 0);
                    statusFromQuery = true;
                }
                if (!statusFromQuery)
                {
                    // Start is today minus (Day - 1) days, e.g. on the 1st nothing is subtracted
                    // and the range starts now; both ends keep the current time of day.
                    this.calendarStart.SelectedDate = new System.DateTime?(System.DateTime.Now.AddDays(-(System.DateTime.Now.Day - 1)));
                    this.calendarEnd.SelectedDate = new System.DateTime?(System.DateTime.Now);
                }
                // Loads the first page using the filters just set.
                this.GetBalanceDrawRequest();
            }
        }

        /// <summary>
        /// Handles UnLineReCharge (complete the draw) and RefuseRequest (decline it); any other
        /// command name falls through both checks and does nothing.
        /// </summary>
        private void grdBalanceDrawRequest_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The row is found through the button's naming container, and the request id through
            // the grid's data keys for that row.
            int rowIndex = ((GridViewRow) ((Control) e.CommandSource).NamingContainer).RowIndex;
            if (e.CommandName == "UnLineReCharge")
            {
                // The data key must hold a boxed long; any other type makes this unboxing cast
                // throw.
                long requestId = (long) this.grdBalanceDrawRequest.DataKeys[rowIndex].Value;
                // The request is fetched by the id from the row's data key, and its status is
                // checked before any change.
                BalanceDrawRequestInfo balanceDrawRequest = Accounts.GetBalanceDrawRequest(requestId);
                // The status is reloaded from storage rather than trusted from the grid, so a
                // request already handled elsewhere is rejected here.
                if (balanceDrawRequest.RequestStatus != BalanceDrawRequestStatus.Dealing)
                {
                    // The message text comes from the BalanceDrawRequest global resource file; the
                    // list is not reloaded in this branch.
                    this.ShowMsg((string) System.Web.HttpContext.GetGlobalResourceObject("BalanceDrawRequest", "IDS_Message_DealRequest_NotDealing"), false, true);
                }
                else
                {
                    // Only a request still in Dealing moves on, to DrawFinished here or
                    // AuditDecline below; the list is rebound only on success.
                    balanceDrawRequest.RequestStatus = BalanceDrawRequestStatus.DrawFinished;
                    // The new status exists only on the in-memory object until
                    // DealBalanceDrawRequest stores it; when that returns false the grid is left
                    // unbound and an error is shown.
                    if (Accounts.DealBalanceDrawRequest(balanceDrawRequest))
                    {
                        this.GetBalanceDrawRequest();
                    }
                    else
                    {
                        this.ShowMsg((string) System.Web.HttpContext.GetGlobalResourceObject("BalanceDrawRequest", "IDS_ErrorMessage_DealRequest_UnKnowError"), false);
                    }
                }
            }
            // This is a separate if rather than else-if; the two command names cannot both match,
            // so at most one branch runs.
            if (e.CommandName == "RefuseRequest")
            {
                // Same row-to-id lookup as the complete branch, so the data key must again be a
                // boxed long.
                long requestId = (long) this.grdBalanceDrawRequest.DataKeys[rowIndex].Value;
                BalanceDrawRequestInfo balanceDrawRequest = Accounts.GetBalanceDrawRequest(requestId);
                if (balanceDrawRequest.RequestStatus != BalanceDrawRequestStatus.Dealing)
                {
                    this.ShowMsg((string) System.Web.HttpContext.GetGlobalResourceObject("BalanceDrawRequest", "IDS_Message_DealRequest_NotDealing"), false, true);
                }
                else
                {
                    // Declining follows the same Dealing-only rule, setting AuditDecline instead
                    // of DrawFinished.
                    balanceDrawRequest.RequestStatus = BalanceDrawRequestStatus.AuditDecline;
                    if (Accounts.DealBalanceDrawRequest(balanceDrawRequest))
                    {
                        this.GetBalanceDrawRequest();
                    }
                    else
                    {
                        this.ShowMsg((string) System.Web.HttpContext.GetGlobalResourceObject("BalanceDrawRequest", "IDS_ErrorMessage_DealRequest_UnKnowError"), false);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the current filters and only the page index changes.
        /// </summary>
        private void pager_IndexChanged(object sender, System.EventArgs e)
        {
            this.GetBalanceDrawRequest();
        }

        private void btnQueryBalanceDrawRequest_Click(object sender, System.EventArgs e)
        {
            // The label now shows the typed name with no rank, since no user lookup runs on
            // search.
            this.litUser.Text = Globals.HtmlEncode(this.txtUserName.Text);
            // Reset to page 0 so an index left over from an earlier, longer result cannot point
            // past the new results.
            this.pager.PageIndex = 0;
            this.GetBalanceDrawRequest();
        }

        /// <summary>
        /// Reads every filter straight from the controls, so AttachChildControls must have run
        /// first; empty calendars pass null dates, leaving that end of the range open.
        /// </summary>
        public void GetBalanceDrawRequest()
        {
            Lanvoza.Customers.Components.BalanceDrawRequestQuery query = new Lanvoza.Customers.Components.BalanceDrawRequestQuery();
            query.FromDate = this.calendarStart.SelectedDate;
            query.ToDate = this.calendarEnd.SelectedDate;
            query.UserName = this.txtUserName.Text;
            // The selected status is sent as DealResult, the query's status filter.
            query.DealResult = this.dropBanlanceDrawRequestStatus.SelectedValue;
            query.Page.PageIndex = this.pager.PageIndex;
            DbQueryResult balanceDrawRequests = Accounts.GetBalanceDrawRequests(query);
            this.grdBalanceDrawRequest.DataSource = balanceDrawRequests.Data;
            this.grdBalanceDrawRequest.DataBind();
            this.pager.TotalRecords = balanceDrawRequests.TotalRecords;
            // The page size is taken from the query's own default, so the pager's page count
            // matches the size the backend paged with.
            this.pager.PageSize = query.Page.PageSize;
        }
    }
}
