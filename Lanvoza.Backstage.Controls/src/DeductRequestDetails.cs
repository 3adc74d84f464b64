/*
 * Lists dividend deduction records for one user, paged and optionally bounded by a date range.
 * AttachChildControls reads userId from the query string once per request into a field and looks
 * up the skin's controls. It also wires the query button and pager. The first load, pager changes
 * and query clicks all call BindDeduct, which builds the query from the calendars and pager and
 * rebinds the grid and paging displays.
 */
using Lanvoza.SystemServices;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Backstage.Controls
{
	public class DeductRequestDetails : AdminFramedTemplatedWebControl
	{
		private Lanvoza.Web.Controls.CustomGridView grdDeductDetails;

		private ASPNET.WebControls.Pager pager;

		private Lanvoza.Web.Controls.CurrentPage currentPage;

		private Literal litUser;

		private Lanvoza.Web.Controls.Calendar calendarStart;

		private Lanvoza.Web.Controls.Calendar calendarEnd;

		private Lanvoza.Web.Controls.IButton btnQueryDeductDetails;

		private int userId;

		protected override void AttachChildControls()
		{
			// Stored for BindDeduct; a missing or non-numeric id gives 0, and the list is still
			// queried with that value.
			this.userId = Globals.SafeInt(this.Page.Request.QueryString["userId"], 0);
			this.grdDeductDetails = (Lanvoza.Web.Controls.CustomGridView)this.FindControl("grdDeductDetails");
			this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
			this.currentPage = (Lanvoza.Web.Controls.CurrentPage)this.FindControl("currentPage");
			this.litUser = (Literal)this.FindControl("litUser");
			this.calendarStart = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarStart");
			this.calendarEnd = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarEnd");
			this.btnQueryDeductDetails = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnQueryDeductDetails"));
			this.btnQueryDeductDetails.Click += new EventHandler(this.btnQueryDeductDetails_Click);
			this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
			// No default dates are set, so the first load lists records without calendar bounds.
			if (!this.Page.IsPostBack)
			{
				this.BindDeduct();
			}
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			this.BindDeduct();
		}

		private void btnQueryDeductDetails_Click(object sender, EventArgs e)
		{
			// Goes back to the first page because a changed date range can reduce the number of
			// pages.
			this.pager.PageIndex = 0;
			this.BindDeduct();
		}

		private void BindDeduct()
		{
			Lanvoza.Common.DeductRequestQuery deductRequestQuery = new Lanvoza.Common.DeductRequestQuery();
			deductRequestQuery.Page.PageIndex = this.pager.PageIndex;
			// The type is fixed to Dividend, so only that kind of deduction is listed.
			deductRequestQuery.DeductType = Lanvoza.Common.DeductRequestType.Dividend;
			// Each bound is copied only when a date is picked; an empty calendar leaves that side
			// of the range at the query's default.
			if (this.calendarStart.SelectedDate.HasValue)
			{
				deductRequestQuery.FromDate = new DateTime?(this.calendarStart.SelectedDate.Value);
			}
			if (this.calendarEnd.SelectedDate.HasValue)
			{
				deductRequestQuery.ToDate = new DateTime?(this.calendarEnd.SelectedDate.Value);
			}
			RecordTable takePercentageRecords = Lanvoza.Common.Member.GetTakePercentageRecords(this.userId, deductRequestQuery);
			this.grdDeductDetails.DataSource = takePercentageRecords.Items;
			this.grdDeductDetails.DataBind();
			// Both displays get the same total before the pager calculates the page count.
			this.pager.TotalRecords = (this.currentPage.TotalRecords = takePercentageRecords.TotalRecords);
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
		}
	}
}
