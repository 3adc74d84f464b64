/*
 * Admin report with two tab panels. One is a paged, sortable grid of user counts keyed by region;
 * the other is a grid of users added per month for a year chosen in a drop-down. Controls are
 * found through the tab container and then inside the panel that holds each one. On first load
 * both grids are bound; afterwards the pager and grid-sort events rebind only the first grid, and
 * the query button rebinds only the monthly grid. Rows whose region key is 0 show a resource text
 * for other regions.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using AjaxControlToolkit;
using System.Data;

namespace Lanvoza.Backstage.Controls
{
    public class UserStatistics : AdminFramedTemplatedWebControl
    {
        private AjaxControlToolkit.TabContainer tabContainerUserTotalControl;
        private AjaxControlToolkit.TabPanel tabpanelUserTotal;
        private CustomGridView grdUserStatistics;
        private Pager pager;
        private CurrentPage currentPage;
        private AjaxControlToolkit.TabPanel tabpanelUserTotalAdd;
        private YearDropDownList dropMonthForYaer;
        private Button btnQueryUserAdd;
        private GridView grdMonthUserAdd;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-UserStatistics.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
           // Each lookup goes through the tab container and then through the panel that holds the
           // control. A control moved to another panel in the skin has to be looked up through
           // that panel.
           tabContainerUserTotalControl = (TabContainer)this.FindControl("tabContainerUserTotalControl");
            tabpanelUserTotal = (TabPanel)tabContainerUserTotalControl.FindControl("tabpanelUserTotal");
            grdUserStatistics = (CustomGridView)tabpanelUserTotal.FindControl("grdUserStatistics");
            pager = (Pager)tabpanelUserTotal.FindControl("pager");
            currentPage = (CurrentPage)tabpanelUserTotal.FindControl("currentPage");
            tabpanelUserTotalAdd = (TabPanel)tabContainerUserTotalControl.FindControl("tabpanelUserTotalAdd");
            dropMonthForYaer = (YearDropDownList)tabpanelUserTotalAdd.FindControl("dropMonthForYaer");
            btnQueryUserAdd = (Button)tabpanelUserTotalAdd.FindControl("btnQueryUserAdd");
            grdMonthUserAdd = (GridView)tabpanelUserTotalAdd.FindControl("grdMonthUserAdd");

            // RowDataBound is wired before the first bind below, so the region relabeling applies
            // from the first load onward.
            grdUserStatistics.RowDataBound += new GridViewRowEventHandler(grdUserStatistics_RowDataBound);

            pager.IndexChanged += new EventHandler(pager_IndexChanged);
            grdUserStatistics.ReBindData += new CustomGridView.ReBindDataEventHandler(grdUserStatistics_ReBindData);
            btnQueryUserAdd.Click += new EventHandler(btnQueryUserAdd_Click);

            // Both grids are bound only on first load. Later requests rebind just the grid whose
            // event fired.
            if (!Page.IsPostBack)
            {
                BindUserStatistics();
                BindMonthAddUser();
            }
        }

        /// <summary>
        /// Only data rows have a DataKeys entry, which is why header and footer rows are skipped.
        /// </summary>
        private void grdUserStatistics_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // A key that SafeInt turns into 0 gets the other-regions text. Rows with any other
                // key keep the name bound by the skin, and a row without a lblReionName label is
                // left as it is.
                int regionId =Globals.SafeInt(grdUserStatistics.DataKeys[e.Row.RowIndex].Value.ToString(),0);
                Label lblRegion = (Label)e.Row.FindControl("lblReionName");
                if (regionId == 0)
                {
                    if ((lblRegion != null))
                    {
                        lblRegion.Text = (string)HttpContext.GetGlobalResourceObject("UserStatistics", "IDS_Message_OtherRegionName");
                    }
                }
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            BindUserStatistics();
        }

        private void grdUserStatistics_ReBindData(object sender)
        {
            BindUserStatistics();
        }

        private void btnQueryUserAdd_Click(object sender, EventArgs e)
        {
            BindMonthAddUser();
        }

        /// <summary>
        /// A fresh Pagination is built on each call. Unlike the order report, the page size comes
        /// from the pager itself rather than from a search query.
        /// </summary>
        private void BindUserStatistics()
        {

            int totalRecords = 0;
            Pagination page = new Pagination();
            page.PageIndex = pager.PageIndex;
            page.PageSize = pager.PageSize;
            page.SortBy = grdUserStatistics.SortOrderBy;
            page.SortOrder = grdUserStatistics.SortOrder;
            // totalRecords is filled through the out parameter and then passed to both paging
            // controls.
            grdUserStatistics.DataSource = SalesManager.GetUserStatistics(page,out totalRecords);
            grdUserStatistics.DataBind();
            pager.TotalRecords = currentPage.TotalRecords = totalRecords;
            // The page count is computed after the pager's total has been set from this call's
            // result.
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
        }

        /// <summary>
        /// The selected year string from the drop-down is passed as is. This grid has no pager or
        /// sorting, so each bind shows the whole result.
        /// </summary>
        private void BindMonthAddUser()
        {
            grdMonthUserAdd.DataSource = SalesManager.GetMonthUserAdd(this.dropMonthForYaer.SelectedValue);
            grdMonthUserAdd.DataBind();
        }
    }
}
