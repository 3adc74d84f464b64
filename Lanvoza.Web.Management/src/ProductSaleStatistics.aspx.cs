/*
 * Shows an admin report of product visits against purchases, sorted by buy percentage, as a paged
 * grid and as a downloadable CSV. Both paths take the filter from the saleStatistics search
 * control's query object and force a descending sort on BuyPercentage. The grid is bound on the
 * first request, then again after a search, a page change or a grid rebind request. The export
 * fetches all matching rows, writes them as CSV into the response and ends the request.
 */
using ASPNET.WebControls;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    
    [PrivilegeCheck(Privilege.ProductSaleStatistics)]
    public class ProductSaleStatistics : AdminFramedTemplatedWebControl
    {
        private SaleStatisticsSearch saleStatistics;
        private CustomGridView grdProductSaleStatistics;
        private ASPNET.WebControls.Pager pager;
        private IButton btnCreateReport;

        /// <summary>
        /// Handlers are attached before the initial bind; postbacks refresh the grid only through
        /// those handlers.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.saleStatistics = (SaleStatisticsSearch)this.FindControl("saleStatistics");
            this.grdProductSaleStatistics = (CustomGridView)this.FindControl("grdProductSaleStatistics");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.btnCreateReport = ButtonManager.Create(this.saleStatistics.FindControl("btnCreateReport"));
            this.saleStatistics.ReSearch += new SaleStatisticsSearch.ReSearchEventHandler(this.saleStatistics_ReSearch);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.grdProductSaleStatistics.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdProductSaleStatistics_ReBindData);
            this.btnCreateReport.Click += new EventHandler(this.btnCreateReport_Click);
            if (!Page.IsPostBack)
            {
                this.BindProductSaleStatistics();
            }
        }
        /// <summary>
        /// Builds a CSV with a localized header row and one CRLF-terminated line per product.
        /// </summary>
        private void btnCreateReport_Click(object sender, EventArgs e)
        {
            Lanvoza.SalesManagement.Components.SaleStatisticsQuery item = this.saleStatistics.Item;
            int totalRecords = 0;
            item.Page.SortBy = "BuyPercentage";
            item.Page.SortOrder = "desc";
            // Returns every row matching the filter, ignoring the grid's page.
            DataTable productVisitAndBuyStatisticsNoPage = Lanvoza.SalesManagement.Components.Sales.GetProductVisitAndBuyStatisticsNoPage(item, out totalRecords);
            string text = string.Empty;
            text += (string)HttpContext.GetGlobalResourceObject("ProductSaleStatistics", "IDS_grdProductName");
            text = text + "," + (string)HttpContext.GetGlobalResourceObject("ProductSaleStatistics", "IDS_Field_VistiCounts");
            text = text + "," + (string)HttpContext.GetGlobalResourceObject("ProductSaleStatistics", "IDS_Field_BuyCount");
            text = text + "," + (string)HttpContext.GetGlobalResourceObject("ProductSaleStatistics", "IDS_Field_Percentage") + "\r\n";
            foreach (DataRow dataRow in productVisitAndBuyStatisticsNoPage.Rows)
            {
                // Product name is quoted with inner quotes doubled, so commas or quotes in names
                // keep their column.
                text += "\"" + dataRow["ProductName"].ToString().Replace("\"", "\"\"") + "\"";
                text = text + "," + dataRow["VistiCounts"];
                text = text + "," + dataRow["BuyCount"];
                // The percentage value is written unquoted with a literal % sign appended.
                text = text + "," + dataRow["BuyPercentage"] + "%\r\n";
            }
            // Clearing the response and calling End leave only the CSV in the downloaded file.
            base.Page.Response.Clear();
            base.Page.Response.Buffer = false;
            base.Page.Response.Charset = "GB2312";
            base.Page.Response.AppendHeader("Content-Disposition", "attachment;filename=ProductSaleStatistics.csv");
            // The body is encoded in GB2312 to match the charset header.
            base.Page.Response.ContentEncoding = Encoding.GetEncoding("GB2312");
            base.Page.Response.ContentType = "application/octet-stream";
            base.Page.EnableViewState = false;
            base.Page.Response.Write(text);
            base.Page.Response.End();
        }
        private void saleStatistics_ReSearch(object sender, EventArgs e)
        {
            // Resets to the first page, since the new filter may return fewer pages than the
            // current index.
            this.pager.PageIndex = 0;
            this.BindProductSaleStatistics();
        }
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindProductSaleStatistics();
        }
        private void grdProductSaleStatistics_ReBindData(object sender)
        {
            this.BindProductSaleStatistics();
        }
        /// <summary>
        /// Passes the pager's page size and index into the query, binds the returned page, then
        /// sets the pager's total from the count the query returns.
        /// </summary>
        private void BindProductSaleStatistics()
        {
            Lanvoza.SalesManagement.Components.SaleStatisticsQuery item = this.saleStatistics.Item;
            this.pager.PageSize = item.Page.PageSize;
            item.Page.PageIndex = this.pager.PageIndex;
            item.Page.SortBy = "BuyPercentage";
            item.Page.SortOrder = "desc";
            int totalRecords = 0;
            DataTable productVisitAndBuyStatistics = Lanvoza.SalesManagement.Components.Sales.GetProductVisitAndBuyStatistics(item, out totalRecords);
            this.grdProductSaleStatistics.DataSource = productVisitAndBuyStatistics;
            this.grdProductSaleStatistics.DataBind();
            this.pager.TotalRecords = totalRecords;
        }
    }
}
