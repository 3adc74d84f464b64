/*
 * Runs the product question form. It loads the skin, finds the product link, the email, name and
 * message inputs and the OK button, and sets the page title. On the first request it fills the
 * product link from the productID query value, and for agents and members it fills in their email
 * and name and locks the name field. Clicking OK builds a consultation record and validates it
 * against a rule set, then either shows the errors or saves the record and redirects to a success
 * or failure page.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Web.UI.WebControls.WebParts;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商品咨询
    /// </summary>
    [ParseChildren(true)]
    public class ProductConsultations : TemplatedWebControl
    {

        #region 属性

        private Common_Link_ProductDetails hlinkProductName;
        private Common_ProductConsultation_UserEmail txtUserEmail;
        private Common_ProductConsultation_UserName txtUserName;
        private Common_ProductConsultation_Message txtConsultation;
        private IButton btnOK;
        #endregion

        #region 事件
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-ProductConsultations.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {

            this.hlinkProductName = (Common_Link_ProductDetails)this.FindControl("hlink_Common_Link_ProductDetails");
            this.txtUserEmail = (Common_ProductConsultation_UserEmail)this.FindControl("txt_Common_ProductConsultation_UserEmail");
            this.txtUserName = (Common_ProductConsultation_UserName)this.FindControl("txt_Common_ProductConsultation_UserName");
            this.txtConsultation = (Common_ProductConsultation_Message)this.FindControl("txt_Common_ProductConsultation_Message");

            // The OK button is reached through the IButton wrapper from ButtonManager.Create
            // rather than as a concrete control type.
            this.btnOK = ButtonManager.Create(this.FindControl("btn_Common_ProductConsultation_OKButton"));

            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("ProductConsultations", "IDS_PageTitle"), HiContext.Current.Context);

            // Attached on every request, postbacks included, so the click event can fire.
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            if (!Page.IsPostBack)
            {
                // Without a productID, the product link is left unset.
                if (this.Page.Request.QueryString["productID"] != null)
                {
                    int productID = Globals.SafeInt(Page.Request.QueryString["productID"], 0);
                    // The link takes its name and auction type from the product returned for the
                    // parsed id.
                    ProductBrowseInfo browseProduct = ProductCatalog.GetProductDetails(productID);
                    this.hlinkProductName.ProductName = browseProduct.Product.ProductName;
                    this.hlinkProductName.ProductId = productID;
                    hlinkProductName.AuctionType = browseProduct.Product.AuctionType;
                }
                if (HiContext.Current.User.IsAgent || HiContext.Current.User.IsMember)
                {
                    this.txtUserEmail.Text = HiContext.Current.User.Email;
                    this.txtUserName.Text = HiContext.Current.User.Username;
                    // The name is locked for agents and members, so it stays their account name.
                    txtUserName.Enabled = false;
                }
            }
        }



        private void btnOK_Click(object sender, EventArgs e)
        {
            // When productID is missing from the query, nothing is saved and nothing is cleared.
            if (this.Page.Request.QueryString["productID"] != null)
            {
                ProductConsultationInfo consultation = new ProductConsultationInfo();
                consultation.ConsultationDate = DateTime.Now.ToUniversalTime();
                consultation.ProductId = Globals.SafeInt(Page.Request.QueryString["productID"], 0);
                // Text is HTML-encoded before validation, so length rules see the encoded length.
                // For example, "<" counts as the four characters "&lt;".
                consultation.ConsultationText = Globals.HtmlEncode(this.txtConsultation.Text);
                // The email is only trimmed, not encoded, while the name and the text are encoded.
                consultation.UserEmail = this.txtUserEmail.Text.Trim();
                consultation.UserId = HiContext.Current.User.UserId;
                consultation.UserName = Globals.HtmlEncode(this.txtUserName.Text);
                // Checks the record against the RulesetProductConsultation rules before anything
                // is saved.
                ValidationResults results = Validation.Validate<ProductConsultationInfo>(consultation, "RulesetProductConsultation");
                if (!results.IsValid)
                {
                    // Messages are joined with no separator between them.
                    StringBuilder builder = new StringBuilder();
                    foreach (ValidationResult result in results)
                    {
                        builder.Append(result.Message);
                    }

                    ShowMessage(builder.ToString(), false);
                }
                else
                {
                    // Loaded only to put the product name and id into the redirect messages.
                    ProductInfo producInfo = ProductCatalog.GetProductDetails(consultation.ProductId, false);
                    // A return value of 0 counts as a failed save; any other value counts as
                    // success.
                    if (ProductCatalog.AddConsultation(consultation) == 0)
                    {
                        // Redirect with false does not end the response, so the code after it
                        // still runs.
                        Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ReferFalse", 
                            new object[] { 
                                string.Format((string)HttpContext.GetGlobalResourceObject("ProductConsultations", "IDS_Message_NoSuccess"), producInfo.ProductName),
                                (string)HttpContext.GetGlobalResourceObject("ProductConsultations", "IDS_Message_NoSuccess_bak")
                            }), false);
                    }
                    else
                    {
                        // The success page also receives a link to this product's reviews page.
                        Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ReferOk",
                            new object[] { 
                                string.Format((string)HttpContext.GetGlobalResourceObject("ProductConsultations", "IDS_Message_Success"), producInfo.ProductName),
                                (string)HttpContext.GetGlobalResourceObject("ProductConsultations", "IDS_Message_Success_bak"),
                                Globals.GetSiteUrls().UrlData.FormatUrl("ProductReviews",new object[] { producInfo.ProductId })
                            }), false);
                    }
                }
                // Runs on every outcome, including after a validation error, so the message box
                // comes back empty.
                this.txtConsultation.Text = string.Empty;
            }
        }
        #endregion
    }
}
