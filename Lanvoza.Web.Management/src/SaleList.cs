/*
 * Admin report of sold order line items between two calendar dates, shown as a paged grid and
 * exportable as a spreadsheet. BindList builds a SaleStatisticsQuery from the pager index, the
 * page-size dropdown and the dates, binds the grid, and feeds the total count back to the pager.
 * It runs on first load, on the query button and on pager index changes. The report button runs
 * the unpaged query over the same dates, writes the rows as an HTML table, and sends it as an .xls
 * attachment, ending the response.
 */
using System;
using System.Data;
using System.Text;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ASPNET.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{

    [PrivilegeCheck(Privilege.YunYingRiHuiZong)]
    public class SaleList : AdminFramedTemplatedWebControl
    {
        private PageSizeDropDownList dropPageSize;
        private CustomGridView grdOrderLineItem;
        private Pager pager;
        private WebCalendar calendarStart;
        private WebCalendar calendarEnd;
        private IButton btnQuery;
        private IButton btnCreateReport;

        protected override void AttachChildControls()
        {
            this.grdOrderLineItem = (CustomGridView)this.FindControl("grdOrderLineItem");
            this.pager = (Pager)this.FindControl("pager");
            this.calendarStart = (WebCalendar)this.FindControl("calendarStart");
            this.calendarEnd = (WebCalendar)this.FindControl("calendarEnd");
            this.dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
            this.btnQuery = ButtonManager.Create(this.FindControl("btnQuery"));
            this.btnCreateReport = ButtonManager.Create(this.FindControl("btnCreateReport"));

            // These handlers are wired on every request so postback clicks and page changes reach
            // BindList; the grid is only refreshed through them after the first load.
            this.pager.IndexChanged += new System.EventHandler(this.pager_IndexChanged);
            this.btnQuery.Click += new EventHandler(this.btnQuery_Click);
            this.btnCreateReport.Click += new EventHandler(this.btnCreateReport_Click);

            if (!Page.IsPostBack)
            {
                BindList();
            }
        }

        private void btnCreateReport_Click(object sender, EventArgs e)
        {
            SaleStatisticsQuery sdSearch = new SaleStatisticsQuery();

            sdSearch.StartDate = this.calendarStart.SelectedDate;
            sdSearch.EndDate = this.calendarEnd.SelectedDate;

            DbQueryResult result = new DbQueryResult();

            // The unpaged query ignores the pager and page size, so the file holds every matching
            // row for the chosen dates, not just the visible page.
            result = Sales.GetSaleOrderLineItemsStatisticsNoPage(sdSearch);
            StringBuilder builder = new StringBuilder();
            builder.AppendLine("<table cellspacing=\"0\" cellpadding=\"5\" rules=\"all\" border=\"1\">");
            builder.AppendLine("<tr style=\"font-weight: bold; white-space: nowrap;\">");
            builder.AppendLine("<td>" + (string)HttpContext.GetGlobalResourceObject("SaleList", "IDS_Field_ProductName") + "</td>");
            builder.AppendLine("<td>" + (string)HttpContext.GetGlobalResourceObject("SaleList", "IDS_Field_OrderId") + "</td>");
            builder.AppendLine("<td>" + (string)HttpContext.GetGlobalResourceObject("SaleList", "IDS_Field_Quantity") + "</td>");
            builder.AppendLine("<td>" + (string)HttpContext.GetGlobalResourceObject("SaleList", "IDS_Field_Price") + "</td>");
            builder.AppendLine("<td>" + (string)HttpContext.GetGlobalResourceObject("SaleList", "IDS_Field_SaleDate") + "</td>");
            builder.AppendLine("</tr>");
            // Columns are read by name, so the result must contain ProductName, OrderId, Quantity,
            // ItemAdjustedPrice and OrderDate; OrderDate must hold a DateTime or the cast throws.
            foreach (DataRow row in ((DataTable)result.Data).Rows)
            {
                builder.AppendLine("<tr>");
                builder.AppendLine("<td>" + row["ProductName"].ToString() + "</td>");
                // The text number format makes Excel keep the order id as typed instead of turning
                // it into a number, which would drop leading zeros or round long digit strings.
                builder.AppendLine("<td style=\"vnd.ms-excel.numberformat:@\">" + row["OrderId"].ToString() + "</td>");
                builder.AppendLine("<td>" + row["Quantity"].ToString() + "</td>");
                builder.AppendLine("<td>" + row["ItemAdjustedPrice"].ToString() + "</td>");
                // The pattern is the site DateFormat and TimeFormat joined by a space, applied
                // with the invariant culture so the output does not vary with the server's locale.
                builder.AppendLine("<td>" + ((DateTime)row["OrderDate"]).ToString(HiContext.Current.SiteSettings.DateFormat + " " + HiContext.Current.SiteSettings.TimeFormat, CultureInfo.InvariantCulture) + "</td>");
                builder.AppendLine("</tr>");
            }
            // Clearing first drops any page markup already buffered, so the download contains only
            // the table.
            Page.Response.Clear();
            Page.Response.Buffer = false;
            Page.Response.Charset = "GB2312";
            Page.Response.AppendHeader("Content-Disposition", "attachment;filename=SaleList.xls");
            // Charset and ContentEncoding are both GB2312, so the declared charset matches the
            // bytes Write produces.
            Page.Response.ContentEncoding = Encoding.GetEncoding("GB2312");
            Page.Response.ContentType = "application/ms-excel";
            Page.EnableViewState = false;
            Page.Response.Write(builder.ToString());
            // Ending the response stops the rest of the page lifecycle, so no normal page HTML is
            // appended after the table.
            Page.Response.End();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindList();
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            this.BindList();
        }


        private void BindList()
        {
            SaleStatisticsQuery sdSearch = new SaleStatisticsQuery();
            sdSearch.Page.PageIndex = this.pager.PageIndex;
            // The dropdown's size goes into both the query and the pager before querying, so the
            // requested page and the pager agree.
            this.pager.PageSize = sdSearch.Page.PageSize = this.dropPageSize.SelectedValue;

            sdSearch.StartDate = this.calendarStart.SelectedDate;
            sdSearch.EndDate = this.calendarEnd.SelectedDate;

            DbQueryResult result = Sales.GetSaleOrderLineItemsStatistics(sdSearch);
            this.grdOrderLineItem.DataSource = result.Data;
            this.grdOrderLineItem.DataBind();

            // The total lets the pager size its page list; for example, 45 records at 20 per page
            // span three pages.
            this.pager.TotalRecords = result.TotalRecords;
            this.pager.PageSize = this.grdOrderLineItem.PageSize = sdSearch.Page.PageSize;
        }
    }
}
