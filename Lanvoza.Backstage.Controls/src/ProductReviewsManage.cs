/*
 * Moderator page for product reviews. Besides the nested product, review and reply lists with
 * their deletes, it lets the store reply to a review and pin a review to the top. BindPtReview
 * loads a page through GetProductReviews using the search query and the pager index. Replying
 * takes two steps: the review list's Edit command opens a modal popup and stores the review ID in
 * lblSaveReviewId, then btnAgreeRequest reads that ID, validates the reply and saves it. Nested
 * list handlers are attached in the ItemCreated event of the parent list.
 */
using System;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;
namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.ProductReviewModerator)]
    public class ProductReviewsManage : AdminFramedTemplatedWebControl
    {


        private ProductSearch productSearch;
        private DataList dlstPts;
        private CurrentPage currentPage;
        private Pager pager;

        /// <summary>
        /// lblSaveReviewId carries the review ID from the Edit command that opens the popup to the
        /// later postback from btnAgreeRequest.
        /// </summary>
        private Label lblSaveReviewId;
        private Label lblReviewTitle;
        private Label lblReviewText;

        private IButton btnAgreeRequest;
        private ModalPopupExtender mpeExtenderDealRequest;
        private DefaultButtonTextBox txtReplyTextForm;
        private IButton btnBack;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                // A SkinName set by the page overrides the default skin path, chosen before
                // base.OnInit runs.
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-ProductReviewsManage.ascx";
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
            this.mpeExtenderDealRequest = (ModalPopupExtender)this.FindControl("mpeExtenderDealRequest");

            this.lblSaveReviewId = (Label)this.FindControl("lblSaveReviewId");
            this.lblReviewTitle = (Label)this.FindControl("lblReviewTitle");
            this.lblReviewText = (Label)this.FindControl("lblReviewText");

            this.txtReplyTextForm = (DefaultButtonTextBox)this.FindControl("txtReplyTextForm");

            this.btnAgreeRequest = ButtonManager.Create(this.FindControl("btnAgreeRequest"));
            this.btnBack = ButtonManager.Create(this.FindControl("btnBack"));


            // All handlers are attached on every request so that postback events find them.
            // Binding happens only on the first request; later rebinds come from the handlers.
            this.productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(this.productSearch_ReSearch);
            this.dlstPts.ItemCreated += new DataListItemEventHandler(dlstPts_ItemCreated);
            this.dlstPts.DeleteCommand += new DataListCommandEventHandler(dlstPts_DeleteCommand);

            this.btnAgreeRequest.Click += new EventHandler(btnAgreeRequest_Click);
            this.btnBack.Click += new EventHandler(btnBack_Click);


            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged); ;


            if (!Page.IsPostBack)
            {
                this.BindPtReview();
            }
        }

        private void BindPtReview()
        {
            ProductQuery query = productSearch.Item;
            this.pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = this.pager.PageIndex;
            int reviewCount;
            // The trailing argument 0 is passed through unchanged. reviewCount from the out
            // parameter feeds the pager and CurrentPage totals.
            DataSet ptReviews = ProductCatalogManager.GetProductReviews(query, out reviewCount, 0);
            dlstPts.DataSource = ptReviews.Tables[0].DefaultView;
            dlstPts.DataBind();
            this.pager.TotalRecords = this.currentPage.TotalRecords = reviewCount;
            currentPage.TotalPages = this.pager.CalculateTotalPages();
            currentPage.PageIndex = this.pager.PageIndex;
        }

        private void productSearch_ReSearch(object sender, System.EventArgs e)
        {
            this.pager.PageIndex = 0;
            this.BindPtReview();
        }

        /// <summary>
        /// Saves a store reply to the review whose ID the Edit command left in lblSaveReviewId.
        /// Only an exactly empty box is rejected here, so whitespace-only text goes on to
        /// validation. The validator sees the text returned by Globals.HtmlEncode, not the raw
        /// input.
        /// </summary>
        private void btnAgreeRequest_Click(object sender, EventArgs e)
        {

            if (txtReplyTextForm.Text != "")
            {
                ProductReviewReplyInfo Reply = new ProductReviewReplyInfo();
                Reply.ReplyContent = Globals.HtmlEncode(txtReplyTextForm.Text);
                Reply.ReplyType = ReplyType.StoreReply;
                // Convert.ToInt64 throws on an empty or non-numeric label, so this path depends on
                // the Edit command having stored an ID first.
                Reply.ReviewId = Convert.ToInt64(lblSaveReviewId.Text);
                ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<ProductReviewReplyInfo>(Reply);
                string message = string.Empty;
                // All validation messages are joined into one string through
                // Formatter.FormatErrorMessage. The method then returns without saving or
                // rebinding.
                if (!results.IsValid)
                {
                    foreach (ValidationResult result in results)
                    {
                        message = message + Formatter.FormatErrorMessage(result.Message);
                    }
                    this.ShowMsg(message, false);
                    return;
                }

                if (ProductCatalog.ReplyReview(Reply))
                {
                    this.BindPtReview();
                    // The box is cleared only after a successful save; on failure the typed text
                    // stays in place.
                    txtReplyTextForm.Text = string.Empty;
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewsManage", "IDS_Message_Reply_Success"), true);
                }
                else
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewsManage", "IDS_Message_Reply_Error"), false);

                    this.BindPtReview();
                }

            }
            else
            {
                // The list is rebound on this path and after a failed save, but not after a
                // validation failure, which returns early.
                txtReplyTextForm.Text = string.Empty;
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewsManage", "IDS_ErrorMessage_NoReplyText"), false, true);
                this.BindPtReview();
            }
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // Back only rebinds the list. No reply is saved, and lblSaveReviewId keeps its value.
            this.BindPtReview();
        }

        private void dlstPts_ItemCreated(object sender, DataListItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem ||
                e.Item.ItemType == ListItemType.EditItem ||
                e.Item.ItemType == ListItemType.Item ||
                e.Item.ItemType == ListItemType.SelectedItem)
            {

                DataList dlstChat = e.Item.FindControl("dlstPtReviews") as DataList;
                if (dlstChat != null)
                {
                    // Besides delete, the review list gets Edit, which opens the reply popup, and
                    // ItemCommand, which handles pinning. Attaching them in ItemCreated keeps them
                    // wired when items are rebuilt on postback.
                    dlstChat.ItemCreated += new DataListItemEventHandler(dlstPtReviews_ItemCreated);
                    dlstChat.DeleteCommand += new DataListCommandEventHandler(dlstPtReviews_DeleteCommand);
                    dlstChat.EditCommand += new DataListCommandEventHandler(dlstPtReviews_EditCommand);
                    dlstChat.ItemCommand += new DataListCommandEventHandler(dlstPtReviews_ItemCommand);
                }
            }
        }

        private void dlstPts_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            // CommandArgument here is a product ID. Success rebinds; failure leaves the list as it
            // was.
            int productId = Convert.ToInt32(e.CommandArgument, CultureInfo.InvariantCulture);
            int deletedRows = ProductCatalogManager.DeleteProductReviews(productId);
            if (deletedRows > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewsManage", "IDS_Message_Delete_Success"), true);
                this.BindPtReview();
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewsManage", "IDS_Message_Delete_Error"), false);
            }
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            // Paging keeps the current search; only the index changes before the query is rebuilt.
            this.BindPtReview();
        }

        private void dlstPtReviews_ItemCreated(object sender, DataListItemEventArgs e)
        {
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
            // CommandArgument here is a review ID from the middle list.
            int reviewId = Convert.ToInt32(e.CommandArgument, CultureInfo.InvariantCulture);
            int deletedRows = ProductCatalogManager.DeleteProductReview(reviewId);
            if (deletedRows > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewsManage", "IDS_Message_Delete_Success"), true);
                this.BindPtReview();
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewsManage", "IDS_Message_Delete_Error"), false);
            }
        }

        private void dlstPtReviews_EditCommand(object source, DataListCommandEventArgs e)
        {
            this.mpeExtenderDealRequest.Show();
            // Converting the argument through Int32 stores a normalised number that
            // btnAgreeRequest_Click later reads with Convert.ToInt64. Title and text are copied
            // from the loaded review for display in the popup.
            this.lblSaveReviewId.Text = Convert.ToInt32(e.CommandArgument, CultureInfo.InvariantCulture).ToString();
            ProductReviewInfo ptReviewModel = ProductCatalogManager.GetProductReview(Convert.ToInt32(e.CommandArgument, CultureInfo.InvariantCulture));
            this.lblReviewTitle.Text = ptReviewModel.ReviewTitle;
            this.lblReviewText.Text = ptReviewModel.ReviewText;
        }

        private void dlstPtReviews_ItemCommand(object sender, DataListCommandEventArgs e)
        {
            // The argument is converted before the command name is checked, so every command
            // routed here must carry a numeric argument. Only "btntop" acts; all other names fall
            // through to default.
            int reviewId = Convert.ToInt32(e.CommandArgument, CultureInfo.InvariantCulture);
            switch (e.CommandName)
            {
                case "btntop":
                    // TopProductReview returns a row count, and only a positive count rebinds the
                    // list.
                    int toppedRows = ProductCatalogManager.TopProductReview(reviewId);
                    if (toppedRows > 0)
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewsManage", "IDS_Message_Top_Success"), true);
                        this.BindPtReview();
                    }
                    else
                    {
                        this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewsManage", "IDS_Message_Top_Error"), false);
                    }
                    break;
                default:
                    break;
            }
        }

        private void dlstReviewReplys_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            int replyId = Convert.ToInt32(e.CommandArgument, CultureInfo.InvariantCulture);
            // A successful reply delete rebinds the outer list, which rebuilds all three levels.
            int deletedRows = ProductCatalogManager.DeleteProductReviewReply(replyId);
            if (deletedRows > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewsManage", "IDS_Message_Delete_Success"), true);
                this.BindPtReview();
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductReviewsManage", "IDS_Message_Delete_Error"), false);
            }
        }

    }
}
