/*
 * Shows member statistics on a tab strip: a sortable, paged grid of users by region and three bar
 * charts of new users for the last seven days, a chosen month and a chosen year. Each chart is an
 * image whose source is a chart URL built from two pipe-joined lists, time points and counts, in
 * matching order. All four views are bound on first load. After that the grid rebinds on paging or
 * sorting, and each chart only when its own button is clicked, so postbacks do not recompute the
 * seven-day chart.
 */
namespace Lanvoza.Web.Management
{
	using ASPNET.WebControls;
	using Lanvoza.SalesManagement.Components;
	using Lanvoza.SystemServices;
	using Lanvoza.Web.Controls;
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Web;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;

	[PrivilegeCheck(Privilege.UserStatistics)]
	public class UserStatistics : AdminFramedTemplatedWebControl
	{
		private CustomGridView grdUserStatistics;
		private Pager pager;
		private HtmlImage imgChartOfSevenDay;
		private Literal litlOfMonth;
		private YearDropDownList drpYearOfMonth;
		private MonthDropDownList drpMonthOfMonth;
		private HtmlImage imgChartOfMonth;
		private IButton btnOfMonth;
		private Literal litlOfYear;
		private YearDropDownList drpYearOfYear;
		private HtmlImage imgChartOfYear;
		private IButton btnOfYear;
		private TabStrip tabs;
		/// <summary>
		/// Every child control sits inside the tab strip, so the lookups go through tabs rather
		/// than this control.
		/// </summary>
		protected override void AttachChildControls()
		{
			this.tabs = (TabStrip) this.FindControl("tabs");
			this.grdUserStatistics = (CustomGridView) this.tabs.FindControl("grdUserStatistics");
			this.pager = (Pager) this.tabs.FindControl("pager");
			this.imgChartOfSevenDay = (HtmlImage) this.tabs.FindControl("imgChartOfSevenDay");
			this.litlOfMonth = (Literal) this.tabs.FindControl("litlOfMonth");
			this.drpYearOfMonth = (YearDropDownList) this.tabs.FindControl("drpYearOfMonth");
			this.drpMonthOfMonth = (MonthDropDownList) this.tabs.FindControl("drpMonthOfMonth");
			this.imgChartOfMonth = (HtmlImage) this.tabs.FindControl("imgChartOfMonth");
			this.btnOfMonth = ButtonManager.Create(this.tabs.FindControl("btnOfMonth"));
			this.litlOfYear = (Literal) this.tabs.FindControl("litlOfYear");
			this.drpYearOfYear = (YearDropDownList) this.tabs.FindControl("drpYearOfYear");
			this.imgChartOfYear = (HtmlImage) this.tabs.FindControl("imgChartOfYear");
			this.btnOfYear = ButtonManager.Create(this.tabs.FindControl("btnOfYear"));
			this.btnOfMonth.Click += new EventHandler(this.btnOfMonth_Click);
			this.btnOfYear.Click += new EventHandler(this.btnOfYear_Click);
			this.grdUserStatistics.RowDataBound += new GridViewRowEventHandler(this.grdUserStatistics_RowDataBound);
			this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
			this.grdUserStatistics.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdUserStatistics_ReBindData);
			if (!this.Page.IsPostBack)
			{
				this.BindUserStatistics();
				this.BindDaysAddUser();
				this.BindMonthAddUser();
				this.BindYearAddUser();
			}
		}
		private void btnOfYear_Click(object sender, EventArgs e)
		{
			this.BindYearAddUser();
		}
		private void btnOfMonth_Click(object sender, EventArgs e)
		{
			this.BindMonthAddUser();
		}

