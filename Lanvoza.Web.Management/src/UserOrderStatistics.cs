/*
 * Lists user orders filtered by user name, ship-to, referral, parent, order id and date range,
 * shows totals for the current page and for the whole search, and can export the same filtered
 * results as a spreadsheet download. AttachChildControls finds the template's controls and wires
 * their events. Every search, page change and grid rebind then calls BindUserOrderStatistics,
 * which builds its filter through GetQuery. GetQuery reads the text boxes, calendars, page size,
 * pager index and grid sort on every call, so the filter state lives in those controls across
 * postbacks.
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
	using System.Web.UI.WebControls;

	[PrivilegeCheck(Privilege.UserOrderStatistics)]
	public class UserOrderStatistics : AdminFramedTemplatedWebControl
	{
		private IButton btnCreateReport;
		private Button btnSearchButton;
		private WebCalendar calendarEndDate;
		private WebCalendar calendarStartDate;
		private ASPNET.WebControls.Pager pager;
		private PageSizeDropDownList dropPageSize;
		private Label lblPageCount;
		private Label lblSearchCount;
		private CustomGridView grdUserOrderStatistics;
		private TextBox txtOrderId;
		private TextBox txtParent;
		private TextBox txtReferral;
		private TextBox txtShopTo;
		private TextBox txtUserName;

		/// <summary>
		/// Each FindControl result is cast directly, so a template that lacks one of these IDs
		/// leaves a null field, which fails when its event is wired here or when GetQuery reads it.
		/// </summary>
		protected override void AttachChildControls()
		{
			this.txtUserName = (TextBox) this.FindControl("txtUserName");
			this.txtShopTo = (TextBox) this.FindControl("txtShopTo");
			this.txtReferral = (TextBox) this.FindControl("txtReferral");
			this.txtParent = (TextBox) this.FindControl("txtParent");
			this.calendarStartDate = (WebCalendar) this.FindControl("calendarStartDate");
			this.calendarEndDate = (WebCalendar) this.FindControl("calendarEndDate");
			this.txtOrderId = (TextBox) this.FindControl("txtOrderId");
			this.dropPageSize = (PageSizeDropDownList) this.FindControl("dropPageSize");
			this.btnSearchButton = (Button) this.FindControl("btnSearchButton");
			this.grdUserOrderStatistics = (CustomGridView) this.FindControl("grdUserOrderStatistics");
			this.pager = (ASPNET.WebControls.Pager) this.FindControl("pager");
			this.lblPageCount = (Label) this.FindControl("lblPageCount");
			this.lblSearchCount = (Label) this.FindControl("lblSearchCount");
			// The report button is wrapped through ButtonManager.Create rather than cast, so it is
			// held as IButton and only its Click event is used.
			this.btnCreateReport = ButtonManager.Create(this.FindControl("btnCreateReport"));
			this.btnSearchButton.Click += new EventHandler(this.btnSearchButton_Click);
			this.pager.IndexChanged += new System.EventHandler(this.pager_IndexChanged);
			this.grdUserOrderStatistics.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdUserOrderStatistics_ReBindData);
			this.btnCreateReport.Click += new System.EventHandler(this.btnCreateReport_Click);
			// Only the first request binds here. On postbacks, the handler that fired (search,
			// pager or grid rebind) does the binding, so data is not fetched twice in one request.
			if (!base.Page.IsPostBack)
			{
				this.BindUserOrderStatistics();
			}
		}

		/// <summary>
		/// Builds an HTML table and sends it as an .xls attachment, which spreadsheet programs open
		/// as a sheet. Header labels come from the UserOrderStatistics resources. Rows come from
		/// GetUserOrdersNoPage, so the export holds all matching orders, not just the visible page.
		/// </summary>
		private void btnCreateReport_Click(object sender, System.EventArgs e)
		{
			UserOrderQuery query = this.GetQuery();
			OrderStatisticsInfo info = Lanvoza.SalesManagement.Components.Sales.GetUserOrdersNoPage(query);
			StringBuilder builder = new StringBuilder();
			builder.AppendLine("<table cellspacing=\"0\" cellpadding=\"5\" rules=\"all\" border=\"1\">");
			builder.AppendLine("<tr style=\"font-weight: bold; white-space: nowrap;\">");
			builder.AppendLine("<td>" + ((string) HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_Field_OrderId")) + "</td>");
			builder.AppendLine("<td>" + ((string) HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_Field_OrderDate")) + "</td>");
			builder.AppendLine("<td>" + ((string) HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_grdOrderTotals")) + "</td>");
			builder.AppendLine("<td>" + ((string) HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_grdUserName")) + "</td>");
			builder.AppendLine("<td>" + ((string) HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_Field_ShipTo")) + "</td>");
			builder.AppendLine("<td>" + ((string) HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_Field_Refer")) + "</td>");
			builder.AppendLine("<td>" + ((string) HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_Field_Agent")) + "</td>");
			builder.AppendLine("<td>" + ((string) HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_Field_Profits")) + "</td>");
			builder.AppendLine("</tr>");
			foreach (DataRow row in info.OrderTbl.Rows)
			{
				builder.AppendLine("<tr>");
				// The Excel number-format style "@" marks the order id cell as text, so a long
				// numeric id keeps all its digits and any leading zeros.
				builder.AppendLine("<td style=\"vnd.ms-excel.numberformat:@\">" + HttpUtility.HtmlEncode(row["OrderId"].ToString()) + "</td>");
				builder.AppendLine("<td>" + row["OrderDate"].ToString() + "</td>");
				builder.AppendLine("<td>" + row["Total"].ToString() + "</td>");
				builder.AppendLine("<td>" + HttpUtility.HtmlEncode(row["UserName"].ToString()) + "</td>");
				builder.AppendLine("<td>" + HttpUtility.HtmlEncode(row["ShipTo"].ToString()) + "</td>");
				// The referral and parent cells each show the name followed by that party's
				// deduction in parentheses, for example name(5.00).
				builder.AppendLine("<td>" + HttpUtility.HtmlEncode(row["Referral"].ToString()) + "(" + row["RdferralDeduct"].ToString() + ")</td>");
				builder.AppendLine("<td>" + HttpUtility.HtmlEncode(row["Parent"].ToString()) + "(" + row["ParentDeduct"].ToString() + ")</td>");
				builder.AppendLine("<td>" + row["Profits"].ToString() + "</td>");
				builder.AppendLine("</tr>");
			}
			// In the summary row, each cell joins a label and its search-wide total with a comma,
			// as in label,120. The two blank cells at the end bring the row to eight columns,
			// matching the header.
			builder.AppendLine("<tr>");
			builder.AppendLine("<td>" + ((string) HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_Field_CountSearch")) + "," + info.TotalCount + "</td>");
			builder.AppendLine("<td>" + ((string) HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_Field_TotalOfSearch")) + "," + info.TotalOfSearch + "</td>");
			builder.AppendLine("<td>" + "退款金额共计," + info.RefundOfSearch + "</td>");
			builder.AppendLine("<td>" + ((string) HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_Field_CommenderDeductOfSearch")) + "," + info.CommenderDeductOfSearch + "</td>");
			builder.AppendLine("<td>" + ((string) HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_Field_AgentDeductOfSearch")) + "," + info.AgentDeductOfSearch + "</td>");
			builder.AppendLine("<td>" + ((string) HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_Field_ProfitsOfSearch")) + "," + info.ProfitsOfSearch + "</td>");
			builder.AppendLine("<td></td>");
			builder.AppendLine("<td></td>");
			builder.AppendLine("</tr>");
			builder.AppendLine("</table>");
			// Clearing the response drops any markup already written. With buffering off, the
			// table is sent to the client as it is written.
			base.Page.Response.Clear();
			base.Page.Response.Buffer = false;
			base.Page.Response.Charset = "utf-8";
			base.Page.Response.AppendHeader("Content-Disposition", "attachment;filename=UserOrderStatistics.xls");
			base.Page.Response.ContentEncoding = Encoding.UTF8;
			base.Page.Response.ContentType = "application/ms-excel";
			// View state is turned off because no page form is rendered into the download.
			base.Page.EnableViewState = false;
			base.Page.Response.Write(builder.ToString());
			// Response.End stops the request here, so the normal page rendering never runs after
			// the file content.
			base.Page.Response.End();
		}

		private void btnSearchButton_Click(object sender, System.EventArgs e)
		{
			// Going back to the first page stops a new, narrower filter from asking for a page
			// index beyond its results.
			this.pager.PageIndex = 0;
			this.BindUserOrderStatistics();
		}

		private void pager_IndexChanged(object sender, System.EventArgs e)
		{
			this.BindUserOrderStatistics();
		}

		private void grdUserOrderStatistics_ReBindData(object sender)
		{
			this.BindUserOrderStatistics();
		}

		/// <summary>
		/// Fetches one page of orders with GetUserOrders and binds it to the grid. The pager gets
		/// the overall count so it can work out its pages. lblPageCount uses this page's row count
		/// and page sums, while lblSearchCount uses TotalCount and the sums over the whole search.
		/// </summary>
		private void BindUserOrderStatistics()
		{
			UserOrderQuery query = this.GetQuery();
			OrderStatisticsInfo userOrders = Lanvoza.SalesManagement.Components.Sales.GetUserOrders(query);
			this.grdUserOrderStatistics.DataSource = userOrders.OrderTbl;
			this.grdUserOrderStatistics.DataBind();
			this.pager.TotalRecords = userOrders.TotalCount;
			// The money values go in as total, refund, CommenderDeduct, AgentDeduct and profit,
			// each passed through FormatMoneyForAdmin. The resource format string must take
			// placeholders {0} to {5} in that order, with the count first.
			this.lblPageCount.Text = string.Format((string) HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_Lable_PageCount"), new object[] { userOrders.OrderTbl.Rows.Count, Lanvoza.SalesManagement.Components.Sales.FormatMoneyForAdmin(userOrders.TotalOfPage), Lanvoza.SalesManagement.Components.Sales.FormatMoneyForAdmin(userOrders.RefundOfPage), Lanvoza.SalesManagement.Components.Sales.FormatMoneyForAdmin(userOrders.CommenderDeductOfPage), Lanvoza.SalesManagement.Components.Sales.FormatMoneyForAdmin(userOrders.AgentDeductOfPage), Lanvoza.SalesManagement.Components.Sales.FormatMoneyForAdmin(userOrders.ProfitsOfPage) });
			this.lblSearchCount.Text = string.Format((string) HttpContext.GetGlobalResourceObject("UserOrderStatistics", "IDS_Lable_SearchCount"), new object[] { userOrders.TotalCount, Lanvoza.SalesManagement.Components.Sales.FormatMoneyForAdmin(userOrders.TotalOfSearch), Lanvoza.SalesManagement.Components.Sales.FormatMoneyForAdmin(userOrders.RefundOfSearch), Lanvoza.SalesManagement.Components.Sales.FormatMoneyForAdmin(userOrders.CommenderDeductOfSearch), Lanvoza.SalesManagement.Components.Sales.FormatMoneyForAdmin(userOrders.AgentDeductOfSearch), Lanvoza.SalesManagement.Components.Sales.FormatMoneyForAdmin(userOrders.ProfitsOfSearch) });
		}

		/// <summary>
		/// Copies every filter control into a new UserOrderQuery, taking the page size from the
		/// drop-down and the page index from the pager. Both binding and export call this, so they
		/// see the same filter.
		/// </summary>
		private UserOrderQuery GetQuery()
		{
			UserOrderQuery query = new UserOrderQuery { UserName = this.txtUserName.Text, ShipTo = this.txtShopTo.Text, Referral = this.txtReferral.Text, Parent = this.txtParent.Text, StartDate = this.calendarStartDate.SelectedDate, EndDate = this.calendarEndDate.SelectedDate, OrderId = this.txtOrderId.Text, Page = { PageSize = this.dropPageSize.SelectedValue, PageIndex = this.pager.PageIndex } };
			// The pager is given the same page size as the query, so its page count matches the
			// rows returned.
			this.pager.PageSize = query.Page.PageSize;
			// The sort column and direction come from the grid, so whatever sort the grid holds is
			// applied to the next fetch, whether paged or exported.
			query.Page.SortBy = this.grdUserOrderStatistics.SortOrderBy;
			query.Page.SortOrder = this.grdUserOrderStatistics.SortOrder;
			return query;
		}
	}
}
