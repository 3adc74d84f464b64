/*
 * Lists deduction records for the user named by userId in the query string, one page at a time,
 * optionally bounded by start and end dates. First load, the query button and the pager all lead
 * into BindDeduct. BindDeduct builds a Deduct-type query from the current pager index and the
 * calendars, then rebinds the grid and the pager. The button resets to page 0, so a new date range
 * starts at its first page.
 */
namespace Lanvoza.Web.Management
{
    using Lanvoza.Customers.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [PrivilegeCheck(Privilege.AgentBalanceDrawRequest), ParseChildren(true)]
    public class DeductDetails : AdminFramedTemplatedWebControl
    {
        private CustomGridView grdDeductDetails;
        private ASPNET.WebControls.Pager pager;
        private WebCalendar calendarStart;
        private WebCalendar calendarEnd;
        private IButton btnQueryDeductDetails;
        private int userId;

        protected override void AttachChildControls()
        {
            // A missing or non-numeric userId becomes 0 and is passed to the lookup as it is.
            this.userId = Globals.SafeInt(base.Page.Request.QueryString["userId"], 0);
            this.grdDeductDetails = (CustomGridView) this.FindControl("grdDeductDetails");
            this.pager = (ASPNET.WebControls.Pager) this.FindControl("pager");
            this.calendarStart = (WebCalendar) this.FindControl("calendarStart");
            this.calendarEnd = (WebCalendar) this.FindControl("calendarEnd");
            this.btnQueryDeductDetails = ButtonManager.Create(this.FindControl("btnQueryDeductDetails"));
            this.btnQueryDeductDetails.Click += new System.EventHandler(this.btnQueryDeductDetails_Click);
            // Handlers are attached on every request so that postback events reach them.
            this.pager.IndexChanged += new System.EventHandler(this.pager_IndexChanged);
            if (!base.Page.IsPostBack)
            {
                this.BindDeduct();
            }
        }

        private void pager_IndexChanged(object sender, System.EventArgs e)
        {
            this.BindDeduct();
        }

        private void btnQueryDeductDetails_Click(object sender, System.EventArgs e)
        {
            this.pager.PageIndex = 0;
            this.BindDeduct();
        }

        private void BindDeduct()
        {
            Lanvoza.Customers.Components.DeductRequestQuery query = new Lanvoza.Customers.Components.DeductRequestQuery();
            query.Page.PageIndex = this.pager.PageIndex;
            // The Deduct type is what sets this list apart from DeductRequestDetails, which passes
            // Extraction and otherwise runs the same code.
            query.DeductType = DeductRequestType.Deduct;
            DbQueryResult takePercentageRecords;
            System.DateTime? selectedDate = this.calendarStart.SelectedDate;
            // An empty calendar leaves that end of the date range unset.
            if (selectedDate.HasValue)
            {
                query.FromDate = new System.DateTime?(this.calendarStart.SelectedDate.Value);
            }
            selectedDate = this.calendarEnd.SelectedDate;
            if (selectedDate.HasValue)
            {
                query.ToDate = new System.DateTime?(this.calendarEnd.SelectedDate.Value);
            }
            takePercentageRecords = Accounts.GetTakePercentageRecords(this.userId, query);
            this.grdDeductDetails.DataSource = takePercentageRecords.Data;
            this.grdDeductDetails.DataBind();
            this.pager.TotalRecords = takePercentageRecords.TotalRecords;
            // The page size is the query's default, copied to the pager so its page count fits the
            // results.
            this.pager.PageSize = query.Page.PageSize;
        }
    }
}
