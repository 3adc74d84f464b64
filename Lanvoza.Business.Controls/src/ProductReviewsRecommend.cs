/*
 * Lists one page of a product's reviews of type PtProductVouchReview, together with their replies,
 * and drives a pager and a page-position display. On the first request, AttachChildControls reads
 * ProductId from the query string and calls BindPtVouchReviewsAndReplys. That method builds the
 * query, binds the first result table to the list and passes the record count to both paging
 * controls.
 */
using System;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using System.Web.UI;
using Lanvoza.SystemServices;
using System.Web.UI.WebControls;
using System.Data;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
    public class ProductReviewsRecommend : Lanvoza.Web.Controls.TemplatedWebControl
	{
        private DataList dlstPtVouchReviews;
        private CurrentPage currentPageVouch;
        private ASPNET.WebControls.Pager pagerVouch;

        HiContext hiContext = HiContext.Current;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-ProductReviewsRecommend.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            dlstPtVouchReviews = (DataList)FindControl("dlstPtVouchReviews");

            currentPageVouch = (CurrentPage)FindControl("currentPageVouch");
            pagerVouch = (ASPNET.WebControls.Pager)FindControl("pagerVouch");

            if (!Page.IsPostBack)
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

                BindPtVouchReviewsAndReplys(productId);
            }
        }

        private void BindPtVouchReviewsAndReplys(int productId)
        {
            ProductReviewsAndReplysQuery query = new ProductReviewsAndReplysQuery();
            // Page size flows from the query's default into the pager, while the page index flows
            // from the pager into the query, so the pager's current page decides which rows are
            // fetched.
            pagerVouch.PageSize = query.Page.PageSize;
            query.Page.PageIndex = pagerVouch.PageIndex;


            query.ReviewType = ReviewType.PtProductVouchReview;
            query.ProductId = productId;

            int recordCount = 0;
            // recordCount is filled through the out parameter and is what the paging controls use;
            // the list binds to the first table of the returned set.
            DataSet ds = ProductCatalog.GetProductReviewsAndReplys(query, out recordCount);

            dlstPtVouchReviews.DataSource = ds.Tables[0].DefaultView;
            dlstPtVouchReviews.DataBind();

            //分页
            pagerVouch.TotalRecords = currentPageVouch.TotalRecords = recordCount;
            // Both paging controls get the same total; the pager is asked for the page count only
            // after its total is set, so these lines must stay in this order.
            currentPageVouch.TotalPages = pagerVouch.CalculateTotalPages();
            currentPageVouch.PageIndex = pagerVouch.PageIndex;
        }

	}
}
