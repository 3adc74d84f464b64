/*
 * Shows operation log entries in a paged, sortable grid that can be filtered by a date range and
 * an operator user name, and lets an administrator delete one entry or all checked entries. Child
 * controls are looked up by ID from the skin in AttachChildControls, and the event handlers are
 * wired there, so that method has to run before any handler fires. Paging, searching, deleting and
 * grid rebind requests all end in BindLogs. BindLogs builds a query from the pager, the grid's
 * sort state, the two calendars and the user dropdown. It then refreshes the grid, the pager and
 * the current-page display from the result.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
namespace Lanvoza.Backstage.Controls
{
	[System.Web.UI.ParseChildren(true), PrivilegeCheck(Resource.File_Manager)]
	public class ManageLogs : AdminFramedTemplatedWebControl
	{
		private Lanvoza.Web.Controls.CustomGridView grdManageLogs;
		private Lanvoza.Web.Controls.CurrentPage currentPage;
		private ASPNET.WebControls.Pager pager;
		private System.Web.UI.WebControls.LinkButton lkbDeleteCheck;
		private Lanvoza.Web.Controls.Calendar calenderFromDate;
		private Lanvoza.Web.Controls.Calendar calenderToDate;
		private LogsUserNameDropDownList dropOperationUserNames;
		private Lanvoza.Web.Controls.IButton btnQueryLogs;

		protected override void OnInit(System.EventArgs e)
		{
			// With no SkinName set, the built-in log skin is used; a configured SkinName replaces
			// it entirely.
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "Admin/Shop/Skin-ManageLogs.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.grdManageLogs = (Lanvoza.Web.Controls.CustomGridView)this.FindControl("grdManageLogs");
			this.currentPage = (Lanvoza.Web.Controls.CurrentPage)this.FindControl("currentPage");
			this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
			this.lkbDeleteCheck = (System.Web.UI.WebControls.LinkButton)this.FindControl("lkbDeleteCheck");
			this.calenderFromDate = (Lanvoza.Web.Controls.Calendar)this.FindControl("calenderFromDate");
			this.calenderToDate = (Lanvoza.Web.Controls.Calendar)this.FindControl("calenderToDate");
			this.dropOperationUserNames = (LogsUserNameDropDownList)this.FindControl("dropOperationUserNames");
			this.btnQueryLogs = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnQueryLogs"));
			this.grdManageLogs.ReBindData += new Lanvoza.Web.Controls.CustomGridView.ReBindDataEventHandler(this.grdManageLogs_ReBindData);
			this.grdManageLogs.RowDeleting += new System.Web.UI.WebControls.GridViewDeleteEventHandler(this.grdManageLogs_RowDeleting);
			this.pager.IndexChanged += new System.EventHandler(this.pager_IndexChanged);
			this.btnQueryLogs.Click += new System.EventHandler(this.btnQueryLogs_Click);
			this.lkbDeleteCheck.Click += new System.EventHandler(this.lkbDeleteCheck_Click);
			// On the first request only, the grid is filled here; postbacks keep the previously
			// rendered grid and rebind only through the handlers below.
			if (!this.Page.IsPostBack)
			{
				// The user dropdown is bound before BindLogs because BindLogs reads its
				// SelectedValue as a filter.
				this.dropOperationUserNames.DataBind();
				this.BindLogs();
			}
			// Registered on every request, including postbacks where BindLogs does not run, so the
			// checkbox column's client script is always present.
			Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
		}

		private void grdManageLogs_RowDeleting(object sender, System.Web.UI.WebControls.GridViewDeleteEventArgs e)
		{
			// The grid's data key is unboxed as a long, so the key bound by BindLogs must be a
			// boxed long or this cast throws InvalidCastException.
			long num = (long)this.grdManageLogs.DataKeys[e.RowIndex].Value;
			// The grid is rebound only when the delete succeeds; on failure the rows stay as
			// rendered and only the error message is shown.
			if (EventLogs.DeleteLog(num))
			{
				this.BindLogs();
				this.ShowMsg(HttpContext.GetGlobalResourceObject("ManageLogs", "IDS_Message_DeleteManageLog_Success") as string, true);
			}
			else
			{
				this.ShowMsg(HttpContext.GetGlobalResourceObject("ManageLogs", "IDS_ErrorMessage_DeleteManageLog_UnKnowError") as string, false);
			}
		}

		private void lkbDeleteCheck_Click(object sender, System.EventArgs e)
		{
			// Collects the data keys of checked rows; num counts checked rows, while num2 holds
			// the count that DeleteLogs reports.
			IList<long> list = new List<long>();
			int num = 0;
			int num2 = 0;
			foreach (GridViewRow gridViewRow in this.grdManageLogs.Rows)
			{
				CheckBox checkBox = (CheckBox)gridViewRow.FindControl("checkboxCol");
				if (checkBox.Checked)
				{
					num++;
					list.Add((long)this.grdManageLogs.DataKeys[gridViewRow.RowIndex].Value);
				}
			}
			// With nothing checked, DeleteLogs is not called at all.
			if (num == 0)
			{
				this.ShowMsg(HttpContext.GetGlobalResourceObject("ManageLogs", "IDS_ErrorMessage_No_Check") as string, false, true);
				return;
			}
			num2 = EventLogs.DeleteLogs(list);
			this.BindLogs();
			// The message reports DeleteLogs' own count: for example, with 3 rows checked and
			// DeleteLogs returning 3, the format placeholder receives 3.
			this.ShowMsg(string.Format(HttpContext.GetGlobalResourceObject("ManageLogs", "IDS_Message_DeleteCheck_Success") as string, num2), true);
		}

		private void pager_IndexChanged(object sender, System.EventArgs e)
		{
			this.BindLogs();
		}

		private void btnQueryLogs_Click(object sender, System.EventArgs e)
		{
			// A new search restarts at the first page, so a narrower filter does not leave the
			// pager beyond the last page of the new result.
			this.pager.PageIndex = 0;
			this.BindLogs();
		}

		private void grdManageLogs_ReBindData(object sender)
		{
			this.BindLogs();
		}

		public void BindLogs()
		{
			RecordSet<long, OperationLogEntry> recordSet = null;
			OperationLogQuery operationLogQuery = new OperationLogQuery();
			operationLogQuery.Page.PageIndex = this.pager.PageIndex;
			operationLogQuery.Page.SortBy = this.grdManageLogs.SortOrderBy;
			operationLogQuery.Page.SortOrder = this.grdManageLogs.SortOrder;
			// Unset calendar dates leave the query's own FromDate/ToDate defaults in place.
			if (this.calenderFromDate.SelectedDate.HasValue)
			{
				operationLogQuery.FromDate = this.calenderFromDate.SelectedDate.Value;
			}
			if (this.calenderToDate.SelectedDate.HasValue)
			{
				operationLogQuery.ToDate = this.calenderToDate.SelectedDate.Value;
			}
			// The selected user name is trimmed before it is used as the operator filter.
			operationLogQuery.OperationUserName = this.dropOperationUserNames.SelectedValue.Trim();
			recordSet = EventLogs.GetLogs(operationLogQuery);
			this.grdManageLogs.DataSource = recordSet.Items;
			this.grdManageLogs.DataBind();
			// One total feeds both the pager and the current-page display, and it is assigned
			// before CalculateTotalPages is called.
			this.pager.TotalRecords = (this.currentPage.TotalRecords = recordSet.TotalRecords);
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
			Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
		}
	}
}
