/*
 * Lists the current user's balance transactions page by page, filtered by a start and end date. On
 * first load the range defaults to the current UTC month up to tomorrow, and page 0 is shown. The
 * query button resets the pager to the first page, while paging keeps the chosen dates and moves
 * to the selected page. GetBalanceDetails builds the query, binds the returned items and copies
 * the total count to both the pager and the page-info control.
 */
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
	public class MyBalanceDetails : UserTemplatedWebControl
	{
		private Common_Advance_AccountList rptListItems;
		private ASPNET.WebControls.Pager pager;
		private CurrentPage currentPage;

        private Calendar calendarStart;
        private Calendar calendarEnd;

		private IButton btnQueryBalanceDetails;

		
		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "User/Skin-MyBalanceDetails.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.rptListItems = (Common_Advance_AccountList)FindControl("list_Common_Advance_AccountList");
			this.pager = (ASPNET.WebControls.Pager)FindControl("pager");
			this.currentPage = (CurrentPage)FindControl("currentPage");

            this.calendarStart = (Calendar)FindControl("calendarStart");
            this.calendarEnd = (Calendar)FindControl("calendarEnd");

			this.btnQueryBalanceDetails = ButtonManager.Create(FindControl("btn_Common_Advance_AccountListButton"));

            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("MyBalanceDetails", "IDS_PageTitle"), HiContext.Current.Context);
            
			// Handlers are wired on every request, before the login check, so postback clicks and
			// page changes reach them.
			this.btnQueryBalanceDetails.Click += new EventHandler(btnQueryBalanceDetails_Click);
			this.pager.IndexChanged += new EventHandler(pager_IndexChanged);

			if (!this.Page.IsPostBack)
			{
				if (HiContext.Current.User.IsAnonymous || HiContext.Current.User.IsManager)
				{
					base.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("login", new object[]
					{
						base.Page.Request.RawUrl
					}), true);
				}

                // First day of the current UTC month. On the 15th, AddDays(-15 + 1) goes back 14
                // days to the 1st.
                this.calendarStart.SelectedDate = DateTime.UtcNow.AddDays(-DateTime.UtcNow.Day + 1);
                // One day past the current UTC time.
                this.calendarEnd.SelectedDate = DateTime.UtcNow.AddDays(1);

                GetBalanceDetails();
			}
		}


		private void pager_IndexChanged(object sender, EventArgs e)
		{
			GetBalanceDetails();
		}


		private void btnQueryBalanceDetails_Click(object sender, EventArgs e)
		{
			// A new search starts again at page 0, so a page index from an earlier, longer result
			// is not reused.
			this.pager.PageIndex = 0;
			this.GetBalanceDetails();
		}
		
		private void GetBalanceDetails()
		{
			BalanceDetailsQuery query = new BalanceDetailsQuery();
            query.FromDate = this.calendarStart.SelectedDate;
            query.ToDate = this.calendarEnd.SelectedDate;
			// The pager's current index picks which page of the date-filtered results is returned.
			query.Page.PageIndex = this.pager.PageIndex;
			RecordTable accountByUserId = UserControlPanel.GetBalanceDetails(query);
			this.rptListItems.DataSource = accountByUserId.Items;
			this.rptListItems.DataBind();
			// The total is set on the pager before CalculateTotalPages runs, so the page count
			// below uses the new total.
			this.pager.TotalRecords = (this.currentPage.TotalRecords = accountByUserId.TotalRecords);
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
        }
	}
}
