/*
 * Shows the signed-in member's frozen balance entries one page at a time. On first load it sends
 * anonymous users and managers to the login page with the current URL, then loads the first page.
 * Changing the pager index reloads the list. Each load queries by the pager index, binds the
 * items, and copies the totals to the pager and the page indicator.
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
	public class MyBalanceFreezeDetails : UserTemplatedWebControl
	{
		private Common_Advance_FrozenMoneyList rptListItems;
		private ASPNET.WebControls.Pager pager;
		private CurrentPage currentPage;

        
		protected override void OnInit(EventArgs e)
		{
			if (this.SkinName == null)
			{
				this.ExternalSkinFileName = "User/Skin-MyBalanceFreezeDetails.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.rptListItems = (Common_Advance_FrozenMoneyList)FindControl("list_Common_Advance_FrozenMoneyList");
			this.pager = (ASPNET.WebControls.Pager)FindControl("pager");
			this.currentPage = (CurrentPage)FindControl("currentPage");

             
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("MyBalanceFreezeDetails", "IDS_PageTitle"), HiContext.Current.Context);
            
			// Attached on every request so that postback page changes still reach the handler.
			this.pager.IndexChanged += new EventHandler(pager_IndexChanged);

			if (!this.Page.IsPostBack)
			{
				if (HiContext.Current.User.IsAnonymous || HiContext.Current.User.IsManager)
				{
					// Passing true ends the response, so the data load below is never reached for
					// these users.
					base.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("login", new object[]
					{
						base.Page.Request.RawUrl
					}), true);
				}
                GetBalanceFreezeDetails();
			}
		}


		private void pager_IndexChanged(object sender, EventArgs e)
		{
			GetBalanceFreezeDetails();
		}


		public void GetBalanceFreezeDetails()
		{
			BalanceFreezeDetailsQuery query = new BalanceFreezeDetailsQuery();
			// Only the page index is set on the query; every other field keeps its default.
			query.Page.PageIndex = this.pager.PageIndex;
			RecordTable accountFreeze = UserControlPanel.GetBalanceFreezeDetails(query);
			this.rptListItems.DataSource = accountFreeze.Items;
			this.rptListItems.DataBind();
			// TotalRecords must be set on the pager before CalculateTotalPages, because the page
			// count is derived from it.
			this.pager.TotalRecords = (this.currentPage.TotalRecords = accountFreeze.TotalRecords);
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
		}
        
	}
}
