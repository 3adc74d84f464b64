/*
 * Admin page control that ranks members by sales total in a paged grid and can export the full
 * ranking as a CSV download. The search control supplies the query, the pager supplies the page
 * index, and BindMemberRanking always forces sorting by SaleTotals in descending order. Searching
 * again resets the pager to the first page, while paging and grid rebind requests reuse the
 * current filters.
 */
namespace Lanvoza.Web.Management
{
    using ASPNET.WebControls;
    using Lanvoza.SalesManagement.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Data;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [PrivilegeCheck(Privilege.MemberRanking)]
    public class MemberRanking : AdminFramedTemplatedWebControl
    {
        private SaleStatisticsSearch saleStatistics;
        private CustomGridView grdProductSaleStatistics;
        private Pager pager;
        private IButton btnCreateReport;

        protected override void AttachChildControls()
        {
            this.saleStatistics = (SaleStatisticsSearch) this.FindControl("saleStatistics");
            this.grdProductSaleStatistics = (CustomGridView) this.FindControl("grdProductSaleStatistics");
            this.pager = (Pager) this.FindControl("pager");
            // The report button lives inside the search control, so it is looked up there and not
            // on this control.
            this.btnCreateReport = ButtonManager.Create(this.saleStatistics.FindControl("btnCreateReport"));
            this.saleStatistics.ReSearch += new SaleStatisticsSearch.ReSearchEventHandler(this.saleStatistics_ReSearch);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.grdProductSaleStatistics.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdProductSaleStatistics_ReBindData);
            this.btnCreateReport.Click += new EventHandler(this.btnCreateReport_Click);
            if (!base.Page.IsPostBack)
            {
                this.BindMemberRanking();
            }
        }

        /// <summary>
        /// Builds the export from the unpaged query, sorted the same way as the grid. The header
        /// comes from resource strings. Rows with no sales get an empty rank column, so only
        /// members with sales are numbered.
        /// </summary>
        private void btnCreateReport_Click(object sender, EventArgs e)
        {
            SaleStatisticsQuery item = this.saleStatistics.Item;
            item.Page.SortBy = "SaleTotals";
            item.Page.SortOrder = "desc";
            int totalRecords = 0;
            DataTable tb = Sales.GetMemberStatisticsNoPage(item, out totalRecords);
            string csv = string.Empty;
            csv = csv + ((string) HttpContext.GetGlobalResourceObject("MemberRanking", "IDS_Field_Index"));
            csv = (((csv + "," + ((string) HttpContext.GetGlobalResourceObject("MemberRanking", "IDS_Field_Member"))) + "," + ((string) HttpContext.GetGlobalResourceObject("MemberRanking", "IDS_Field_OrderNum"))) + "," + ((string) HttpContext.GetGlobalResourceObject("MemberRanking", "IDS_Field_Price"))) + "\r\n";
            foreach (DataRow row in tb.Rows)
            {
                if (Convert.ToDecimal(row["SaleTotals"]) > 0M)
                {
                    csv = csv + row["IndexId"].ToString();
                }
                else
                {
                    csv = csv + "";
                }
                csv = (csv + "," + row["UserName"].ToString()) + "," + row["OrderCount"].ToString();
                csv = csv + "," + row["SaleTotals"].ToString() + "\r\n";
            }
            // The CSV is written with GB2312 encoding as an attachment, and Response.End stops the
            // rest of the page from rendering into the download.
            base.Page.Response.Clear();
            base.Page.Response.Buffer = false;
            base.Page.Response.Charset = "GB2312";
            base.Page.Response.AppendHeader("Content-Disposition", "attachment;filename=MemberRanking.csv");
            base.Page.Response.ContentEncoding = Encoding.GetEncoding("GB2312");
            base.Page.Response.ContentType = "application/octet-stream";
            base.Page.EnableViewState = false;
            base.Page.Response.Write(csv);
            base.Page.Response.End();
        }

        /// <summary>
        /// A new search starts at page 0, because the old index may point past the end of the new
        /// results.
        /// </summary>
        private void saleStatistics_ReSearch(object sender, EventArgs e)
        {
            this.pager.PageIndex = 0;
            this.BindMemberRanking();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindMemberRanking();
        }

        private void grdProductSaleStatistics_ReBindData(object sender)
        {
            this.BindMemberRanking();
        }

        /// <summary>
        /// The query's page size drives the pager, and TotalRecords from the paged call lets the
        /// pager compute its page count.
        /// </summary>
        private void BindMemberRanking()
        {
            SaleStatisticsQuery item = this.saleStatistics.Item;
            item.Page.PageIndex = this.pager.PageIndex;
            this.pager.PageSize = item.Page.PageSize;
            item.Page.SortBy = "SaleTotals";
            item.Page.SortOrder = "desc";
            int totalRecords = 0;
            DataTable memberStatistics = Sales.GetMemberStatistics(item, out totalRecords);
            this.grdProductSaleStatistics.DataSource = memberStatistics;
            this.grdProductSaleStatistics.DataBind();
            this.pager.TotalRecords = totalRecords;
        }
    }
}
