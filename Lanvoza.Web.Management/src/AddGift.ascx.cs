/*
 * Handles the create button on the gift-adding screen, which needs the AddGift privilege. The
 * click handler builds a gift from the form view, uploads an image if one was posted, and passes
 * the gift to Promotion.AddGift. The returned status then picks the message that is shown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;


namespace Lanvoza.Web.Management
{
    [ParseChildren(true)]
    [Lanvoza.SystemServices.PrivilegeCheckAttribute(Privilege.AddGift)]
    public class AddGift : AdminFramedTemplatedWebControl
    {
        private IButton btnCreate;
        private GiftView giftView;

        protected override void AttachChildControls()
        {
            this.btnCreate = ButtonManager.Create(this.FindControl("btnCreate"));
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            this.giftView = (GiftView)this.FindControl("giftView");
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            Lanvoza.Promotions.Components.GiftInfo gift = new Lanvoza.Promotions.Components.GiftInfo();
            // FillGift copies the form fields first, so the image URLs set below are the only
            // values added after it.
            this.giftView.FillGift(gift);
            if (giftView.ImageUpload.HasFile)
            {
                string imagePath = string.Empty;
                string thumbnailPath = string.Empty;
                try
                {
                    // Both paths come back through the ref arguments. A failed upload is caught
                    // below and returns before AddGift runs, so no gift is saved without its
                    // image.
                    HiUploader.UploadGiftImage(this.giftView.ImageUpload.PostedFile, ref imagePath, ref thumbnailPath);
                    gift.InFocusImageUrl = imagePath;
                    gift.ThumbnailsUrl = thumbnailPath;
                }
                catch
                {
                    this.ShowMsg(HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage") as string, false);
                    return;
                }
            }

            // Only the four statuses tested below produce a message.
            GiftActionStatus status = Lanvoza.Promotions.Components.Promotion.AddGift(gift);
            if (status == GiftActionStatus.Success)
            {
                this.ShowMsg(HttpContext.GetGlobalResourceObject("AddGift", "IDS_Message_Create_Success") as string, true);
            }
            else if (status == GiftActionStatus.UnknowError)
            {
                this.ShowMsg(HttpContext.GetGlobalResourceObject("AddGift", "IDS_ErrorMessage_UnkownError") as string, false);
            }
            else if (status == GiftActionStatus.DuplicateSKU)
            {
                this.ShowMsg(HttpContext.GetGlobalResourceObject("AddGift", "IDS_ErrorMessage_DuplicateSKU") as string, false);
            }
            else if (status == GiftActionStatus.DuplicateName)
            {
                this.ShowMsg(HttpContext.GetGlobalResourceObject("AddGift", "IDS_ErrorMessage_DuplicateName") as string, false);
            }
        }
    }
}
