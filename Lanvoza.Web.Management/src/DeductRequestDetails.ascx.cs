/*
 * Lists extraction records for the user given by userId in the query string, paged and optionally
 * limited by a date range. It mirrors DeductDetails: first load, the query button and the pager
 * all call BindDeduct. BindDeduct reads the pager index and both calendars, asks for Extraction
 * records, and rebinds the grid and the pager. No dates are preset, so the first load uses
 * whatever the calendars start with.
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
    public class DeductRequestDetails : AdminFramedTemplatedWebControl
    {
        private CustomGridView grdDeductDetails;
        private ASPNET.WebControls.Pager pager;
        private Literal litUser;
        private WebCalendar calendarStart;
        private WebCalendar calendarEnd;
        private IButton btnQueryDeductDetails;
        private int userId;

        protected override void AttachChildControls()
        {
            // A missing or non-numeric userId becomes 0.
            this.userId = Globals.SafeInt(base.Page.Request.QueryString["userId"], 0);
            this.grdDeductDetails = (CustomGridView) this.FindControl("grdDeductDetails");
            this.pager = (ASPNET.WebControls.Pager) this.FindControl("pager");
            this.litUser = (Literal) this.FindControl("litUser");
            this.calendarStart = (WebCalendar) this.FindControl("calendarStart");
            this.calendarEnd = (WebCalendar) this.FindControl("calendarEnd");
            this.btnQueryDeductDetails = ButtonManager.Create(this.FindControl("btnQueryDeductDetails"));
            this.btnQueryDeductDetails.Click += new System.EventHandler(this.btnQueryDeductDetails_Click);
            // These handlers are attached on every request, because handlers are not kept across
            // postbacks.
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
            // A new search restarts at the first page; otherwise the old page index could be kept
            // even when it lies past the new result count.
            this.pager.PageIndex = 0;
            this.BindDeduct();
        }

        private void BindDeduct()
        {
            Lanvoza.Customers.Components.DeductRequestQuery query = new Lanvoza.Customers.Components.DeductRequestQuery();
            query.Page.PageIndex = this.pager.PageIndex;
            // Extraction is the only difference from the query in DeductDetails.
            query.DeductType = DeductRequestType.Extraction;
            DbQueryResult takePercentageRecords;
            System.DateTime? selectedDate = this.calendarStart.SelectedDate;
            // Each date bound is set only when its calendar has a value, and that side of the
            // range stays open otherwise.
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
            // The pager takes its size from the query default and its total from the result, so it
            // can work out the page count.
            this.pager.PageSize = query.Page.PageSize;
        }
    }
}
