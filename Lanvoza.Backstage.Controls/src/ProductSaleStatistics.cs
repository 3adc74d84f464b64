/*
 * Shows a paged, sortable table of per-product sales statistics filtered by the
 * SaleStatisticsSearch control. A new search, a page change and the grid's ReBindData event all
 * rebind through BindProductSaleStatistics, which builds the query from the search control, the
 * pager and the grid's sort settings. Each bound row then gets a percentage computed from two of
 * its own cells.
 */
using System;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Globalization;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 商品销售统计
    /// </summary>
    public class ProductSaleStatistics : AdminFramedTemplatedWebControl
    {
        private SaleStatisticsSearch saleStatistics;

        private CustomGridView grdProductSaleStatistics;

        private Pager pager;
        private CurrentPage currentPage;

        #region 重载
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-ProductSaleStatistics.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.saleStatistics = (SaleStatisticsSearch)this.FindControl("saleStatistics");
            this.grdProductSaleStatistics = (CustomGridView)this.FindControl("grdProductSaleStatistics");

            this.pager = (Pager)this.FindControl("pager");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");

            this.grdProductSaleStatistics.RowDataBound += new GridViewRowEventHandler(grdProductSaleStatistics_RowDataBound);
            saleStatistics.ReSearch += new SaleStatisticsSearch.ReSearchEventHandler(saleStatistics_ReSearch);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            this.grdProductSaleStatistics.ReBindData += new CustomGridView.ReBindDataEventHandler(grdProductSaleStatistics_ReBindData);
            if (!Page.IsPostBack)
            {
                BindProductSaleStatistics();
            }
        }

        #endregion

        #region 绑定事件及方法

        private void grdProductSaleStatistics_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType==DataControlRowType.DataRow)
            {
                Label litProductSalePercentage = (Label)e.Row.FindControl("lblProductSalePercentage");
                // Cells are read by position, so this depends on the skin keeping the count in
                // column 1 and the sales figure in column 4. Example: "30" and "120" give 30 / 120
                // * 100 = 25.00.
                int total = Globals.SafeInt(((TableCell)e.Row.Controls[1]).Text, 0);
                decimal totalSale = Globals.SafeDecimal(((TableCell)e.Row.Controls[4]).Text, 1);
                if (litProductSalePercentage != null)
                {
                    // N2 with the invariant culture gives two decimals and a period separator
                    // whatever the server culture.
                    litProductSalePercentage.Text = ((decimal)total / totalSale * 100).ToString("N2", CultureInfo.InvariantCulture);
                }
            }
        }

        private void saleStatistics_ReSearch(object sender, EventArgs e)
        {
            this.BindProductSaleStatistics();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindProductSaleStatistics();
        }

        /// <summary>
        /// ReBindData is raised by the grid itself, so the data is fetched again with the grid's
        /// current sort.
        /// </summary>
        private void grdProductSaleStatistics_ReBindData(object sender)
        {
            this.BindProductSaleStatistics();
        }

        private void BindProductSaleStatistics()
        {
            SaleStatisticsQuery query = this.saleStatistics.Item;

            // Page size goes from the search control to the pager, while the page index goes the
            // other way, from the pager to the query.
            this.pager.PageSize = query.Page.PageSize;

            query.Page.PageIndex = this.pager.PageIndex;


            // Sort column and direction are taken from the grid on each bind, so a rebind after
            // sorting keeps the chosen order.
            query.Page.SortBy = this.grdProductSaleStatistics.SortOrderBy;
            query.Page.SortOrder = this.grdProductSaleStatistics.SortOrder;

            int totalRecords = 0;
            // GetProductSales returns one page of rows and writes the overall record count into
            // totalRecords through the ref argument.
            System.Data.DataTable dt= SalesManager.GetProductSales(query, ref totalRecords);
            this.grdProductSaleStatistics.DataSource = dt;
            this.grdProductSaleStatistics.DataBind();

            pager.TotalRecords = currentPage.TotalRecords = totalRecords;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
        }

        #endregion
    }
}
