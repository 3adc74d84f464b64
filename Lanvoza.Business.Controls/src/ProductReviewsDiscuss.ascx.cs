/*
 * Lists a product's reviews of type Discern, with their replies, for the ProductId query value,
 * one page at a time. Only the first request binds, and a missing or non-integer id leaves the
 * list unbound. The query object's default page size is copied into the pager, and the pager's
 * index chooses the page. The returned total count drives both the pager and the current-page
 * display.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
	public class ProductReviewsDiscuss : TemplatedWebControl
	{
		protected override void OnInit(EventArgs e)
		{

			if (SkinName == null)
			{
				this.ExternalSkinFileName = "Skin-ProductReviewsDiscuss.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}

			base.OnInit(e);
		}
		System.Web.UI.WebControls.DataList dlstPtDiscussReviews;
		CurrentPage currentPageDiscuss;
		ASPNET.WebControls.Pager pagerDiscuss;
		protected override void AttachChildControls()
		{
			this.dlstPtDiscussReviews = (System.Web.UI.WebControls.DataList)FindControl("dlstPtDiscussReviews");
			this.currentPageDiscuss = (CurrentPage)FindControl("currentPageDiscuss");
			this.pagerDiscuss = (ASPNET.WebControls.Pager)FindControl("pagerDiscuss");
			if (!this.Page.IsPostBack)
			{
				this.ViewState["ProductId"] = hiContext.Context.Server.UrlDecode(Page.Request.QueryString["ProductId"]);
				if (this.ViewState["ProductId"] == null)
				{
					return;
				}
				//获取商品ProductId
				int productId;
				// A value that is present but not an integer, such as "abc", returns without
				// binding the list.
				if (!int.TryParse(this.ViewState["ProductId"].ToString(), out productId))
				{
					return;
				}
				this.BindPtDiscussReviewsAndReplys(productId);
			}
		}
		private void BindPtDiscussReviewsAndReplys(int productId)
		{
			ProductReviewsAndReplysQuery productDiscussReviewsAndReplysQuery = new ProductReviewsAndReplysQuery();
			// The page size follows the query default; the index comes from pagerDiscuss.
			this.pagerDiscuss.PageSize = productDiscussReviewsAndReplysQuery.Page.PageSize;
			productDiscussReviewsAndReplysQuery.Page.PageIndex = this.pagerDiscuss.PageIndex;
			productDiscussReviewsAndReplysQuery.ReviewType = ReviewType.Discern;
			productDiscussReviewsAndReplysQuery.ProductId = productId;
			int totalRecords = 0;
			DataSet dataSetDiscuss = ProductCatalog.GetProductReviewsAndReplys(productDiscussReviewsAndReplysQuery, out totalRecords);
			this.dlstPtDiscussReviews.DataSource = dataSetDiscuss.Tables[0].DefaultView;
			this.dlstPtDiscussReviews.DataBind();
			// Both controls receive the same total before the pager computes the page count for
			// the display.
			this.pagerDiscuss.TotalRecords = this.currentPageDiscuss.TotalRecords = totalRecords;
			this.currentPageDiscuss.TotalPages = this.pagerDiscuss.CalculateTotalPages();
			this.currentPageDiscuss.PageIndex = this.pagerDiscuss.PageIndex;
		}
		/// <summary>
		/// Captured from HiContext.Current when the control is constructed.
		/// </summary>
		HiContext hiContext = HiContext.Current;
	}
}
