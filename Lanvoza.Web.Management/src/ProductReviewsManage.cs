/*
 * Shows an admin list of product reviews filtered by a ProductSearch control, paged by a pager,
 * with single reviews deletable. Unlike the product lists, its state stays in the controls across
 * postbacks rather than in the URL. The search control's ProductQuery and the pager's own index
 * drive BindPtReview, which the search, paging and successful-delete handlers call.
 */
using System;
using System.Web;
using Lanvoza.Commodities.Components;
using Lanvoza.Comments.Components;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System.Globalization;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    [System.Web.UI.ParseChildren(true), PrivilegeCheck(Privilege.ProductReviews)]
    public class ProductReviewsManage : AdminFramedTemplatedWebControl
    {
        private ProductSearch productSearch;
        private DataList dlstPtReviews;
        private ASPNET.WebControls.Pager pager;

        protected override void AttachChildControls()
        {
            this.productSearch = (ProductSearch)this.FindControl("productSearch");
            this.dlstPtReviews = (DataList)this.FindControl("dlstPtReviews");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");

            this.productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(productSearch_ReSearch);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            this.dlstPtReviews.DeleteCommand += new DataListCommandEventHandler(dlstPtReviews_DeleteCommand);

            if (!Page.IsPostBack)
            {
                this.BindPtReview();
            }
        }

        /// <summary>
        /// A new search resets the pager to index 0 before binding, so the results start on the
        /// first page.
        /// </summary>
        private void productSearch_ReSearch(object sender, EventArgs e)
        {
            this.pager.PageIndex = 0;
            this.BindPtReview();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindPtReview();
        }

        /// <summary>
        /// The item's CommandArgument is parsed as a culture-invariant integer review id. The list
        /// is rebound only when DeleteProductReview reports a positive count.
        /// </summary>
        private void dlstPtReviews_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            int id = Convert.ToInt32(e.CommandArgument, CultureInfo.InvariantCulture);
            if (ProductComments.DeleteProductReview(id) > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewsManage", "IDS_Message_Delete_Success"), true);
                this.BindPtReview();
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewsManage", "IDS_Message_Delete_Error"), false);
            }
        }

        /// <summary>
        /// Keywords are split on "|" and empty pieces are dropped, so "red||shoe" adds "red" and
        /// "shoe". Page size comes from the search control, the page index from the pager, and the
        /// sort is fixed to newest ReviewDate first. The pager gets the total returned through the
        /// out parameter.
        /// </summary>
        private void BindPtReview()
        {
            ProductQuery pQuery = this.productSearch.Item;

            ProductReviewQuery query = new ProductReviewQuery();
            string[] skeywords = null;
            if (!string.IsNullOrEmpty(pQuery.Keywords))
            {
                skeywords = pQuery.Keywords.Split('|');
                if (skeywords.Length > 0)
                {
                    for (int i = 0; i < skeywords.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(skeywords[i]))
                        {
                            query.Keywords.Add(skeywords[i]);
                        }
                    }
                }
            }
            query.CategoryId = pQuery.CategoryId;
            query.SKU = pQuery.SKU;
            query.BrandId = pQuery.BrandId;
            query.Page.PageSize = pQuery.Page.PageSize;
            query.Page.PageIndex = this.pager.PageIndex;
            query.Page.SortOrder = "Desc";
            query.Page.SortBy = "ReviewDate";
            int total = 0;
            System.Data.DataSet ds = ProductComments.GetProductReviews(out total, query);
            this.dlstPtReviews.DataSource = ds.Tables[0].DefaultView;
            this.dlstPtReviews.DataBind();
            this.pager.PageSize = query.Page.PageSize;
            this.pager.TotalRecords = total;
        }
    }
}
