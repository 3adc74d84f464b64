/*
 * A templated control that lists group purchases with search and paging controls taken from its
 * skin. AttachChildControls finds the skin's controls, hooks the search and footer pager events
 * and calls GetGroupPurchase on first load only. After that, a new search, a page change and a
 * reset drive the page through those handlers.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Promotions.Components;
using Lanvoza.Shopping.Components;
using Lanvoza.Web.Controls;
using ASPNET.WebControls;
using Lanvoza.Web.Tags;
namespace Lanvoza.Web.Components
{
	[ParseChildren(true)]
	public class GroupPurchase : TemplatedWebControl
	{
		/// <summary>
		/// The default skin applies only when the page has not set one.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			if (base.SkinName == null)
			{
				base.SkinName = "Skin-GroupPurchase.html";
			}
			base.OnInit(e);
		}
		Common_CutdownSearch cutdownSearch;
		Common_Search_CountPageResult litSearchResultPage;
		CurrentPage currentPageHead;
		CurrentPage currentPageFoot;
		Pager pagerHead;
		Pager pagerFoot;
		Common_GoodsList_Group rptListItems;
		System.Web.UI.WebControls.Literal litCount;
		System.Web.UI.WebControls.Literal litPageSize;
		System.Web.UI.WebControls.Literal litTotalPages;
		/// <summary>
		/// FindControl returns null for controls the skin lacks, so the search and footer pager are
		/// checked before their events are hooked.
		/// </summary>
		protected override void AttachChildControls()
		{
			this.cutdownSearch = (Common_CutdownSearch)this.FindControl("search_Common_CutdownSearch");
			this.litSearchResultPage = (Common_Search_CountPageResult)this.FindControl("lit_Common_Search_CountPageResult");
			this.rptListItems = (Common_GoodsList_Group)this.FindControl("list_Common_GoodsList_Group");
			this.currentPageHead = (CurrentPage)this.FindControl("currentPageHead");
			this.currentPageFoot = (CurrentPage)this.FindControl("currentPageFoot");
			this.pagerHead = (Pager)this.FindControl("pagerHead");
			this.pagerFoot = (Pager)this.FindControl("pagerFoot");
			this.litCount = (System.Web.UI.WebControls.Literal)this.FindControl("litCount");
			this.litPageSize = (System.Web.UI.WebControls.Literal)this.FindControl("litPageSize");
			this.litTotalPages = (System.Web.UI.WebControls.Literal)this.FindControl("litTotalPages");
			if (this.cutdownSearch != null)
			{
				this.cutdownSearch.ReSearch += new Common_CutdownSearch.ReSearchEventHandler(cutdownSearch_ReSearch);
				this.cutdownSearch.ReSet += new Common_CutdownSearch.ResetEventHandler(cutdownSearch_ReSet);
			}
			if (this.pagerFoot != null)
			{
				this.pagerFoot.IndexChanged += new EventHandler(pagerFoot_IndexChanged);
			}
			PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("GroupPurchase", "IDS_PageTitle"), Lanvoza.SystemServices.HiContext.Current.Context);
			// Postbacks reload through the event handlers instead, so the first load is the only
			// direct call.
			if (!Page.IsPostBack)
			{
				GetGroupPurchase();
			}
		}
		private void cutdownSearch_ReSearch(object sender, EventArgs e)
		{
			// A new search starts again from the first page.
			this.pagerFoot.PageIndex = 0;
			this.GetGroupPurchase();
		}
		private void cutdownSearch_ReSet(object sender, EventArgs e)
		{
			// Reset is left to the search control itself; nothing is reloaded here.
			this.cutdownSearch.reSetSearch();
		}
		private void GetGroupPurchase()
		{
		}
		private void pagerFoot_IndexChanged(object sender, EventArgs e)
		{
			this.GetGroupPurchase();
		}
	}
}
