/*
 * Shows a form for submitting a review of one product and saves it through ProductCatalog. On the
 * first request AttachChildControls takes ProductId from the query string into ViewState, loads
 * the product, and fills the product link. It then calls IsReview, which enables the rated review
 * type and star buttons when ProductCatalog.isReview returns true for the current user and
 * product, and otherwise disables them. On postback the review-type handlers call IsReview again,
 * and btnRefer_Click checks the inputs, builds a ProductReviewInfo from GetReviewType and
 * GetRatingValue, stores it and redirects to a success or failure page.
 */
using System;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Globals = Lanvoza.SystemServices.Globals;

namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class ProductReviewReferControl : UserTemplatedWebControl
    {
        /// <summary>
        /// Link to the reviewed product, filled from the loaded ProductInfo on the first request.
        /// </summary>
        Common_Link_ProductDetails hlinkProductName;
        /// <summary>
        /// The digit in each star button's name is the rating GetRatingValue returns for it.
        /// </summary>
        RadioButton radioBtnRatingValue5;
        RadioButton radioBtnRatingValue4;
        RadioButton radioBtnRatingValue3;
        RadioButton radioBtnRatingValue2;
        RadioButton radioBtnRatingValue1;
        /// <summary>
        /// Review-type choices, mapped by GetReviewType to ReviewType.Recommend, Discuss and
        /// Appraise.
        /// </summary>
        RadioButton radioBtnReviewTypeCommend;
        RadioButton radioBtnReviewTypeDiscuss;
        RadioButton radioBtnReviewTypeValue;
        Literal LitlReviewType;
        Label lblReviewType;
        TextBox txtReviewTitle;
        TextBox txtReviewText;
        IButton btnRefer;
        /// <summary>
        /// Captured once when the control is constructed and reused for the request's server
        /// utilities.
        /// </summary>
        HiContext hiContext = HiContext.Current;
        protected override void OnInit(EventArgs e)
        {
            // A null SkinName falls back to the built-in skin path; any other value, even an empty
            // string, is used as the skin file name.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-ProductReviewReferControl.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            // FindControl returns null for an ID the skin lacks, and a control of another type
            // makes the cast throw. Only hlinkProductName is null-checked later, so the skin must
            // define every other ID.
            hlinkProductName = (Common_Link_ProductDetails)this.FindControl("hlink_Common_Link_ProductDetails");
            radioBtnRatingValue5 = (RadioButton)this.FindControl("radioBtnRatingValue5");
            radioBtnRatingValue4 = (RadioButton)this.FindControl("radioBtnRatingValue4");
            radioBtnRatingValue3 = (RadioButton)this.FindControl("radioBtnRatingValue3");
            radioBtnRatingValue2 = (RadioButton)this.FindControl("radioBtnRatingValue2");
            radioBtnRatingValue1 = (RadioButton)this.FindControl("radioBtnRatingValue1");
            radioBtnReviewTypeCommend = (RadioButton)this.FindControl("radioBtnReviewTypeCommend");
            radioBtnReviewTypeDiscuss = (RadioButton)this.FindControl("radioBtnReviewTypeDiscuss");
            radioBtnReviewTypeValue = (RadioButton)this.FindControl("radioBtnReviewTypeValue");
            LitlReviewType = (Literal)this.FindControl("LitlReviewType");
            lblReviewType = (Label)this.FindControl("lblReviewType");
            txtReviewTitle = (TextBox)this.FindControl("txtReviewTitle");
            txtReviewText = (TextBox)this.FindControl("txtReviewText");
            // Handlers are attached on every request, postbacks included, because the Click and
            // CheckedChanged events are raised on the postback that follows.
            btnRefer = ButtonManager.Create(this.FindControl("btnRefer"));
            btnRefer.Click += new EventHandler(btnRefer_Click);
            radioBtnReviewTypeValue.CheckedChanged += new EventHandler(radioBtnReviewTypeValue_CheckedChanged);
            radioBtnReviewTypeDiscuss.CheckedChanged += new EventHandler(radioBtnReviewTypeDiscuss_CheckedChanged);
            radioBtnReviewTypeCommend.CheckedChanged += new EventHandler(radioBtnReviewTypeCommend_CheckedChanged);

            // Setup runs only on the first request; postbacks rely on the ProductId kept in
            // ViewState and on the control states the framework restores.
            if (!Page.IsPostBack)
            {
                // The button stays hidden until IsReview shows it, so each early return below
                // leaves only the error message.
                btnRefer.Visible = false;

                // UrlDecode of a missing query value returns null, which the next check catches.
                this.ViewState["ProductId"] = hiContext.Context.Server.UrlDecode(Page.Request.QueryString["ProductId"]);
                if (this.ViewState["ProductId"] == null)
                {
                    ShowMessage(HttpContext.GetGlobalResourceObject("ProductReviewRefer", "IDS_ErrorMessage_NoProduct") as string, false);
                    return;
                }
                int productID = 0;
                // A value such as "42" parses, while "abc" or "4.2" fails and shows the same
                // no-product message.
                if (!int.TryParse(this.ViewState["ProductId"].ToString(), out productID))
                {
                    ShowMessage(HttpContext.GetGlobalResourceObject("ProductReviewRefer", "IDS_ErrorMessage_NoProduct") as string, false);
                    return;
                }
                ProductInfo product = ProductCatalog.GetProductDetails(productID, false);
                if (product == null)
                {
                    ShowMessage(HttpContext.GetGlobalResourceObject("ProductReviewRefer", "IDS_ErrorMessage_NoProduct") as string, false);
                    return;
                }
                if (hlinkProductName != null && !string.IsNullOrEmpty(product.ProductName))
                {
                    hlinkProductName.ProductName = product.ProductName;
                    hlinkProductName.ProductId = productID;
                    hlinkProductName.AuctionType = product.AuctionType;
                }
                hlinkProductName.Text = product.ProductName;
                // A true result enables rated reviews with five stars preselected; false disables
                // the rated type, checks Discuss and disables every star.
                if (ProductCatalog.isReview(HiContext.Current.User.UserId, productID))
                {
                    IsReview(true, true);
                }
                else
                {
                    IsReview(false, false);
                }
            }
        }

        /// <summary>
        /// Validates the form, builds and saves the review, then redirects with a message
        /// describing the outcome.
        /// </summary>
        public void btnRefer_Click(object sender, System.EventArgs e)
        {
            // Only an exact empty string is rejected, so whitespace-only input passes.
            if (this.txtReviewTitle.Text == "")
            {
                ShowMessage(HttpContext.GetGlobalResourceObject("ProductReviewRefer", "IDS_ErrorMessage_NoReviewTitle") as string, false);
                return;
            }
            if (this.txtReviewText.Text == "")
            {
                ShowMessage(HttpContext.GetGlobalResourceObject("ProductReviewRefer", "IDS_ErrorMessage_NoReviewText") as string, false);
                return;
            }
            ProductReviewInfo review = new ProductReviewInfo();
            int productID = 0;
            // ProductId was written to ViewState on the first request; if it does not parse, the
            // click ends without a message.
            if (!int.TryParse(this.ViewState["ProductId"].ToString(), out productID))
            {
                return;
            }
            review.ProductId = productID;
            // Title and text are HTML-encoded before storage, so the stored review holds encoded
            // text.
            review.ReviewTitle = Globals.HtmlEncode(txtReviewTitle.Text);
            review.ReviewText = Globals.HtmlEncode(txtReviewText.Text);
            // GetReviewType returns 0 when no type is checked, and ReviewType then keeps the
            // default of a new ProductReviewInfo.
            if (this.GetReviewType() != 0)
            {
                review.ReviewType = (ReviewType)this.GetReviewType();
            }
            int ratingValue;
            // A rating is required only for the rated type; GetRatingValue returns 0 when no
            // enabled star is checked, which aborts with a message.
            if (radioBtnReviewTypeValue.Checked)
            {
                ratingValue = this.GetRatingValue();
                if (ratingValue != 0)
                {
                    review.RatingValue = this.GetRatingValue();
                }
                else
                {
                    ShowMessage(HttpContext.GetGlobalResourceObject("ProductReviewRefer", "IDS_ErrorMessage_NoValue") as string, false);
                    return;
                }
            }
            // The product is loaded only for its name and id in the redirect URLs.
            ProductInfo product = ProductCatalog.GetProductDetails(productID, false);
            // AddReview counts as successful only when it returns a value above zero.
            if (ProductCatalog.AddReview(review) > 0)
            {
                // Fields are reset first because Redirect with endResponse false lets the rest of
                // the page lifecycle run.
                Reviewclear();
                // The success page receives three values: the success text formatted with the
                // product name, a second message, and the URL of the product's reviews.
                this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ReferOk",
                    new string[]{
                        string.Format(HttpContext.GetGlobalResourceObject("ProductReviewRefer", "IDS_Message_Success") as string ,product.ProductName)
                        ,HttpContext.GetGlobalResourceObject("ProductReviewRefer","IDS_Message_Success_bak") as string 
                        ,Globals.GetSiteUrls().UrlData.FormatUrl("ProductReviews", product.ProductId)

                    }), false);
            }
            else
            {
                // The failure page receives two values: the failure text formatted with the
                // product name, and a second message.
                this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ReferFalse",
                    new string[]{
                        string.Format(HttpContext.GetGlobalResourceObject("ProductReviewRefer","IDS_Message_NoSuccess") as string, product.ProductName)
                        ,HttpContext.GetGlobalResourceObject("ProductReviewRefer","IDS_Message_NoSuccess_bak") as string

                    }), false);
            }
        }
        /// <summary>
        /// Choosing the rated type calls IsReview(true, true), which also re-checks five stars and
        /// re-enables every star.
        /// </summary>
        public void radioBtnReviewTypeValue_CheckedChanged(object sender, EventArgs e)
        {
            if (radioBtnReviewTypeValue.Checked)
            {
                IsReview(true, true);
                LitlReviewType.Text = HttpContext.GetGlobalResourceObject("ProductReviewRefer", "IDS_Message_ReviewTypeValue") as string;
            }
        }
        /// <summary>
        /// Passing showValue true keeps the rated option enabled and the current choice unchanged;
        /// only the stars are disabled and the literal text updated.
        /// </summary>
        public void radioBtnReviewTypeDiscuss_CheckedChanged(object sender, EventArgs e)
        {
            if (radioBtnReviewTypeDiscuss.Checked)
            {
                IsReview(false, true);
            }
        }
        public void radioBtnReviewTypeCommend_CheckedChanged(object sender, EventArgs e)
        {
            if (radioBtnReviewTypeCommend.Checked)
            {
                IsReview(false, true);
            }
        }

        /// <summary>
        /// Checks Value, Discuss and Commend in that order and returns the first one checked, or 0
        /// if none is checked.
        /// </summary>
        private int GetReviewType()
        {
            int reviewType = 0;
            if (radioBtnReviewTypeValue.Checked)
            {
                reviewType = (int)ReviewType.Appraise;
            }
            else if (radioBtnReviewTypeDiscuss.Checked)
            {
                reviewType = (int)ReviewType.Discuss;
            }
            else if (radioBtnReviewTypeCommend.Checked)
            {
                reviewType = (int)ReviewType.Recommend;
            }
            return reviewType;
        }

        /// <summary>
        /// Checks stars 1 through 5 and returns the first that is both enabled and checked. With
        /// star 3 checked and enabled the result is 3; with every star disabled the result is 0.
        /// </summary>
        private int GetRatingValue()
        {
            int ratingValue = 0;
            if (radioBtnRatingValue1.Enabled && radioBtnRatingValue1.Checked)
            {
                ratingValue = 1;
            }
            else if (radioBtnRatingValue2.Enabled && radioBtnRatingValue2.Checked)
            {
                ratingValue = 2;
            }
            else if (radioBtnRatingValue3.Enabled && radioBtnRatingValue3.Checked)
            {
                ratingValue = 3;
            }
            else if (radioBtnRatingValue4.Enabled && radioBtnRatingValue4.Checked)
            {
                ratingValue = 4;
            }
            else if (radioBtnRatingValue5.Enabled && radioBtnRatingValue5.Checked)
            {
                ratingValue = 5;
            }
            return ratingValue;
        }

        /// <summary>
        /// With status true, it enables and checks the rated type, checks five stars, enables every
        /// star and hides lblReviewType. With status false, it disables the stars, and if showValue
        /// is also false it disables the rated type, checks Discuss and shows lblReviewType. Both
        /// paths show the submit button.
        /// </summary>
        private void IsReview(bool status, bool showValue)
        {
            if (!status)
            {
                if (!showValue)
                {
                    radioBtnReviewTypeValue.Enabled = false;
                    radioBtnReviewTypeDiscuss.Checked = true;
                    lblReviewType.Visible = true;
                }
                if (radioBtnReviewTypeDiscuss.Checked)
                {
                    LitlReviewType.Text = HttpContext.GetGlobalResourceObject("ProductReviewRefer", "IDS_Message_ReviewTypeDiscuss") as string;
                }
                // Checked after Discuss, so the Commend text is the one left if both report
                // Checked.
                if (radioBtnReviewTypeCommend.Checked)
                {
                    LitlReviewType.Text = HttpContext.GetGlobalResourceObject("ProductReviewRefer", "IDS_Message_ReviewTypeCommend") as string;
                }
                radioBtnRatingValue5.Enabled = false;
                radioBtnRatingValue4.Enabled = false;
                radioBtnRatingValue3.Enabled = false;
                radioBtnRatingValue2.Enabled = false;
                radioBtnRatingValue1.Enabled = false;
            }
            else
            {
                radioBtnReviewTypeValue.Enabled = true;
                radioBtnRatingValue5.Checked = true;
                radioBtnReviewTypeValue.Checked = true;
                LitlReviewType.Text = HttpContext.GetGlobalResourceObject("ProductReviewRefer", "IDS_Message_ReviewTypeValue") as string;
                lblReviewType.Visible = false;
                radioBtnRatingValue5.Enabled = true;
                radioBtnRatingValue4.Enabled = true;
                radioBtnRatingValue3.Enabled = true;
                radioBtnRatingValue2.Enabled = true;
                radioBtnRatingValue1.Enabled = true;
            }
            btnRefer.Visible = true;
        }
        /// <summary>
        /// Clears text and stars, then picks the default type by whether the rated option is
        /// enabled: the rated type if it is, Discuss if it is not.
        /// </summary>
        private void Reviewclear()
        {
            this.txtReviewTitle.Text = string.Empty;
            this.txtReviewText.Text = string.Empty;
            radioBtnRatingValue5.Checked = false;
            radioBtnRatingValue4.Checked = false;
            radioBtnRatingValue3.Checked = false;
            radioBtnRatingValue2.Checked = false;
            radioBtnRatingValue1.Checked = false;
            if (radioBtnReviewTypeValue.Enabled)
            {
                radioBtnReviewTypeValue.Checked = true;
                radioBtnReviewTypeDiscuss.Checked = false;
                radioBtnReviewTypeCommend.Checked = false;
                LitlReviewType.Text = HttpContext.GetGlobalResourceObject("ProductReviewRefer", "IDS_Message_ReviewTypeValue") as string;
            }
            else
            {
                radioBtnReviewTypeDiscuss.Checked = true;
                radioBtnReviewTypeCommend.Checked = false;
                LitlReviewType.Text = HttpContext.GetGlobalResourceObject("ProductReviewRefer", "IDS_Message_ReviewTypeDiscuss") as string;
            }
        }
    }
}
