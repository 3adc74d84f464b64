/*
 * Shows an admin report ranking products by sales total, as a paged grid and as a downloadable
 * CSV. Both paths read the filter from the saleStatistics search control's query object, force a
 * descending sort on ProductSaleTotals, and fetch rows from Sales. The grid is bound once on the
 * first request, then again whenever the search, pager or grid raises its rebind event. The export
 * fetches every matching row without paging and writes the CSV straight into the response, ending
 * the request.
 */
using ASPNET.WebControls;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Data;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    
    [PrivilegeCheck(Privilege.ProductSaleRanking)]
    public class ProductSaleRanking : AdminFramedTemplatedWebControl
    {
        private SaleStatisticsSearch saleStatistics;
        private CustomGridView grdProductSaleStatistics;
        private ASPNET.WebControls.Pager pager;
        private IButton btnCreateReport;

        /// <summary>
        /// Wires child controls and events before the first bind, so handlers are in place for the
        /// postbacks that follow; on postback the grid is only refilled by those handlers.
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
                this.BindProductSaleRanking();
            }
        }
        /// <summary>
        /// Builds the CSV as one string: a header row of localized column titles, then one line per
        /// product, each line ending in CRLF.
        /// </summary>
        private void btnCreateReport_Click(object sender, EventArgs e)
        {
            Lanvoza.SalesManagement.Components.SaleStatisticsQuery item = this.saleStatistics.Item;
            item.Page.SortBy = "ProductSaleTotals";
            item.Page.SortOrder = "desc";
            int totalRecords = 0;
            // The unpaged query returns all rows matching the filter, not just the page shown in
            // the grid.
            DataTable productSalesNoPage = Lanvoza.SalesManagement.Components.Sales.GetProductSalesNoPage(item, out totalRecords);
            string text = string.Empty;
            text += (string)HttpContext.GetGlobalResourceObject("ProductSaleRanking", "IDS_Field_IDOfSaleTotals");
            text = text + "," + (string)HttpContext.GetGlobalResourceObject("ProductSaleRanking", "IDS_Field_ProductName");
            text = text + "," + (string)HttpContext.GetGlobalResourceObject("ProductSaleRanking", "IDS_Field_SKU");
            text = text + "," + (string)HttpContext.GetGlobalResourceObject("ProductSaleRanking", "IDS_Field_ProductSaleCounts");
            text = text + "," + (string)HttpContext.GetGlobalResourceObject("ProductSaleRanking", "IDS_Field_ProductSaleTotals");
            text = text + "," + (string)HttpContext.GetGlobalResourceObject("ProductSaleRanking", "IDS_Field_ProductSaleEqualityPrice") + "\r\n";
            foreach (DataRow dataRow in productSalesNoPage.Rows)
            {
                text += dataRow["IDOfSaleTotals"].ToString();
                // Only the text columns are quoted; ids, counts and totals are written as they
                // stand.
                text = text + "," + CsvField(dataRow["ProductName"]);
                text = text + "," + CsvField(dataRow["SKU"]);
                text = text + "," + dataRow["ProductSaleCounts"];
                text = text + "," + dataRow["ProductSaleTotals"];
                // Average price is totals divided by counts, formatted with two decimals in
                // invariant culture; for example, totals 250 and count 4 give 62.50.
                text = text + "," + (Globals.SafeDecimal(dataRow["ProductSaleTotals"].ToString(), 1M) / Globals.SafeDecimal(dataRow["ProductSaleCounts"].ToString(), 1M)).ToString("F", CultureInfo.InvariantCulture) + "\r\n";
            }
            // Clear drops any page output already buffered so the file holds only the CSV, and End
            // stops the request so no page markup follows it.
            base.Page.Response.Clear();
            base.Page.Response.Buffer = false;
            base.Page.Response.Charset = "GB2312";
            base.Page.Response.AppendHeader("Content-Disposition", "attachment;filename=ProductSaleRanking.csv");
            // Text is encoded with the GB2312 code page to match the declared charset.
            base.Page.Response.ContentEncoding = Encoding.GetEncoding("GB2312");
            base.Page.Response.ContentType = "application/octet-stream";
            base.Page.EnableViewState = false;
            base.Page.Response.Write(text);
            base.Page.Response.End();
        }
        /// <summary>
        /// Wraps a value in double quotes and doubles inner quotes; for example, a"b becomes
        /// "a""b", and null or DBNull becomes "".
        /// </summary>
        private static string CsvField(object value)
        {
            string s = (value == null || value == DBNull.Value) ? string.Empty : value.ToString();
            return "\"" + s.Replace("\"", "\"\"") + "\"";
        }
        private void saleStatistics_ReSearch(object sender, EventArgs e)
        {
            // A new filter can give fewer pages, so paging restarts at the first page.
            this.pager.PageIndex = 0;
            this.BindProductSaleRanking();
        }
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindProductSaleRanking();
        }
        private void grdProductSaleStatistics_ReBindData(object sender)
        {
            this.BindProductSaleRanking();
        }
        /// <summary>
        /// Copies the pager's page index into the query before fetching, then hands back the total
        /// count so the pager can work out its page count.
        /// </summary>
        private void BindProductSaleRanking()
        {
            Lanvoza.SalesManagement.Components.SaleStatisticsQuery item = this.saleStatistics.Item;
            item.Page.PageIndex = this.pager.PageIndex;
            this.pager.PageSize = item.Page.PageSize;
            item.Page.SortBy = "ProductSaleTotals";
            item.Page.SortOrder = "desc";
            int totalRecords = 0;
            DataTable productSales = Lanvoza.SalesManagement.Components.Sales.GetProductSales(item, out totalRecords);
            this.grdProductSaleStatistics.DataSource = productSales;
            this.grdProductSaleStatistics.DataBind();
            this.pager.TotalRecords = totalRecords;
        }
    }
}
