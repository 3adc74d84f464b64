/*
 * Lists the current user's balance withdrawal requests page by page, filtered by date range and by
 * the status chosen in a drop-down. On first load anonymous users and managers are redirected to
 * login. The range then defaults to the current UTC month up to tomorrow, and page 0 is bound. The
 * query button resets to page 0, while paging keeps the filters. GetBalanceDrawRequest collects
 * the filters and page index, queries for the current user id, binds the items and updates the
 * pager and the page-info control.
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
	public class MyBalanceDrawRequest : UserTemplatedWebControl
	{
		private Common_Advance_RequestMoneyList rptListItems;
		private ASPNET.WebControls.Pager pager;
		private CurrentPage currentPage;
        private Calendar calendarStart;
        private Calendar calendarEnd;
		private Common_Advance_RequestMoneySelect dropBanlanceDrawRequestStatus;
		private IButton btnQueryBalanceDrawRequest;
	
		
		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "User/Skin-MyBalanceDrawRequest.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.rptListItems = (Common_Advance_RequestMoneyList)FindControl("list_Common_Advance_RequestMoneyList");
			this.pager = (ASPNET.WebControls.Pager)FindControl("pager");
			this.currentPage = (CurrentPage)FindControl("currentPage");
            this.calendarStart = (Calendar)FindControl("calendarStart");
            this.calendarEnd = (Calendar)FindControl("calendarEnd");
			this.dropBanlanceDrawRequestStatus = (Common_Advance_RequestMoneySelect)FindControl("drop_Common_Advance_RequestMoneySelect");
			this.btnQueryBalanceDrawRequest = ButtonManager.Create(FindControl("btn_Common_Advance_RequestMoneyButton"));
			
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("MyBalanceDrawRequest", "IDS_PageTitle"), HiContext.Current.Context);
           
			// Handlers are wired on every request so postback events reach them.
			this.btnQueryBalanceDrawRequest.Click += new EventHandler(btnQueryBalanceDrawRequest_Click);
			this.pager.IndexChanged += new EventHandler(pager_IndexChanged);

			if (!this.Page.IsPostBack)
			{
				// Both anonymous visitors and managers go to login, and passing true ends the
				// request there.
				if (HiContext.Current.User.IsAnonymous || HiContext.Current.User.IsManager)
				{
					base.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("login", new object[]
					{
						base.Page.Request.RawUrl
					}), true);
				}

                // First day of the current UTC month. On the 20th, AddDays(-20 + 1) goes back 19
                // days to the 1st.
                this.calendarStart.SelectedDate = DateTime.UtcNow.AddDays(-DateTime.UtcNow.Day + 1);
                this.calendarEnd.SelectedDate = DateTime.UtcNow.AddDays(1);

                GetBalanceDrawRequest();
			}
		}


		private void pager_IndexChanged(object sender, EventArgs e)
		{
			GetBalanceDrawRequest();
		}
		private void btnQueryBalanceDrawRequest_Click(object sender, EventArgs e)
		{
			// Changing the filters starts again at page 0 so an earlier page index is not carried
			// over.
			this.pager.PageIndex = 0;
			this.GetBalanceDrawRequest();
		}

		public void GetBalanceDrawRequest()
		{
			BalanceDrawRequestQuery query = new BalanceDrawRequestQuery();
            query.FromDate = this.calendarStart.SelectedDate;
            query.ToDate = this.calendarEnd.SelectedDate;
			// The status chosen in the drop-down narrows the requests by their deal result.
			query.DealResult = this.dropBanlanceDrawRequestStatus.SelectedValue;
			query.Page.PageIndex = this.pager.PageIndex;
			// The user id is passed beside the query rather than inside it.
			RecordTable balanceDrawRequests = UserControlPanel.GetBalanceDrawRequests(query, HiContext.Current.User.UserId);
			this.rptListItems.DataSource = balanceDrawRequests.Items;
			this.rptListItems.DataBind();
			// The total is set before CalculateTotalPages so the page count reflects this result.
			this.pager.TotalRecords = (this.currentPage.TotalRecords = balanceDrawRequests.TotalRecords);
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
		}
	}
}
