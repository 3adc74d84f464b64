/*
 * Lists the public-praise reviews and replies of the product named by the ProductId query value,
 * one page at a time. Only the first request binds; a missing or non-integer id leaves the list
 * unbound. Binding copies the query's default page size into the pager and takes the page index
 * from the pager. It then fetches that page with the total record count and feeds the total to
 * both the pager and the current-page display.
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
	public class ProductReviewsAll : TemplatedWebControl
	{
		protected override void OnInit(EventArgs e)
		{

			if (SkinName == null)
			{
				this.ExternalSkinFileName = "Skin-ProductReviewsAll.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}

			base.OnInit(e);
		}

		DataList dlstPtReviews;
		CurrentPage currentPage;
		ASPNET.WebControls.Pager pager;
		protected override void AttachChildControls()
		{
			this.dlstPtReviews = (DataList)FindControl("dlstPtReviews");
			this.currentPage = (CurrentPage)FindControl("currentPage");
			this.pager = (ASPNET.WebControls.Pager)FindControl("pager");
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
				this.BindPtReviewsAndReplys(productId);
			}
		}

		private void BindPtReviewsAndReplys(int productId)
		{
			ProductReviewsAndReplysQuery productReviewsAndReplysQuery = new ProductReviewsAndReplysQuery();
			// The page size is the default of a freshly built query object, so the pager always
			// follows it. The pager's current index selects which page is fetched.
			this.pager.PageSize = productReviewsAndReplysQuery.Page.PageSize;
			productReviewsAndReplysQuery.Page.PageIndex = this.pager.PageIndex;
			productReviewsAndReplysQuery.ReviewType = ReviewType.PublicPraise;
			productReviewsAndReplysQuery.ProductId = productId;
			int totalRecords = 0;

			DataSet dataSet = ProductCatalog.GetProductReviewsAndReplys(productReviewsAndReplysQuery, out totalRecords);
			this.dlstPtReviews.DataSource = dataSet.Tables[0].DefaultView;
			this.dlstPtReviews.DataBind();
			// TotalRecords must be set before CalculateTotalPages is called, since the page count
			// is derived from the pager.
			this.pager.TotalRecords = this.currentPage.TotalRecords = totalRecords;
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;

		}

		/// <summary>
		/// Captured from HiContext.Current when this control object is constructed.
		/// </summary>
		HiContext hiContext = HiContext.Current;
	}
}
