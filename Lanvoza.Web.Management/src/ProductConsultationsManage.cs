/*
 * Lists product consultations that have no reply yet and lets an admin delete one or answer it
 * through a dialog. Page load, paging, a new search, a grid rebind request and each successful
 * delete or reply all end in BindPtConsultation. That method turns the ProductSearch filters and
 * the pager's current page into a NoReply query and rebinds the grid and pager. Replying reads the
 * consultation id and question from text boxes in the dialog, validates the reply, saves it, and
 * queues an email to the asker when both addresses exist. Results are shown through ShowMsg using
 * resource strings.
 */
namespace Lanvoza.Web.Management
{
    using ASPNET.WebControls;
    using Lanvoza.Commodities.Components;
    using Lanvoza.Comments.Components;
    using Lanvoza.Components.Validation;
    using Lanvoza.Messages;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using System;
    using System.Net.Mail;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true), PrivilegeCheck(Privilege.GoodsConsultation)]
    public class ProductConsultationsManage : AdminFramedTemplatedWebControl
    {
        private CustomGridView grdConsultation;
        private ProductSearch productSearch;
        private Pager pager;
        private Dialog dlgConsultation;
        private TextBox lblSaveConsultationId;
        private TextBox lblReplyAsk;
        private IButton btnAgreeRequest;
        private TextBox txtReplyTextForm;

        protected override void AttachChildControls()
        {
            this.grdConsultation = (CustomGridView) this.FindControl("grdConsultation");
            this.productSearch = (ProductSearch) this.FindControl("productSearch");
            this.pager = (Pager) this.FindControl("pager");
            this.dlgConsultation = (Dialog) this.FindControl("dlgConsultation");
            // The reply controls are looked up inside the dialog, not the page, so they must be
            // placed within it.
            this.txtReplyTextForm = (TextBox) this.dlgConsultation.FindControl("txtReplyTextForm");
            this.btnAgreeRequest = ButtonManager.Create(this.dlgConsultation.FindControl("btnAgreeRequest"));
            this.lblSaveConsultationId = (TextBox) this.dlgConsultation.FindControl("lblSaveConsultationId");
            this.lblReplyAsk = (TextBox) this.dlgConsultation.FindControl("lblReplyAsk");
            this.grdConsultation.RowDeleting += new GridViewDeleteEventHandler(this.grdConsultation_RowDeleting);
            this.productSearch.ReSearch += new ProductSearch.ReSearchEventHandler(this.productSearch_ReSearch);
            this.grdConsultation.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdConsultation_ReBindData);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.btnAgreeRequest.Click += new EventHandler(this.btnAgreeRequest_Click);
            // Only the first request binds here; on postbacks the list is rebound by the event
            // handlers.
            if (!this.Page.IsPostBack)
            {
                this.BindPtConsultation();
            }
        }

        private void grdConsultation_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The grid's data key for the clicked row holds the consultation id.
            int consultationId = (int) this.grdConsultation.DataKeys[e.RowIndex].Value;
            // A positive count means a row was deleted; only then is the list rebound, so on
            // failure the grid is left unchanged.
            if (ProductComments.DeleteProductConsultation(consultationId) > 0)
            {
                base.ShowMsg((string) HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Delete_Success"), true);
                this.BindPtConsultation();
            }
            else
            {
                base.ShowMsg((string) HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Delete_Error"), false);
            }
        }

        private void grdConsultation_ReBindData(object sender)
        {
            this.BindPtConsultation();
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindPtConsultation();
        }

        private void productSearch_ReSearch(object sender, EventArgs e)
        {
            // The page index goes back to 0 because new filters can shrink the result, and the old
            // index could point past its end.
            this.pager.PageIndex = 0;
            this.BindPtConsultation();
        }

        private void btnAgreeRequest_Click(object sender, EventArgs e)
        {
            int consultationId;
            // The id comes from a dialog text box; text that is not a number is reported as a
            // reply error and nothing is saved.
            if (!int.TryParse(this.lblSaveConsultationId.Text, out consultationId))
            {
                base.ShowMsg((string) HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Reply_Error"), false);
            }
            else
            {
                ProductConsultationInfo productConsultation = ProductComments.GetProductConsultation(consultationId);
                if (productConsultation == null)
                {
                    base.ShowMsg((string) HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Reply_Error"), false);
                }
                else if (!string.IsNullOrEmpty(this.txtReplyTextForm.Text.Trim()))
                {
                    productConsultation.ConsultationId = consultationId;
                    productConsultation.ReplyText = Globals.HtmlEncode(this.txtReplyTextForm.Text);
                    // The reply is stamped with the current user and the server's local time
                    // before validation.
                    productConsultation.ReplyUserId = new int?(HiContext.Current.User.UserId);
                    productConsultation.ReplyDate = new DateTime?(DateTime.Now);
                    // Only the rules in the "Reply" rule set are checked; each failure message is
                    // formatted and joined into one error shown to the admin.
                    ValidationResults results = Validation.Validate<ProductConsultationInfo>(productConsultation, new string[] { "Reply" });
                    string errorMessage = string.Empty;
                    if (!results.IsValid)
                    {
                        foreach (ValidationResult result in results)
                        {
                            errorMessage = errorMessage + Formatter.FormatErrorMessage(result.Message);
                        }
                        base.ShowMsg(errorMessage, false);
                    }
                    else if (ProductComments.UpdateProductConsultation(productConsultation) > 0)
                    {
                        // The email is sent only when both the admin address and the asker's
                        // address are non-empty; otherwise the reply is saved without notice.
                        if (!string.IsNullOrEmpty(HiContext.Current.SiteSettings.AdminEmailAddress) && !string.IsNullOrEmpty(productConsultation.UserEmail))
                        {
                            // The body joins the question and the reply, both HTML-encoded, and is
                            // built before the reply box is cleared below.
                            Emails.EnqueuEmail(new MailMessage { From = new MailAddress(HiContext.Current.SiteSettings.AdminEmailAddress), To = { new MailAddress(productConsultation.UserEmail) }, Subject = (string) HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_FormField_DealRequest"), Body = ((string) HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Email_Subject")) + "：" + Globals.HtmlEncode(this.lblReplyAsk.Text) + "。" + ((string) HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Email_Body")) + "：" + Globals.HtmlEncode(this.txtReplyTextForm.Text) }, HiContext.Current.SiteSettings);
                        }
                        // Rebinding drops the answered consultation from this NoReply list; the
                        // reply box is cleared afterwards.
                        this.BindPtConsultation();
                        this.txtReplyTextForm.Text = string.Empty;
                        base.ShowMsg((string) HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Reply_Success"), true);
                    }
                    else
                    {
                        base.ShowMsg((string) HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Reply_Error"), false);
                    }
                }
                else
                {
                    base.ShowMsg((string) HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_ErrorMessage_NoReplyText"), false, true);
                }
            }
        }

        /// <summary>
        /// Builds one page of unreplied consultations from the search filters and pager, sorted
        /// newest first by ConsultationDate.
        /// </summary>
        private void BindPtConsultation()
        {
            ProductConsultationAndReplyQuery page = new ProductConsultationAndReplyQuery();
            ProductQuery item = this.productSearch.Item;
            if (!string.IsNullOrEmpty(item.Keywords))
            {
                // Keywords are split on '|' and empty pieces dropped: "red||shoe" gives the two
                // keywords "red" and "shoe".
                string[] strArray = item.Keywords.Split(new char[] { '|' });
                if (strArray.Length > 0)
                {
                    for (int i = 0; i < strArray.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(strArray[i]))
                        {
                            page.Keywords.Add(strArray[i]);
                        }
                    }
                }
            }
            page.CategoryId = item.CategoryId;
            page.SKU = item.SKU;
            page.BrandId = item.BrandId;
            // Page size comes from the search control, while the page index comes from the pager.
            page.Page.PageSize = item.Page.PageSize;
            page.Page.PageIndex = this.pager.PageIndex;
            page.Page.SortOrder = "desc";
            page.Page.SortBy = "ConsultationDate";
            page.Type = ConsultationReplyType.NoReply;
            DbQueryResult consultationProducts = ProductComments.GetConsultationProducts(page);
            this.grdConsultation.DataSource = consultationProducts.Data;
            this.grdConsultation.DataBind();
            // The pager takes its size and total from the query result so its page count matches
            // the data shown.
            this.pager.PageSize = page.Page.PageSize;
            this.pager.TotalRecords = consultationProducts.TotalRecords;
        }
    }
}
