/*
 * Shows a paged grid of balance transactions filtered by date range, trade type and username. On
 * first load it reads userId from the query string only to prefill the username box and a heading
 * with the user's rank. It then sets the dates to run from the start of this month to now, and
 * binds. The query button and the pager both rebind through GetBalanceDetails, which reads every
 * filter straight from the controls; the button also returns to the first page.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.Customers.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [PrivilegeCheck(Privilege.BalanceDetails), ParseChildren(true)]
    public class BalanceDetails : AdminFramedTemplatedWebControl
    {
        private CustomGridView grdBalanceDetails;
        private ASPNET.WebControls.Pager pager;
        private Literal litUser;
        private WebCalendar calendarStart;
        private WebCalendar calendarEnd;
        private TradeTypeDropDownList dropTradeType;
        private TextBox txtUserName;
        private IButton btnQueryBalanceDetails;
        private int userId;

        protected override void AttachChildControls()
        {
            // A missing or non-numeric userId becomes 0.
            this.userId = Globals.SafeInt(base.Page.Request.QueryString["userId"], 0);
            this.grdBalanceDetails = (CustomGridView) this.FindControl("grdBalanceDetails");
            this.pager = (ASPNET.WebControls.Pager) this.FindControl("pager");
            this.litUser = (Literal) this.FindControl("litUser");
            this.calendarStart = (WebCalendar) this.FindControl("calendarStart");
            this.calendarEnd = (WebCalendar) this.FindControl("calendarEnd");
            this.dropTradeType = (TradeTypeDropDownList) this.FindControl("dropTradeType");
            this.txtUserName = (TextBox) this.FindControl("txtUserName");
            this.btnQueryBalanceDetails = ButtonManager.Create(this.FindControl("btnQueryBalanceDetails"));
            this.btnQueryBalanceDetails.Click += new System.EventHandler(this.btnQueryBalanceDetails_Click);
            // Event handlers are not kept between requests, so both are attached on every request
            // before the postback events fire.
            this.pager.IndexChanged += new System.EventHandler(this.pager_IndexChanged);
            if (!base.Page.IsPostBack)
            {
                // An unknown id falls back to the anonymous user. A user that is neither agent nor
                // member leaves the name box and heading empty.
                User user = Users.GetUser(this.userId, false) ?? Users.GetAnonymousUser();
                if (user.IsAgent)
                {
                    this.txtUserName.Text = user.Username;
                    // Agents and members look up their rank in separate managers, and when no rank
                    // is found the heading shows the name alone.
                    UserRankInfo agentialRank = AgentManager.GetAgentialRank(user.UserRank.Value);
                    if (agentialRank != null)
                    {
                        // Decoding before encoding keeps a name that already holds HTML entities
                        // from being encoded twice.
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
                // Subtracting Day - 1 days lands on the first of the month at the current time of
                // day; on the 15th, going back 14 days gives the 1st.
                this.calendarStart.SelectedDate = new System.DateTime?(System.DateTime.Now.AddDays(-(System.DateTime.Now.Day - 1)));
                this.calendarEnd.SelectedDate = new System.DateTime?(System.DateTime.Now);
                this.GetBalanceDetails();
            }
        }

        private void pager_IndexChanged(object sender, System.EventArgs e)
        {
            this.GetBalanceDetails();
        }

        private void btnQueryBalanceDetails_Click(object sender, System.EventArgs e)
        {
            // The heading now shows the typed name without a rank, because no user lookup is done
            // here.
            this.litUser.Text = Globals.HtmlEncode(this.txtUserName.Text);
            this.pager.PageIndex = 0;
            this.GetBalanceDetails();
        }

        private void GetBalanceDetails()
        {
            Lanvoza.Customers.Components.BalanceDetailQuery query = new Lanvoza.Customers.Components.BalanceDetailQuery();
            query.FromDate = this.calendarStart.SelectedDate;
            query.ToDate = this.calendarEnd.SelectedDate;
            query.TradeType = this.dropTradeType.SelectedValue;
            // Results are filtered by the name in the box, not by userId.
            query.UserName = this.txtUserName.Text;
            query.Page.PageIndex = this.pager.PageIndex;
            DbQueryResult balanceDetails = Accounts.GetBalanceDetails(query);
            this.grdBalanceDetails.DataSource = balanceDetails.Data;
            this.grdBalanceDetails.DataBind();
            this.pager.TotalRecords = balanceDetails.TotalRecords;
            // The page size comes from the query's default, and the pager is synced to it so its
            // page count matches the rows returned.
            this.pager.PageSize = query.Page.PageSize;
        }
    }
}
