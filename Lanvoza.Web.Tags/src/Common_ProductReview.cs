/*
 * Shows a paged list of product reviews with their replies for the query-string product id,
 * refreshed through a list callback panel and a pager callback panel. Attaching finds the list,
 * both panels and the pager directly on this control, wires the callbacks and binds the first
 * page. The list's rebind event fetches the page again and writes the list into the callback
 * output, while the pager callback re-renders only the pager.
 */
namespace Lanvoza.Web.Tags
{
    using ASPNET.WebControls;
    using Lanvoza.Comments.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;

    public class Common_ProductReview : AscxTemplatedWebControl
    {
        private CallBack cbPage;
        private CallBack cbProductReviews;
        private ASPNET.WebControls.Pager pager;
        private int productId;
        private TemplatedList dlstProductReviews;

        public Common_ProductReview()
        {
            base.ID = "list_Common_ProductReview";
        }

        protected override void AttachChildControls()
        {
            this.productId = Globals.SafeInt(this.Page.Request.QueryString["ProductId"], 0);
            this.cbProductReviews = (CallBack) this.FindControl("cbProductReviews");
            this.dlstProductReviews = (TemplatedList) this.FindControl("dlstProductReviews");
            this.cbPage = (CallBack) this.FindControl("cbReviewPage");
            this.pager = (ASPNET.WebControls.Pager) this.FindControl("pagerReview");
            this.cbProductReviews.Callback += new CallBack.CallbackEventHandler(this.cbProductReviews_Callback);
            this.dlstProductReviews.CallBackReBindData += new CallBackReBindDataEventHandler(this.dlstProductReviews_CallBackReBindData);
            this.cbPage.Callback += new CallBack.CallbackEventHandler(this.cbPage_Callback);
            this.BindPtReviewsAndReplys();
        }

        private void BindPtReviewsAndReplys()
        {
            ProductReviewAndReplyQuery page = new ProductReviewAndReplyQuery();
            // Five rows per page are set on both the query and the pager, and the pager's index
            // then picks which page is fetched.
            this.pager.PageSize = (page.PageSize = 5);
            page.PageIndex = this.pager.PageIndex;
            page.ProductId = this.productId;
            DbQueryResult productReviewsAndReplys = ProductComments.GetProductReviewsAndReplys(page);
            // The result data must be a DataSet; the first table's default view is bound, so the
            // review rows are expected in table 0.
            this.dlstProductReviews.DataSource = ((DataSet) productReviewsAndReplys.Data).Tables[0].DefaultView;
            this.dlstProductReviews.DataBind();
            // The same total goes to the list and the pager, and the pager's page index is then
            // taken from the list so both agree.
            this.pager.TotalRecords = this.dlstProductReviews.TotalRecords = productReviewsAndReplys.TotalRecords;
            this.pager.PageSize = this.dlstProductReviews.PageSize = page.PageSize;
            this.pager.PageIndex = this.dlstProductReviews.PageIndex;
        }

        private void cbPage_Callback(object sender, CallBackEventArgs e)
        {
            this.pager.RenderControl(e.Output);
        }

        private void cbProductReviews_Callback(object sender, CallBackEventArgs e)
        {
            this.dlstProductReviews.CallBackTrigger((CallBack) sender, e);
        }

        private void dlstProductReviews_CallBackReBindData(object sender, CallBackReBindEventArgs e)
        {
            // Rebind first so the rendered list matches the current page.
            this.BindPtReviewsAndReplys();
            this.dlstProductReviews.RenderControl(e.Output);
        }

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "/ascx/tags/Common_ViewProduct/Skin-Common_ProductReview.ascx";
            }
            base.OnInit(e);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            set
            {
            }
        }

        public const string TagID = "list_Common_ProductReview";
    }
}