		private void grdUserStatistics_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				// A data key of 0, or one that cannot be parsed, marks the catch-all row, and its
				// region label is replaced by the resource text for other regions.
				int selectedId = Globals.SafeInt(this.grdUserStatistics.DataKeys[e.Row.RowIndex].Value.ToString(), 0);
				Label lblReionName = (Label)e.Row.FindControl("lblReionName");
				if (selectedId == 0&&lblReionName!=null)
				{
					lblReionName.Text = (string)HttpContext.GetGlobalResourceObject("UserStatistics", "IDS_Message_OtherRegionName");
				}
				
			}
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			this.BindUserStatistics();
		}
		private void grdUserStatistics_ReBindData(object sender)
		{
			this.BindUserStatistics();
		}
		/// <summary>
		/// Builds the paging request from the grid's current sort and the pager's index, taking the
		/// page size from site settings each time; the returned total goes back to the pager so it
		/// can draw the page links.
		/// </summary>
		private void BindUserStatistics()
		{
			int total = 0;
			Pagination page = new Pagination();
			page.SortBy = this.grdUserStatistics.SortOrderBy;
			page.SortOrder = this.grdUserStatistics.SortOrder;
			page.PageIndex = this.pager.PageIndex;
			// The setting is copied into the pager first, so the pager and the query always use
			// the same page size.
			this.pager.PageSize = Lanvoza.SystemServices.HiContext.Current.SiteSettings.PageSize;
			page.PageSize = this.pager.PageSize;
			this.grdUserStatistics.DataSource = Sales.GetUserStatistics(page, out total);
			this.grdUserStatistics.DataBind();
			this.pager.TotalRecords = total;
		}
		private void BindDaysAddUser()
		{
			// Requests the last seven days; each TimePoint is treated as a day of the month and
			// labelled "MM-DD".
			IList<UserStatisticsForDate> userPoints = Sales.GetUserAdd(null, null, new int?(7));
			string times = string.Empty;
			string userCounts = string.Empty;
			foreach (UserStatisticsForDate info in userPoints)
			{
				if (string.IsNullOrEmpty(times))
				{
					// Early in the month, a day number above 7 must belong to the previous month,
					// so the label uses the prior month; on the 3rd of May, day 29 becomes "04-29"
					// and day 2 becomes "05-02".
					if ((DateTime.Now.Date.Day < 7) && (info.TimePoint > 7))
					{
						times = times + (DateTime.Now.Month <= 10 ? "0" + (DateTime.Now.Month - 1).ToString(CultureInfo.InvariantCulture) : (DateTime.Now.Month - 1).ToString(CultureInfo.InvariantCulture)) + "-" + (info.TimePoint <= 9 ? "0" + info.TimePoint.ToString(CultureInfo.InvariantCulture) : info.TimePoint.ToString(CultureInfo.InvariantCulture));
					}
					else
					{
						times = times + (DateTime.Now.Month <= 9 ? "0" + DateTime.Now.Month.ToString(CultureInfo.InvariantCulture) : DateTime.Now.Month.ToString(CultureInfo.InvariantCulture)) + "-" + (info.TimePoint <= 9 ? "0" + info.TimePoint.ToString(CultureInfo.InvariantCulture) : info.TimePoint.ToString(CultureInfo.InvariantCulture));
					}
				}
				else if ((DateTime.Now.Date.Day < 7) && (info.TimePoint > 7))
				{
					times = times + "|" + (DateTime.Now.Month <= 10 ? "0" + (DateTime.Now.Month - 1).ToString(CultureInfo.InvariantCulture) : (DateTime.Now.Month - 1).ToString(CultureInfo.InvariantCulture)) + "-" + (info.TimePoint <= 9 ? "0" + info.TimePoint.ToString(CultureInfo.InvariantCulture) : info.TimePoint.ToString(CultureInfo.InvariantCulture));
				}
				else
				{
					times = times + "|" + (DateTime.Now.Month <= 9 ? "0" + DateTime.Now.Month.ToString(CultureInfo.InvariantCulture) : DateTime.Now.Month.ToString(CultureInfo.InvariantCulture)) + "-" + (info.TimePoint <= 9 ? "0" + info.TimePoint.ToString(CultureInfo.InvariantCulture) : info.TimePoint.ToString(CultureInfo.InvariantCulture));
				}
				// Counts are joined in the same order as the times, so entry n of each list
				// describes the same bar.
				if (string.IsNullOrEmpty(userCounts))
				{
					userCounts = userCounts + info.UserCounts;
				}
				else
				{
					userCounts = userCounts + "|" + info.UserCounts;
				}
			}
			// The first argument selects a bar chart; times and counts travel as pipe-separated
			// strings such as "05-01|05-02" and "3|5".
			imgChartOfSevenDay.Src = Globals.GetSiteUrls().UrlData.FormatUrl("admin_UserStatisticeChart", new object[] { "bar", times, userCounts });
		}
		private void BindMonthAddUser()
		{
			// Month mode passes a year and a month but no day span; these TimePoint values go into
			// the chart unformatted.
			IList<UserStatisticsForDate> userPoints = Sales.GetUserAdd(drpYearOfMonth.SelectedValue, new int?(drpMonthOfMonth.SelectedValue), null);
			string times = string.Empty;
			string userCounts = string.Empty;
			foreach (UserStatisticsForDate info in userPoints)
			{
				if (string.IsNullOrEmpty(times))
				{
					times = times + info.TimePoint;
				}
				else
				{
					times = times + "|" + info.TimePoint;
				}
				if (string.IsNullOrEmpty(userCounts))
				{
					userCounts = userCounts + info.UserCounts;
				}
				else
				{
					userCounts = userCounts + "|" + info.UserCounts;
				}
			}

			imgChartOfMonth.Src = Globals.GetSiteUrls().UrlData.FormatUrl("admin_UserStatisticeChart", new object[] { "bar", times, userCounts });
			// The caption is the year, the localized year word, the month and the localized month
			// word, all from the current selections.
			litlOfMonth.Text = drpYearOfMonth.SelectedValue.ToString(CultureInfo.InvariantCulture) + ((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_String_Year")) + drpMonthOfMonth.SelectedValue.ToString(CultureInfo.InvariantCulture) + ((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_String_Month"));
		}
		private void BindYearAddUser()
		{
			// Year mode passes only the year, so the chart shows every point returned for that
			// whole year.
			IList<UserStatisticsForDate> userPoints = Sales.GetUserAdd(drpYearOfYear.SelectedValue, null, null);
			string times = string.Empty;
			string userCounts = string.Empty;
			foreach (UserStatisticsForDate info in userPoints)
			{
				if (string.IsNullOrEmpty(times))
				{
					times = times + info.TimePoint;
				}
				else
				{
					times = times + "|" + info.TimePoint;
				}
				if (string.IsNullOrEmpty(userCounts))
				{
					userCounts = userCounts + info.UserCounts;
				}
				else
				{
					userCounts = userCounts + "|" + info.UserCounts;
				}
			}
			imgChartOfYear.Src = Globals.GetSiteUrls().UrlData.FormatUrl("admin_UserStatisticeChart", new object[] { "bar", times, userCounts });
			litlOfYear.Text = drpYearOfYear.SelectedValue.ToString(CultureInfo.InvariantCulture) + ((string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_String_Year"));
		}
	}
}
