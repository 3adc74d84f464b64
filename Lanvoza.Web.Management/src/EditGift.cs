/*
 * Edits an existing gift whose id comes from the giftId query value. On the first request,
 * LoadGift fills the GiftView or redirects to the not-found page. On save, the gift is reloaded,
 * FillGift overwrites it with the form values, the stock is checked, new images are uploaded if a
 * file was posted, and the gift goes to Promotion.UpdateGift, whose status picks the message.
 */
using System;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.UI;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.EditGift), ParseChildren(true)]
    public class EditGift : AdminTemplatedWebControl
    {
        private IButton btnUpdate;
        private GiftView giftView;

        protected override void AttachChildControls()
        {
            this.btnUpdate = ButtonManager.Create(this.FindControl("btnUpdate"));
            this.giftView = (GiftView)this.FindControl("giftView");
            this.btnUpdate.Click += new EventHandler(this.btnUpdate_Click);
            if (!this.Page.IsPostBack)
            {
                this.LoadGift();
            }
        }

        private void LoadGift()
        {
            // EnsureControls runs first so the view's child controls exist before LoadGift writes
            // to them.
            this.giftView.EnsureControls();
            int giftId = Globals.SafeInt(base.Page.Request.QueryString["giftId"], 0);
            GiftInfo gift = Promotion.GetGiftDetails(giftId);
            if (gift == null)
            {
                // Response.Redirect with a single argument ends the response, so giftView.LoadGift
                // is never reached with a null gift.
                base.Page.Response.Redirect(Globals.ApplicationPath + "/Admin/ResourceNotFound.aspx");
            }
            this.giftView.LoadGift(gift);
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // The gift is reloaded by id, using -1 when the query value is missing or not a
            // number, and then FillGift overwrites it with the form values.
            GiftInfo gift = Promotion.GetGiftDetails(Globals.SafeInt(base.Page.Request.QueryString["giftId"], -1));
            this.giftView.FillGift(gift);

            // A stock of zero or below is rejected with a message and nothing is saved; an empty
            // stock (null) passes.
            if (gift.Stock != null && (gift.Stock <= 0 && gift.Stock != null))
            {
                ShowMsg("修改礼品失败，请确定输入的库存数量为大于0的整数或设置为空", false);
                return;
            }

            if (this.giftView.ImageUpload.HasFile)
            {
                string str = gift.InFocusImageUrl;
                string str2 = gift.ThumbnailsUrl;
                try
                {
                    // The current image URLs are passed in by ref, and the uploader's values
                    // replace them only when it returns without throwing; a failed upload stops
                    // the save.
                    HiUploader.UploadGiftImage(this.giftView.ImageUpload.PostedFile, ref str, ref str2);
                    gift.InFocusImageUrl = str;
                    gift.ThumbnailsUrl = str2;
                }
                catch
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_UploadImage"), false);
                    return;
                }
            }
            // Each listed status maps to one message; any other value shows nothing.
            switch (Promotion.UpdateGift(gift))
            {
                case GiftActionStatus.UnknownError:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditGift", "IDS_ErrorMessage_UnkownError"), false);
                    return;

                case GiftActionStatus.DuplicateSKU:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditGift", "IDS_ErrorMessage_DuplicateSKU"), false);
                    return;

                case GiftActionStatus.DuplicateName:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditGift", "IDS_ErrorMessage_DuplicateName"), false);
                    return;

                case GiftActionStatus.Success:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditGift", "IDS_Message_Update_Success"), true);
                    return;
            }
        }
    }
}
