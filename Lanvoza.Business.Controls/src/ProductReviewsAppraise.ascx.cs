/*
 * Lists the product's reviews of type EvaluationIndentReview, with their replies, for the
 * ProductId query value, one page at a time. Only the first request binds, and a missing or
 * non-integer id leaves the list empty. The query object supplies the page size and the pager
 * supplies the page index. The returned total count feeds both the pager and the current-page
 * control.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
	public class ProductReviewsAppraise : TemplatedWebControl
	{
		protected override void OnInit(EventArgs e)
		{

			if (SkinName == null)
			{
				this.ExternalSkinFileName = "Skin-ProductReviewsAppraise.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}

			base.OnInit(e);
		}

		DataList dlstPtValueReviews;
		CurrentPage currentPageValue;
		ASPNET.WebControls.Pager pagerValue;
		protected override void AttachChildControls()
		{
			this.dlstPtValueReviews = (DataList)FindControl("dlstPtValueReviews");
			this.currentPageValue = (CurrentPage)FindControl("currentPageValue");
			this.pagerValue = (ASPNET.WebControls.Pager)FindControl("pagerValue");
			if (!this.Page.IsPostBack)
			{
				this.ViewState["ProductId"] = hiContext.Context.Server.UrlDecode(Page.Request.QueryString["ProductId"]);
				if (this.ViewState["ProductId"] == null)
				{
					return;
				}
				int productId;
				if (!int.TryParse(this.ViewState["ProductId"].ToString(), out productId))
				{
					return;
				}
				this.BindPtValueReviewsAndReplys(productId);
			}
		}
		private void BindPtValueReviewsAndReplys(int productId)
		{
			ProductReviewsAndReplysQuery productReviewsAndReplysValueQuery = new ProductReviewsAndReplysQuery();
			// Page size comes from the new query's default, and the fetched page is whichever
			// index pagerValue currently holds.
			this.pagerValue.PageSize = productReviewsAndReplysValueQuery.Page.PageSize;
			productReviewsAndReplysValueQuery.Page.PageIndex = this.pagerValue.PageIndex;
			productReviewsAndReplysValueQuery.ReviewType = ReviewType.EvaluationIndentReview;
			productReviewsAndReplysValueQuery.ProductId = productId;
			int totalRecords = 0;

			DataSet dataSet = ProductCatalog.GetProductReviewsAndReplys(productReviewsAndReplysValueQuery, out totalRecords);
			this.dlstPtValueReviews.DataSource = dataSet.Tables[0].DefaultView;
			this.dlstPtValueReviews.DataBind();
			// Total records go to both controls first, then the pager derives the page count the
			// display shows.
			this.pagerValue.TotalRecords = this.currentPageValue.TotalRecords = totalRecords;
			this.currentPageValue.TotalPages = this.pagerValue.CalculateTotalPages();
			this.currentPageValue.PageIndex = this.pagerValue.PageIndex;
		}
		/// <summary>
		/// Set from HiContext.Current when the control is constructed.
		/// </summary>
		HiContext hiContext = HiContext.Current;
	}
}
