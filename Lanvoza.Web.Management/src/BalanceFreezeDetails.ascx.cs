/*
 * Shows a paged admin list of balance freeze records, filtered by date range and user name.
 * AttachChildControls finds the template controls and wires the search button and pager. On the
 * first request it also fills the name box and label from the userId query string, sets the
 * current month as the date range, and loads the list. A search click and a page change both go
 * through GetBalanceFreezeDetails. That method builds the query from the current control values
 * and rebinds grid and pager.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.Customers.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [PrivilegeCheck(Privilege.BalanceFreezeDetails), ParseChildren(true)]
    public class BalanceFreezeDetails : AdminFramedTemplatedWebControl
    {
        private WebCalendar calendarStart;
        private WebCalendar calendarEnd;
        private TextBox txtUserName;
        private IButton btnQueryBalanceFreeze;
        private CustomGridView grdBalanceFreezeDetails;
        private ASPNET.WebControls.Pager pager;
        private Literal litUser;
        private int userId;

        protected override void AttachChildControls()
        {
            // Absent or non-numeric userId becomes 0; only the first-request lookup reads it.
            this.userId = Globals.SafeInt(base.Page.Request.QueryString["userId"], 0);
            this.calendarStart = (WebCalendar) this.FindControl("calendarStart");
            this.calendarEnd = (WebCalendar) this.FindControl("calendarEnd");
            this.txtUserName = (TextBox) this.FindControl("txtUserName");
            this.btnQueryBalanceFreeze = ButtonManager.Create(this.FindControl("btnQueryBalanceFreeze"));
            this.grdBalanceFreezeDetails = (CustomGridView) this.FindControl("grdBalanceFreezeDetails");
            this.pager = (ASPNET.WebControls.Pager) this.FindControl("pager");
            this.litUser = (Literal) this.FindControl("litUser");
            this.btnQueryBalanceFreeze.Click += new System.EventHandler(this.btnQueryBalanceFreeze_Click);
            this.pager.IndexChanged += new System.EventHandler(this.pager_IndexChanged);
            if (!base.Page.IsPostBack)
            {
                // An unknown id falls back to the anonymous user; only an agent or member fills
                // the name box and label.
                User user = Users.GetUser(this.userId, false) ?? Users.GetAnonymousUser();
                if (user.IsAgent)
                {
                    // Setting the name box also sets the filter, so the first load shows only this
                    // user's records.
                    this.txtUserName.Text = user.Username;
                    UserRankInfo agentialRank = AgentManager.GetAgentialRank(user.UserRank.Value);
                    if (agentialRank != null)
                    {
                        this.litUser.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username)) + "(" + agentialRank.Name.ToString() + ")";
                    }
                    else
                    {
                        this.litUser.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username));
                    }
                }
                // A plain if, not else-if: a user flagged as both agent and member ends with the
                // member rank label.
                if (user.IsMember)
                {
                    this.txtUserName.Text = user.Username;
                    UserRankInfo memberRank = MemberManager.GetMemberRank(user.UserRank.Value);
                    if (memberRank != null)
                    {
                        this.litUser.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username)) + "(" + memberRank.Name.ToString() + ")";
                    }
                    else
                    {
                        this.litUser.Text = Globals.HtmlEncode(Globals.HtmlDecode(user.Username));
                    }
                }
                // Default range is the first day of the current month up to now.
                this.calendarStart.SelectedDate = new System.DateTime?(System.DateTime.Now.AddDays(-(System.DateTime.Now.Day - 1)));
                // The end date is the current moment, so records later today are outside the
                // default range.
                this.calendarEnd.SelectedDate = new System.DateTime?(System.DateTime.Now);
                // First load uses the defaults just set.
                this.GetBalanceFreezeDetails();
            }
        }

        /// <summary>
        /// Reloads with the same filters; only the page index has changed.
        /// </summary>
        private void pager_IndexChanged(object sender, System.EventArgs e)
        {
            this.GetBalanceFreezeDetails();
        }

        private void btnQueryBalanceFreeze_Click(object sender, System.EventArgs e)
        {
            // The label then shows the typed name without a rank, since no user lookup is done on
            // search.
            this.litUser.Text = Globals.HtmlEncode(this.txtUserName.Text);
            // Back to page 0 so a stale page index cannot overshoot the new result count.
            this.pager.PageIndex = 0;
            this.GetBalanceFreezeDetails();
        }

        /// <summary>
        /// Reads the filters straight from the controls, so the controls must be attached first; an
        /// empty calendar gives a null date and leaves that end open.
        /// </summary>
        public void GetBalanceFreezeDetails()
        {
            Lanvoza.Customers.Components.BalanceFreezeDetailQuery query = new Lanvoza.Customers.Components.BalanceFreezeDetailQuery();
            query.FromDate = this.calendarStart.SelectedDate;
            query.ToDate = this.calendarEnd.SelectedDate;
            // The typed name is passed untrimmed and unencoded.
            query.UserName = this.txtUserName.Text;
            query.Page.PageIndex = this.pager.PageIndex;
            DbQueryResult balanceFreezeDetails = Accounts.GetBalanceFreezeDetails(query);
            this.grdBalanceFreezeDetails.DataSource = balanceFreezeDetails.Data;
            this.grdBalanceFreezeDetails.DataBind();
            this.pager.TotalRecords = balanceFreezeDetails.TotalRecords;
            // Page size follows the query's default, keeping the pager in step with how the
            // backend paged.
            this.pager.PageSize = query.Page.PageSize;
        }
    }
}
