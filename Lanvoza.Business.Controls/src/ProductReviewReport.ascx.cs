/*
 * Shows a product review named by the ReviewId query parameter and lets a merchant-type reply be
 * posted to it. On first load the id is parsed, the review is fetched and its title and text are
 * shown; the reply button stays hidden unless that succeeds. The id is kept in ViewState so the
 * click handler can read it on postback. A click checks and validates the reply, saves it through
 * ProductCatalog.ReplyReview, and redirects to a success or failure page. OnInit picks the skin
 * file before base initialisation.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using System;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// Nested markup is parsed as properties of this control rather than as child controls.
    /// </summary>
    [ParseChildren(true)]
    public class ProductReviewReport : UserTemplatedWebControl
    {
        private HiContext hiContext = HiContext.Current;
        private Common_CommentReport_ReplyText txtReplyText;
        private Common_CommentReport_Text lblText;
        private Common_CommentReport_Title lblTitle;
        private IButton btnRefer;

        /// <summary>
        /// Looks up the skin's controls by ID; the title and text labels are null-checked below,
        /// but txtReplyText and the button are used without checks.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.lblTitle = (Common_CommentReport_Title) this.FindControl("lit_Common_CommentReport_Title");
            this.lblText = (Common_CommentReport_Text) this.FindControl("lit_Common_CommentReport_Text");
            this.txtReplyText = (Common_CommentReport_ReplyText) this.FindControl("txt_Common_CommentReport_ReplyText");
            this.btnRefer = ButtonManager.Create(this.FindControl("txt_Common_CommentReport_ReplyButton"));
            PageTitle.AddSiteNameTitle(HttpContext.GetGlobalResourceObject("ProductReviewReport", "IDS_PageTitle") as string, HiContext.Current.Context);
            // The handler is attached on every request, including postbacks, so the click event
            // can be raised when the form is posted.
            this.btnRefer.Click += new EventHandler(this.btnRefer_Click);
            if (!base.Page.IsPostBack)
            {
                // Hidden by default; only shown once a usable review has been loaded.
                this.btnRefer.Visible = false;
                // Stored in ViewState so the id survives the postback; btnRefer_Click reads it
                // from there, not from the query string.
                this.ViewState["ReviewId"] = this.hiContext.Context.Server.UrlDecode(base.Page.Request.QueryString["ReviewId"]);
                if (this.ViewState["ReviewId"] == null)
                {
                    this.ShowMessage(HttpContext.GetGlobalResourceObject("ProductReviewReport", "IDS_ErrorMessage_NoReviewId") as string, false);
                }
                else
                {
                    int reviewId = 0;
                    // For example "42" parses to 42 and loads that review, while "abc" fails and
                    // shows the same message as a missing id.
                    if (!int.TryParse(this.ViewState["ReviewId"].ToString(), out reviewId))
                    {
                        this.ShowMessage(HttpContext.GetGlobalResourceObject("ProductReviewReport", "IDS_ErrorMessage_NoReviewId") as string, false);
                    }
                    else
                    {
                        ProductReviewInfo productReviewInfo = ProductCatalog.GetProductReviewInfo(reviewId);
                        // A review with an empty title or empty text is treated like a missing
                        // one.
                        if ((productReviewInfo == null) || (string.IsNullOrEmpty(productReviewInfo.ReviewTitle) || string.IsNullOrEmpty(productReviewInfo.ReviewText)))
                        {
                            this.ShowMessage(HttpContext.GetGlobalResourceObject("ProductReviewReport", "IDS_ErrorMessage_NoReviewId") as string, false);
                        }
                        else
                        {
                            this.btnRefer.Visible = true;
                            if (this.lblTitle != null)
                            {
                                this.lblTitle.Text = productReviewInfo.ReviewTitle;
                            }
                            if (this.lblText != null)
                            {
                                this.lblText.Text = productReviewInfo.ReviewText;
                            }
                        }
                    }
                }
            }
        }

        public void btnRefer_Click(object sender, EventArgs e)
        {
            int reviewId = 0;
            // Empty reply text is rejected before the id is parsed or anything is saved.
            if (string.IsNullOrEmpty(this.txtReplyText.Text))
            {
                this.ShowMessage(HttpContext.GetGlobalResourceObject("ProductReviewReport", "IDS_ErrorMessage_NoReviewText") as string, false);
            }
            else if (int.TryParse(this.ViewState["ReviewId"].ToString(), out reviewId))
            {
                ProductReviewReplyInfo productReviewReply = new ProductReviewReplyInfo();
                // The text is HTML-encoded before validation, so the validation rules see the
                // encoded form.
                productReviewReply.ReplyContent = Globals.HtmlEncode(this.txtReplyText.Text);
                productReviewReply.ReplyType = ReplyType.Marchant;
                productReviewReply.ReviewId = reviewId;
                // Failures are joined with no separator into one message and nothing is saved.
                ValidationResults results = Validation.Validate<ProductReviewReplyInfo>(productReviewReply);
                if (!results.IsValid)
                {
                    StringBuilder builder = new StringBuilder();
                    foreach (ValidationResult validationResult in results)
                    {
                        builder.Append(validationResult.Message);
                    }
                    this.ShowMessage(builder.ToString(), false);
                }
                else
                {
                    // Fetched before saving so its title and ProductId can go into the redirect
                    // URL.
                    ProductReviewInfo info = ProductCatalog.GetProductReviewInfo(reviewId);
                    if (ProductCatalog.ReplyReview(productReviewReply))
                    {
                        // The success URL carries the formatted message with the review title, a
                        // second message, and the product's reviews URL; passing false to Redirect
                        // does not end the response, so the line after the if/else still runs.
                        this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ReferOk", new object[] { string.Format(HttpContext.GetGlobalResourceObject("ProductReviewReport", "IDS_Message_Success") as string, info.ReviewTitle), HttpContext.GetGlobalResourceObject("ProductReviewReport", "IDS_Message_Success_bak") as string, Globals.GetSiteUrls().UrlData.FormatUrl("ProductReviews", new object[] { info.ProductId }) }), false);
                    }
                    else
                    {
                        // The failure URL carries only the two messages, with no link back to the
                        // product's reviews.
                        this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ReferFalse", new object[] { string.Format(HttpContext.GetGlobalResourceObject("ProductReviewReport", "IDS_Message_NoSuccess") as string, info.ReviewTitle), HttpContext.GetGlobalResourceObject("ProductReviewReport", "IDS_Message_NoSuccess_bak") as string }), false);
                    }
                    this.txtReplyText.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Uses the default skin path when no SkinName is set, otherwise the given one; the choice
        /// is made before base.OnInit(e) runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-ProductReviewReport.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
    }
}
