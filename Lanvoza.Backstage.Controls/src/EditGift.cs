/*
 * Edits a gift of any type through a GiftView. On the first request the view's controls are
 * ensured, the gift named by giftId is loaded into it, and the controls for that gift's type are
 * shown. On update, the stored gift is read again and the form values are copied over it with
 * FillGift. The result is then validated with Enterprise Library validation, an uploaded image
 * replaces the old ones if present, and the gift is saved with ProductCatalogManager.UpdateGift.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using Microsoft.Practices.EnterpriseLibrary.Validation;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class EditGift : AdminTemplatedWebControl
    {
        private IButton btnUpdate;
        private GiftView giftView;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = @"Admin/ProductCatalog/Skin-EditGift.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            btnUpdate = ButtonManager.Create(FindControl("btnUpdate"));
            giftView = (GiftView)FindControl("giftView");

            btnUpdate.Click += new EventHandler(btnUpdate_Click);
            if (!Page.IsPostBack)
            {
                LoadGift();
            }
        }

        /// <summary>
        /// EnsureControls runs first, so the view's child controls exist before the gift is loaded
        /// into them.
        /// </summary>
        private void LoadGift()
        {
            giftView.EnsureControls();

            if (Page.Request.QueryString["giftId"] != null)
            {
                GiftInfo gift = ProductCatalog.GetGiftDetails(Globals.SafeInt(Page.Request.QueryString["giftId"], -1));
                giftView.LoadGift(gift);
                giftView.DisplayControl(gift.GiftType);
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Re-reading the stored gift means fields the view does not fill keep their saved
            // values; SafeInt falls back to -1.
            GiftInfo gift = ProductCatalog.GetGiftDetails(Globals.SafeInt(Page.Request.QueryString["giftId"], -1));
            giftView.FillGift(gift);
            // Every failed rule adds one formatted message to the text, and the handler returns
            // before any upload or save.
            ValidationResults results = Validation.Validate<GiftInfo>(gift);

            if (!results.IsValid)
            {
                string message = string.Empty;
                foreach (ValidationResult result in results)
                {
                    message += Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(message, false);
                return;
            }
            if (giftView.ImageUpload.HasFile)
            {
                try
                {
                    string oldInFocusImageUrl = gift.InFocusImageUrl;
                    string oldThumbnailsUrl = gift.ThumbnailsUrl;

                    // The same posted file is uploaded twice, once as is and once with 300 and 300
                    // passed for the thumbnail.
                    gift.InFocusImageUrl = HiUploader.UploadImage(giftView.ImageUpload.PostedFile);
                    gift.ThumbnailsUrl = HiUploader.UploadImage(giftView.ImageUpload.PostedFile, 300, 300);
                    // The input stream is closed only after both uploads have read it.
                    giftView.ImageUpload.PostedFile.InputStream.Close();
                    giftView.ImageUpload.PostedFile.InputStream.Dispose();

                    // The old images are deleted only after the new URLs are assigned. The
                    // empty-URL check comes before the deletes and keeps the old URLs on failure.
                    if (string.IsNullOrEmpty(gift.InFocusImageUrl) || string.IsNullOrEmpty(gift.ThumbnailsUrl))
                    {
                        gift.InFocusImageUrl = oldInFocusImageUrl;
                        gift.ThumbnailsUrl = oldThumbnailsUrl;
                        throw new UploadImageException((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"));
                    }
                    HiUploader.DeleteImage(oldInFocusImageUrl);
                    HiUploader.DeleteImage(oldThumbnailsUrl);
                }
                catch
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("GiftView", "IDS_ErrorMessage_UploadImage"), false);
                }
            }
            // The save runs even after an upload failure, so a second ShowMsg call follows that
            // error message.
            GiftActionStatus updategiftResult =
                ProductCatalogManager.UpdateGift(gift);
            switch (updategiftResult)
            {
                case GiftActionStatus.Success:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditGift", "IDS_Message_Update_Success"), true);
                    break;
                case GiftActionStatus.UnknownError:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditGift", "IDS_ErrorMessage_UnkownError"), false);
                    break;
                case GiftActionStatus.DuplicateSKU:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditGift", "IDS_ErrorMessage_DuplicateSKU"), false);
                    break;
                case GiftActionStatus.DuplicateName:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditGift", "IDS_ErrorMessage_DuplicateName"), false);
                    break;
                default:
                    break;
            }
        }
    }
}
