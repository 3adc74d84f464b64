/*
 * Shows one page of the product's reviews and their replies. On the first request
 * AttachChildControls can hide the paging controls, reads ProductId from the query string, and
 * binds the review DataList along with the pager and page counter. Postbacks do not rebind here.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Lanvoza.Web.Validator;

namespace Lanvoza.Business.Controls
{
    public class Common_ViewProduct_ProReview : TemplatedWebControl
    {
        private DataList dlstPtReviews;
        private CurrentPage currentPage;
        private ASPNET.WebControls.Pager pager;
        /// <summary>
        /// True by default; when false, the page counter and pager are hidden, but the reviews are
        /// still bound.
        /// </summary>
        private bool pageControl = true;

        public bool PageControl
        {
            get { return pageControl; }
            set { pageControl = value; }
        }

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Tags/Common_ViewProduct_ProReview/Skin-Common_ViewProduct_ProReview.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            dlstPtReviews = (DataList)this.FindControl("dlstPtReviews");
            currentPage = (CurrentPage)this.FindControl("currentPage");
            pager = (ASPNET.WebControls.Pager)this.FindControl("pager");

            if (!Page.IsPostBack)
            {
                if (!PageControl)
                {
                    currentPage.Visible = false;
                    pager.Visible = false;
                }

                int productId = 0;
                // A missing or non-numeric id does not stop binding; the query then runs with
                // product id 0.
                if (Page.Request.QueryString["ProductId"] != null)
                {
                    productId = Globals.SafeInt(Page.Request.QueryString["ProductId"].ToString(), 0);
                }

                BindPtReviewsAndReplys(productId);
            }
        }

        private void BindPtReviewsAndReplys(int productId)
        {


            ProductReviewsAndReplysQuery reviewsQuery = new ProductReviewsAndReplysQuery();

            // Page size goes from the query defaults to the pager, and the page index from the
            // pager to the query.
            pager.PageSize = reviewsQuery.Page.PageSize;
            reviewsQuery.Page.PageIndex = pager.PageIndex;
            reviewsQuery.ReviewType = ReviewType.PtReviews;
            reviewsQuery.ProductId = productId;

            int toTalReviews = 0;


            DataSet dsReviewAndReplys = ProductCatalog.GetProductReviewsAndReplys(reviewsQuery, out toTalReviews);
            dlstPtReviews.DataSource = dsReviewAndReplys.Tables[0].DefaultView;
            dlstPtReviews.DataBind();

            // TotalRecords is assigned before CalculateTotalPages so the page count reflects this
            // query's total.
            pager.TotalRecords = currentPage.TotalRecords = toTalReviews;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
        }
    }
}
