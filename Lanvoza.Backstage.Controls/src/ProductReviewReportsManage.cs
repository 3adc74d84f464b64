/*
 * Moderator page that lists products with their reviews and replies in three nested DataLists and
 * allows deleting at each level. BindPtReview loads one page from
 * ProductCatalogManager.GetProductReviews into the outer list, using the search query and the
 * pager's index. Delete handlers for the inner lists are attached from the ItemCreated event of
 * their parent list, so nested commands reach this class. Each delete shows a resource message and
 * rebinds only on success.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.ProductReviewModerator)]
    public class ProductReviewReportsManage : AdminFramedTemplatedWebControl
    {
        private ProductSearch productSearch;
        private DataList dlstPts;
        private CurrentPage currentPage;
        private Pager pager;


        /// <summary>
        /// A SkinName set by the page overrides the default skin path, chosen before base.OnInit
        /// runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-ProductReviewReportsManage.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);

        }

        protected override void AttachChildControls()
        {
            this.productSearch = (ProductSearch)this.FindControl("productSearch");
            this.dlstPts = (DataList)this.FindControl("dlstPts");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.pager = (Pager)this.FindControl("pager");


            // Wired on every request so that postback events from the search, the pager and the
            // outer list reach their handlers. Data is bound here only on the first request.
            this.productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(this.productSearch_ReSearch); ;
            this.dlstPts.ItemCreated += new DataListItemEventHandler(dlstPts_ItemCreated);
            this.dlstPts.DeleteCommand += new DataListCommandEventHandler(dlstPts_DeleteCommand);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged); ;
            if (!Page.IsPostBack)
            {
                this.BindPtReview();
            }
        }

        private void BindPtReview()
        {
            // Page size comes from the search query and page index from the pager. The trailing
            // argument 2 is passed to GetProductReviews as it stands.
            Lanvoza.Common.ProductQuery query = productSearch.Item;
            this.pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = this.pager.PageIndex;
            int reviewCount;
            DataSet ptReviews = ProductCatalogManager.GetProductReviews(query, out reviewCount, 2);
            // Only the first table of the returned DataSet is bound. reviewCount, returned through
            // the out parameter, drives the pager and CurrentPage totals.
            dlstPts.DataSource = ptReviews.Tables[0].DefaultView;
            dlstPts.DataBind();
            this.pager.TotalRecords = this.currentPage.TotalRecords = reviewCount;
            currentPage.TotalPages = this.pager.CalculateTotalPages();
            currentPage.PageIndex = this.pager.PageIndex;
        }

        private void productSearch_ReSearch(object sender, System.EventArgs e)
        {
            // Resets to the first page so that a narrower search does not leave the pager past the
            // last page of results.
            this.pager.PageIndex = 0;
            this.BindPtReview();
        }

        private void dlstPts_ItemCreated(object sender, DataListItemEventArgs e)
        {
            // Only item types that carry data hold the nested list; header, footer and separator
            // items are skipped.
            if (e.Item.ItemType == ListItemType.AlternatingItem ||
                e.Item.ItemType == ListItemType.EditItem ||
                e.Item.ItemType == ListItemType.Item ||
                e.Item.ItemType == ListItemType.SelectedItem)
            {

                DataList dlstChat = e.Item.FindControl("dlstPtReviews") as DataList;
                if (dlstChat != null)
                {
                    // ItemCreated also runs when items are rebuilt from view state on postback.
                    // Attaching here keeps the nested list's commands routed to this class on
                    // every request.
                    dlstChat.ItemCreated += new DataListItemEventHandler(dlstPtReviews_ItemCreated);
                    dlstChat.DeleteCommand += new DataListCommandEventHandler(dlstPtReviews_DeleteCommand);
                }
            }
        }

        private void dlstPts_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            // CommandArgument here is a product ID. A non-numeric argument makes Convert.ToInt32
            // throw a FormatException.
            int productId = Convert.ToInt32(e.CommandArgument, CultureInfo.InvariantCulture);
            int deletedRows = ProductCatalogManager.DeleteProductReviews(productId);
            // A count of zero means nothing was deleted. In that case the list is not rebound and
            // only the error message appears.
            if (deletedRows > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewReportsManage", "IDS_Message_Delete_Success"), true);
                this.BindPtReview();
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewReportsManage", "IDS_Message_Delete_Error"), false);
            }
        }

        /// <summary>
        /// Paging keeps the current search; only the index changes before the query is rebuilt.
        /// </summary>
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindPtReview();
        }

        private void dlstPtReviews_ItemCreated(object sender, DataListItemEventArgs e)
        {
            // Same item filter as the outer list, one level down: each review item wires the
            // delete command of its reply list.
            if (e.Item.ItemType == ListItemType.AlternatingItem ||
                e.Item.ItemType == ListItemType.EditItem ||
                e.Item.ItemType == ListItemType.Item ||
                e.Item.ItemType == ListItemType.SelectedItem)
            {

                DataList dlstRelyReview = e.Item.FindControl("dlstReviewReplys") as DataList;
                if (dlstRelyReview != null)
                {
                    dlstRelyReview.DeleteCommand += new DataListCommandEventHandler(dlstReviewReplys_DeleteCommand);
                }
            }
        }

        private void dlstPtReviews_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            // CommandArgument here is a review ID, one level below the product ID used by
            // dlstPts_DeleteCommand.
            int reviewId = Convert.ToInt32(e.CommandArgument, CultureInfo.InvariantCulture);
            int deletedRows = ProductCatalogManager.DeleteProductReview(reviewId);
            if (deletedRows > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewReportsManage", "IDS_Message_Delete_Success"), true);
                this.BindPtReview();
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewReportsManage", "IDS_Message_Delete_Error"), false);
            }
        }

        private void dlstReviewReplys_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            // Reply IDs come from the innermost list. A successful delete rebinds the outer list,
            // which rebuilds all three levels.
            int replyId = Convert.ToInt32(e.CommandArgument, CultureInfo.InvariantCulture);
            int deletedRows = ProductCatalogManager.DeleteProductReviewReply(replyId);
            if (deletedRows > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewReportsManage", "IDS_Message_Delete_Success"), true);
                this.BindPtReview();
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewReportsManage", "IDS_Message_Delete_Error"), false);
            }
        }

    }
}
