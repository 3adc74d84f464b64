/*
 * Admin report of orders per user, filtered by the sale statistics search control and shown in a
 * paged, sortable grid. On first load it replaces two label texts inside the search control with
 * this report's resource strings and binds once. Afterwards the search, pager and grid-sort events
 * each rebind through BindUserOrderStatistics. That method builds one query from the search
 * criteria, the pager position and the grid's sort state, then passes the returned record count to
 * the pager and the page-info control.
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
using System.Data;

namespace Lanvoza.Backstage.Controls
{
    public class UserOrderStatistics : AdminFramedTemplatedWebControl
    {
        private SaleStatisticsSearch saleStatistics;
        private CustomGridView grdUserOrderStatistics;
        private Pager pager;
        private CurrentPage currentPage;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-UserOrderStatistics.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            saleStatistics = (SaleStatisticsSearch)this.FindControl("saleStatistics");
            grdUserOrderStatistics = (CustomGridView)this.FindControl("grdUserOrderStatistics");
            pager = (Pager)this.FindControl("pager");
            currentPage = (CurrentPage)this.FindControl("currentPage");

            saleStatistics.ReSearch += new SaleStatisticsSearch.ReSearchEventHandler(saleStatistics_ReSearch);
            pager.IndexChanged += new EventHandler(pager_IndexChanged);
            grdUserOrderStatistics.ReBindData += new CustomGridView.ReBindDataEventHandler(grdUserOrderStatistics_ReBindData);
            // The label texts and the first bind are set only on first load. Postbacks rebind only
            // through the three events wired above.
            if (!Page.IsPostBack)
            {
                if (saleStatistics != null)
                {
                    // The search control's product-name and start-date labels are relabeled with
                    // the UserOrderStatistics resource texts for user name and start date.
                    Label lblProductName = (Label)saleStatistics.FindControl("lblProductName");
                    lblProductName.Text = (string)HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_Message_UserName");
                    Label lblStartDate = (Label)saleStatistics.FindControl("lblStartDate");
                    lblStartDate.Text = (string)HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_Message_StartTDate");
                }

                BindUserOrderStatistics();
            }
        }

        private void saleStatistics_ReSearch(object sender, EventArgs e)
        {
            BindUserOrderStatistics();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            BindUserOrderStatistics();
        }

        private void grdUserOrderStatistics_ReBindData(object sender)
        {
            BindUserOrderStatistics();
        }

        private void BindUserOrderStatistics()
        {
            // The search control decides the page size, the pager decides which page is shown, and
            // the grid supplies the sort column and direction.
            SaleStatisticsQuery query = saleStatistics.Item;
            pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = pager.PageIndex;
            query.Page.SortBy = grdUserOrderStatistics.SortOrderBy;
            query.Page.SortOrder = grdUserOrderStatistics.SortOrder;
            int totalRecords = 0;
            // totalRecords is filled by GetUserOrders through the out parameter and drives the
            // paging controls below. The returned DataTable is bound as is.
            DataTable ds = SalesManager.GetUserOrders(query, out totalRecords);
            grdUserOrderStatistics.DataSource = ds;
            grdUserOrderStatistics.DataBind();
            // The same count goes to both the pager and the page-info display. The total page
            // count is then taken from the pager after its total has been set.
            pager.TotalRecords = currentPage.TotalRecords = totalRecords;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
        }
    }
}
