/*
 * Shows the operation log as a filtered, sorted and paged grid, and deletes entries one at a time,
 * by checked rows, or all at once. BindLogs is the single path that loads data: it builds an
 * OperationLogQuery from the pager, the grid's sort, the two optional dates and the selected user
 * name. It then binds one page and updates the pager's totals. Query, paging, grid rebinding and
 * every delete all end by calling it.
 */
namespace Lanvoza.Web.Management
{
    using ASPNET.WebControls;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true), AdministerCheck(true)]
    public class ManageLogs : AdminFramedTemplatedWebControl
    {
        private LogsUserNameDropDownList dropOperationUserNames;
        private WebCalendar calenderFromDate;
        private WebCalendar calenderToDate;
        private CustomGridView grdManageLogs;
        private IButton btnQueryLogs;
        private LinkButton lkbDeleteAll;
        private LinkButton lkbDeleteCheck;
        private Pager pager;

        protected override void AttachChildControls()
        {
            this.grdManageLogs = (CustomGridView)this.FindControl("grdManageLogs");
            this.pager = (Pager)this.FindControl("pager");
            this.lkbDeleteCheck = (LinkButton)this.FindControl("lkbDeleteCheck");
            this.calenderFromDate = (WebCalendar)this.FindControl("calenderFromDate");
            this.calenderToDate = (WebCalendar)this.FindControl("calenderToDate");
            this.dropOperationUserNames = (LogsUserNameDropDownList)this.FindControl("dropOperationUserNames");
            this.btnQueryLogs = ButtonManager.Create(this.FindControl("btnQueryLogs"));
            this.lkbDeleteAll = (LinkButton)this.FindControl("lkbDeleteAll");
            this.grdManageLogs.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdManageLogs_ReBindData);
            this.grdManageLogs.RowDeleting += new GridViewDeleteEventHandler(this.grdManageLogs_RowDeleting);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.btnQueryLogs.Click += new EventHandler(this.btnQueryLogs_Click);
            this.lkbDeleteCheck.Click += new EventHandler(this.lkbDeleteCheck_Click);
            this.lkbDeleteAll.Click += new EventHandler(this.lkbDeleteAll_Click);
            // The user-name list is filled only on the first request; on postbacks its selection
            // comes back from view state and feeds the user-name filter in BindLogs.
            if (!base.Page.IsPostBack)
            {
                this.dropOperationUserNames.DataBind();
                this.BindLogs();
            }
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }

        private void lkbDeleteAll_Click(object sender, EventArgs e)
        {
            // Deletes every entry without a confirmation step or a result check, then rebinds and
            // always reports success.
            EventLogs.DeleteAllLog();
            this.BindLogs();
            this.ShowMsg("删除成功", true);
        }

        private void grdManageLogs_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Log ids are 64-bit, so the data key is unboxed as long; unboxing it as int would
            // throw InvalidCastException.
            long logId = (long)this.grdManageLogs.DataKeys[e.RowIndex].Value;
            if (EventLogs.DeleteLog(logId))
            {
                this.BindLogs();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageLogs", "IDS_Message_DeleteManageLog_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageLogs", "IDS_ErrorMessage_DeleteManageLog_UnKnowError"), false);
            }
        }

        private void lkbDeleteCheck_Click(object sender, EventArgs e)
        {
            IList<long> logIds = new List<long>();
            CheckBox checkboxCol;
            int checkedCount = 0;
            int deletedCount = 0;
            // Ids are collected first and deleted in one DeleteLogs call; every grid row must
            // contain checkboxCol.
            foreach (GridViewRow row in this.grdManageLogs.Rows)
            {
                checkboxCol = (CheckBox)row.FindControl("checkboxCol");
                if (checkboxCol.Checked)
                {
                    checkedCount++;
                    logIds.Add((long)this.grdManageLogs.DataKeys[row.RowIndex].Value);
                }
            }
            if (checkedCount == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ManageLogs", "IDS_ErrorMessage_No_Check"), false, true);
            }
            else
            {
                deletedCount = EventLogs.DeleteLogs(logIds);
                this.BindLogs();
                // The message is formatted with the count that DeleteLogs returns, which can be
                // lower than the number of rows checked.
                this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("ManageLogs", "IDS_Message_DeleteCheck_Success"), deletedCount), true);
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindLogs();
        }

        private void btnQueryLogs_Click(object sender, EventArgs e)
        {
            // A new filter starts from the first page; without this reset, a page index beyond the
            // filtered result could show an empty grid.
            this.pager.PageIndex = 0;
            this.BindLogs();
        }

        private void grdManageLogs_ReBindData(object sender)
        {
            this.BindLogs();
        }

        public void BindLogs()
        {
            // Page size comes from site settings and sorting from the grid's current sort field
            // and direction, so paging and sorting both go through this query.
            OperationLogQuery query = new OperationLogQuery {
                Page = { PageIndex = this.pager.PageIndex, PageSize = HiContext.Current.SiteSettings.PageSize, SortBy = this.grdManageLogs.SortOrderBy, SortOrder = this.grdManageLogs.SortOrder }
            };
            DateTime? selectedDate = this.calenderFromDate.SelectedDate;
            // Each date bound is set only when its calendar has a selection, leaving that side of
            // the range open otherwise.
            if (selectedDate.HasValue)
            {
                query.FromDate = this.calenderFromDate.SelectedDate.Value;
            }
            selectedDate = this.calenderToDate.SelectedDate;
            if (selectedDate.HasValue)
            {
                query.ToDate = this.calenderToDate.SelectedDate.Value;
            }
            query.OperationUserName = this.dropOperationUserNames.SelectedValue.Trim();
            DbQueryResult logs = EventLogs.GetLogs(query);
            this.grdManageLogs.DataSource = logs.Data;
            this.grdManageLogs.DataBind();
            this.pager.PageSize = HiContext.Current.SiteSettings.PageSize;
            // The pager gets the total of the filtered query, not just the rows on this page, so
            // it can work out the page count.
            this.pager.TotalRecords = logs.TotalRecords;
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }
    }
}
