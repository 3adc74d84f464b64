/*
 * Shows one product review and lets a member post a reply to it. On the first request
 * AttachChildControls takes ReviewId from the query string into ViewState, loads the review, and
 * shows its title and text. The reply button appears only when the review exists and has both a
 * title and text. btnRefer_Click reads the same ViewState value, builds an HTML-encoded
 * ProductReviewReplyInfo, runs Enterprise Library validation on it, saves it with ReplyReview and
 * redirects to a success or failure page.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Globals = Lanvoza.SystemServices.Globals;

namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class ProductReviewReply : UserTemplatedWebControl
    {
        Label lblTitle;
        Label lblText;
        TextBox txtReplyText;
        IButton btnRefer;
        HiContext hiContext = HiContext.Current;
        /// <summary>
        /// A null SkinName selects the built-in skin path; any other value is used as given.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-ProductReviewReply.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            lblTitle = (Label)this.FindControl("lblTitle");
            lblText = (Label)this.FindControl("lblText");
            txtReplyText = (TextBox)this.FindControl("txtReplyText");
            btnRefer = ButtonManager.Create(this.FindControl("btnRefer"));
            btnRefer.Click += new EventHandler(btnRefer_Click);

            // The page title is set on every request, postbacks included.
            PageTitle.AddSiteNameTitle(HttpContext.GetGlobalResourceObject("ProductReviewReply", "IDS_PageTitle") as string, HiContext.Current.Context);
            if (!Page.IsPostBack)
            {
                // Hidden until the review below loads, so each early return leaves only the
                // message.
                btnRefer.Visible = false;

                // UrlDecode returns null for a missing query value, which the next check catches.
                this.ViewState["ReviewId"] = hiContext.Context.Server.UrlDecode(Page.Request.QueryString["ReviewId"]);
                if (this.ViewState["ReviewId"] == null)
                {
                    ShowMessage(HttpContext.GetGlobalResourceObject("ProductReviewReply", "IDS_ErrorMessage_NoReviewId") as string, false);
                    return;
                }
                int reviewId = 0;
                if (!int.TryParse(this.ViewState["ReviewId"].ToString(), out reviewId))
                {
                    ShowMessage(HttpContext.GetGlobalResourceObject("ProductReviewReply", "IDS_ErrorMessage_NoReviewId") as string, false);
                    return;
                }
                ProductReviewInfo review = ProductCatalog.GetProductReviewInfo(reviewId);
                // A review missing its title or text is treated the same as one that does not
                // exist.
                if (review == null || string.IsNullOrEmpty(review.ReviewTitle) || string.IsNullOrEmpty(review.ReviewText))
                {
                    ShowMessage(HttpContext.GetGlobalResourceObject("ProductReviewReply", "IDS_ErrorMessage_NoReviewId") as string, false);
                    return;
                }
                btnRefer.Visible = true;
                if (lblTitle != null)
                {
                    lblTitle.Text = review.ReviewTitle;
                }
                if (lblText != null)
                {
                    lblText.Text = review.ReviewText;
                }
            }
        }
        public void btnRefer_Click(object sender, EventArgs e)
        {
            // Only null or empty is rejected here; other content rules are left to the validator
            // below.
            if (string.IsNullOrEmpty(txtReplyText.Text))
            {
                ShowMessage(HttpContext.GetGlobalResourceObject("ProductReviewReply", "IDS_ErrorMessage_NoReviewText") as string, false);
                return;
            }
            int reviewId = 0;
            // ReviewId comes from ViewState written on the first request; if it does not parse,
            // the click ends without a message.
            if (!int.TryParse(this.ViewState["ReviewId"].ToString(), out reviewId))
            {
                return;
            }
            ProductReviewReplyInfo reply = new ProductReviewReplyInfo();
            reply.ReplyContent = Globals.HtmlEncode(txtReplyText.Text);
            reply.ReplyType = ReplyType.Member;
            reply.ReviewId = reviewId;
            // Validation.Validate applies the validation rules declared for
            // ProductReviewReplyInfo, and every failing message is joined with no separator into
            // one message.
            ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<ProductReviewReplyInfo>(reply);
            if (!results.IsValid)
            {
                StringBuilder builder = new StringBuilder();
                foreach (ValidationResult result in results)
                {
                    builder.Append(result.Message);
                }
                ShowMessage(builder.ToString(), false);
                return;
            }
            // The review is reloaded to supply its title and product id to the redirect URLs.
            ProductReviewInfo review = ProductCatalog.GetProductReviewInfo(reviewId);
            if (ProductCatalog.ReplyReview(reply))
            {
                this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ReferOk",
                    new string[]{
                        string.Format(HttpContext.GetGlobalResourceObject("ProductReviewReply", "IDS_Message_Success") as string, review.ReviewTitle)
                        ,HttpContext.GetGlobalResourceObject("ProductReviewReply", "IDS_Message_Success_bak") as string 
                        ,Globals.GetSiteUrls().UrlData.FormatUrl("ProductReviews", review.ProductId)

                    }), false);
            }
            else
            {
                this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ReferFalse",
                    new string[]{
                        string.Format(HttpContext.GetGlobalResourceObject("ProductReviewReply", "IDS_Message_NoSuccess") as string,review.ReviewTitle)
                        ,HttpContext.GetGlobalResourceObject("ProductReviewReply", "IDS_Message_NoSuccess_bak") as string
                    }), false);
            }
            // This runs after the redirect, because Redirect with endResponse false does not stop
            // execution.
            this.txtReplyText.Text = string.Empty;
        }
    }
}
