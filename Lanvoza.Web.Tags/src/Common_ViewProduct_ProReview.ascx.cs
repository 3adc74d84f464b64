/*
 * Lists the reviews and replies of the product named by the ProductId query string, in a skinned
 * DataList with a pager. On the first, non-postback load, AttachChildControls finds both child
 * controls and hides the pager when PageControl is false. It then reads the product id and calls
 * BindPtReviewsAndReplys. That method builds the query from the pager's page index, fetches one
 * page through ProductComments and hands the total count back to the pager.
 */
using ASPNET.WebControls;
using Lanvoza.Comments.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Common_ViewProduct_ProReview : AscxTemplatedWebControl
    {
        private DataList dlstPtReviews;
        private Pager pager;
        private bool pageControl = true;

        /// <summary>
        /// 设置为True时控件里包含控制控件,设置为false则为无
        /// </summary>
        public bool PageControl
        {
            get
            {
                return this.pageControl;
            }
            set
            {
                this.pageControl = value;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                SkinName = "/ascx/tags/Common_ViewProduct_ProReview/Skin-Common_ViewProduct_ProReview.ascx";
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            dlstPtReviews = (DataList)this.FindControl("dlstPtReviews");
            pager = (Pager)this.FindControl("pager");
            if (!Page.IsPostBack)
            {
                if (!this.PageControl)
                {
                    pager.Visible = false;
                }
                // A missing ProductId, or one that does not parse, leaves the id at the fallback
                // 0, which is still queried.
                int productId = 0;
                if (this.Page.Request.QueryString["ProductId"] != null)
                {
                    productId = Globals.SafeInt(this.Page.Request.QueryString["ProductId"].ToString(), 0);
                }
                BindPtReviewsAndReplys(productId);
            }
        }

        private void BindPtReviewsAndReplys(int productId)
        {
            ProductReviewAndReplyQuery productReviewAndReplyQuery = new ProductReviewAndReplyQuery();
            // The page size comes from the query's own default and is pushed to the pager so both
            // agree; the page index flows the other way, from pager to query.
            pager.PageSize = productReviewAndReplyQuery.PageSize;
            productReviewAndReplyQuery.PageIndex = pager.PageIndex;
            productReviewAndReplyQuery.ProductId = productId;
            DbQueryResult productReviewsAndReplys = ProductComments.GetProductReviewsAndReplys(productReviewAndReplyQuery);

            // Only the first table of the returned DataSet is bound.
            dlstPtReviews.DataSource = ((DataSet)productReviewsAndReplys.Data).Tables[0].DefaultView;
            dlstPtReviews.DataBind();
            pager.TotalRecords = productReviewsAndReplys.TotalRecords;
        }
    }

}
