/*
 * Lists product consultations with their nested replies for staff, who can delete a consultation
 * or a reply and answer one through a modal popup. OnInit chooses the skin, and
 * AttachChildControls finds the skin's controls by ID and wires their events, binding the list
 * only on the first request. The reply edit command stores the consultation id and question text
 * in two labels and opens the popup. On the next postback btnAgreeRequest_Click reads those labels
 * back, so the popup's state lives in those controls rather than in fields. Each successful change
 * rebinds the whole list from ProductCatalogManager.GetConsultationProducts.
 */
using System;
using System.Web;
using System.Web.UI;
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
    /// <summary>
    /// 商品咨询管理
    /// </summary>
    [ParseChildren(true)]
    [PrivilegeCheck(Resource.ProductConsultationManagement)]
    public class ProductConsultationsManage : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Every field here is assigned in AttachChildControls from the skin control with the same
        /// ID. If an ID is missing from the skin, FindControl returns null and the event wiring
        /// that follows throws.
        /// </summary>
        DataList dlstPtConsultation;
        ModalPopupExtender mpeExtenderDealRequest;
        Label lblSaveConsultationId;
        DefaultButtonTextBox txtReplyTextForm;
        Label lblReplyAsk;
        IButton btnAgreeRequest;

        #region 重写
        /// <summary>
        /// A null SkinName selects the default skin path; any other value, even an empty string, is
        /// used as the skin file name. Either way it is set before base.OnInit is called.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-ProductConsultationsManage.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            dlstPtConsultation = (DataList)this.FindControl("dlstPtConsultation");
            mpeExtenderDealRequest = (ModalPopupExtender)this.FindControl("mpeExtenderDealRequest");
            btnAgreeRequest = ButtonManager.Create(this.FindControl("btnAgreeRequest"));
            lblSaveConsultationId = (Label)this.FindControl("lblSaveConsultationId");
            txtReplyTextForm = (DefaultButtonTextBox)this.FindControl("txtReplyTextForm");
            lblReplyAsk = (Label)this.FindControl("lblReplyAsk");

            // Handlers are attached on every request, postbacks included, because ASP.NET only
            // raises postback events to handlers attached during that request.
            dlstPtConsultation.ItemCreated += new DataListItemEventHandler(dlstPtConsultation_ItemCreated);
            btnAgreeRequest.Click += new System.EventHandler(btnAgreeRequest_Click);
            dlstPtConsultation.DeleteCommand += new DataListCommandEventHandler(dlstPtConsultation_DeleteCommand);

            // On postbacks the DataList is restored from view state instead of being rebound; the
            // handlers below rebind after each change.
            if (!Page.IsPostBack)
            {
                BindPtConsultation();
            }
        }
        #endregion

        #region 加载绑定控件
        /// <summary>
        /// 绑定商品咨询列表
        /// </summary>
        private void BindPtConsultation()
        {
            // Only the first table of the DataSet is bound, with no paging, so every returned
            // consultation is shown at once.
            System.Data.DataSet dsConsultation = ProductCatalogManager.GetConsultationProducts();

            dlstPtConsultation.DataSource = dsConsultation.Tables[0].DefaultView;
            dlstPtConsultation.DataBind();
        }
        #endregion

        #region 事件
        /// <summary>
        /// dlist绑定前执行事件
        /// </summary>
        private void dlstPtConsultation_ItemCreated(object sender, DataListItemEventArgs e)
        {
            // ItemCreated runs both during binding and when items are rebuilt from view state, so
            // the nested reply list gets its handlers in both cases. Header, footer and separator
            // items are skipped.
            if (e.Item.ItemType == ListItemType.AlternatingItem ||
                e.Item.ItemType == ListItemType.EditItem ||
                e.Item.ItemType == ListItemType.Item ||
                e.Item.ItemType == ListItemType.SelectedItem)
            {
                // Items whose template has no dlstPtConsultationReply control get no reply
                // handlers.
                DataList dlstReply = e.Item.FindControl("dlstPtConsultationReply") as DataList;
                if (dlstReply != null)
                {
                    dlstReply.DeleteCommand += new DataListCommandEventHandler(dlstPtConsultationReply_DeleteCommand);
                    dlstReply.EditCommand += new DataListCommandEventHandler(dlstPtConsultationReply_EditCommand);
                }
            }
        }

        /// <summary>
        /// 删除咨询信息按钮事件
        /// </summary>
        private void dlstPtConsultation_DeleteCommand(object sender, DataListCommandEventArgs e)
        {
            // CommandArgument must be an integer string; otherwise Convert throws FormatException,
            // and a null argument yields 0.
            int iConsultationId = Convert.ToInt32(e.CommandArgument, System.Globalization.CultureInfo.InvariantCulture);

            // A row count above zero counts as success and triggers a rebind so the deleted row
            // disappears. Zero keeps the current list and shows the error.
            if (ProductCatalogManager.DeleteProductConsultations(iConsultationId) > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Delete_Success"), true);
                this.BindPtConsultation();
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Delete_Error"), false);
            }
        }

        /// <summary>
        /// 删除回复信息按钮事件
        /// </summary>
        private void dlstPtConsultationReply_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            // The reply id is passed to DeleteProductConsultation (singular), while whole
            // consultations go through DeleteProductConsultations.
            int iReplyId = Convert.ToInt32(e.CommandArgument, System.Globalization.CultureInfo.InvariantCulture);

            if (ProductCatalogManager.DeleteProductConsultation(iReplyId) > 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Delete_Success"), true);
                this.BindPtConsultation();
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Delete_Error"), false);
            }
        }

        /// <summary>
        /// 处理回复列表按钮事件
        /// </summary>
        private void dlstPtConsultationReply_EditCommand(object source, DataListCommandEventArgs e)
        {
            string strArgument = Convert.ToString(e.CommandArgument, System.Globalization.CultureInfo.InvariantCulture);
            // The argument is "id,question". For example, "42,Is it waterproof?" has its comma at
            // index 2, so Remove(2) leaves "42". With no comma, IndexOf returns -1 and Remove
            // throws ArgumentOutOfRangeException.
            int iConsultationId = Convert.ToInt32(strArgument.Remove(strArgument.IndexOf(",")));

            // The popup is opened server-side. lblSaveConsultationId keeps the id across the round
            // trip for btnAgreeRequest_Click, and lblReplyAsk keeps the question, used later as
            // the email subject text.
            this.mpeExtenderDealRequest.Show();
            this.lblSaveConsultationId.Text = iConsultationId.ToString();
            this.lblReplyAsk.Text = strArgument.Replace(iConsultationId + ",", "");
        }

        /// <summary>
        /// 保存回复按钮事件
        /// </summary>
        private void btnAgreeRequest_Click(object sender, System.EventArgs e)
        {
            int iConsultationId = 0;
            // Label text that is not an integer, and an id with no stored consultation, both end
            // with the reply error and save nothing.
            if (!int.TryParse(lblSaveConsultationId.Text, out iConsultationId))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Reply_Error"), false);
                return;
            }
            ProductConsultationInfo productConsultation = ProductCatalogManager.GetProductConsultation(iConsultationId);

            if (productConsultation == null)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Reply_Error"), false);
                return;
            }
            // Only the exact empty string counts as no reply; the text is not trimmed first.
            if (txtReplyTextForm.Text != "")
            {
                // An email goes out only when UserId is 0 and a user email is present. It is
                // queued before validation and the update, so it is queued even if either of them
                // later fails.
                if (productConsultation.UserId == 0)
                {
                    System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage();
                    // The sender is the site's admin address; MailAddress throws FormatException
                    // if that address is malformed.
                    message.From = new System.Net.Mail.MailAddress(Lanvoza.SystemServices.HiContext.Current.SiteSettings.AdminEmailAddress);

                    if (!string.IsNullOrEmpty(productConsultation.UserEmail))
                    {
                        message.To.Add(new System.Net.Mail.MailAddress(productConsultation.UserEmail));
                        // The subject is the resource text, a full-width colon and the encoded
                        // question. The body is built the same way from the encoded reply.
                        message.Subject = (string)HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Email_Subject") + "：" + Globals.HtmlEncode(this.lblReplyAsk.Text);
                        message.Body = (string)HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Email_Body") + "：" + Globals.HtmlEncode(this.txtReplyTextForm.Text);
                        Lanvoza.Messages.Emails.EnqueuEmail(message);
                    }
                }

                productConsultation.ConsultationId = iConsultationId;
                // The reply is stored HTML-encoded, so validation measures the encoded text: "<"
                // counts as "&lt;", four characters.
                productConsultation.ReplyText = Globals.HtmlEncode(this.txtReplyTextForm.Text);
                // The reply is stamped with the current user's id and the UTC time.
                productConsultation.ReplyUserId = HiContext.Current.User.UserId;
                productConsultation.ReplyDate = System.DateTime.UtcNow;

                // All validation messages are concatenated, each passed through Formatter, and
                // shown together; nothing is saved.
                ValidationResults results = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<ProductConsultationInfo>(productConsultation);
                string msg = string.Empty;
                if (!results.IsValid)
                {
                    foreach (ValidationResult result in results)
                    {
                        msg += Formatter.FormatErrorMessage(result.Message);
                    }
                    ShowMsg(msg, false);
                    return;
                }
                // On success the list is rebound and the reply box cleared. On failure the typed
                // reply stays in the box.
                if (ProductCatalogManager.UpdateProductConsultation(productConsultation) > 0)
                {
                    this.BindPtConsultation();
                    this.txtReplyTextForm.Text = string.Empty;
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Reply_Success"), true);
                }
                else
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_Message_Reply_Error"), false);
                }
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductConsultationsManage", "IDS_ErrorMessage_NoReplyText"), false, true);
            }
        }
        #endregion
    }
}
