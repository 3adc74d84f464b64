/*
 * Creates a gift of the kind named by the giftTypes query value. btnCreate_Click makes the
 * matching GiftInfo subclass, lets GiftView fill it from the form and validates it with Enterprise
 * Library validation. It then optionally uploads an image and thumbnail and saves the gift through
 * ProductCatalogManager.AddGift. GiftView shows the fields for that gift type on first load, and
 * the same query value must still be present on postback because the click handler reads it again.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using System;
    using System.Web;
    using System.Web.UI;

    [ParseChildren(true)]
    public class AddGift : AdminFramedTemplatedWebControl
    {
        private IButton btnCreate;
        private GiftView giftView;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-AddGift.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// The click handler is attached on every request. The view is configured only on the first
        /// GET, and its state is expected to carry over on postbacks.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.btnCreate = ButtonManager.Create(this.FindControl("btnCreate"));
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            this.giftView = (GiftView) this.FindControl("giftView");
            if (!this.Page.IsPostBack)
            {
                this.DisplayControl();
            }
        }

        private void DisplayControl()
        {
            // Makes sure GiftView's child controls exist before it is told which gift type's
            // fields to show.
            this.giftView.EnsureControls();
            // A missing or non-numeric giftTypes value becomes 0 and is cast straight to the enum
            // with no range check.
            int giftTypeValue = Globals.SafeInt(this.Page.Request.QueryString["giftTypes"], 0);
            GiftTypes giftTypes = (GiftTypes) giftTypeValue;
            this.giftView.DisplayControl(giftTypes);
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            int giftTypeValue = Globals.SafeInt(this.Page.Request.QueryString["giftTypes"], 0);
            GiftTypes giftTypes = (GiftTypes) giftTypeValue;
            // The concrete subclass is created first so that FillGift and validation act on the
            // fields of that gift type.
            GiftInfo info = this.GetByGiftType(giftTypes);
            info.GiftType = giftTypes;
            this.giftView.FillGift(info);
            ValidationResults results = Validation.Validate<GiftInfo>(info);
            if (!results.IsValid)
            {
                string message = string.Empty;
                // Every validation message is formatted and concatenated into one string, so all
                // failures are shown together rather than only the first.
                foreach (ValidationResult result in results)
                {
                    message = message + Formatter.FormatErrorMessage(result.Message);
                }
                this.ShowMsg(message, false);
            }
            else
            {
                if (this.giftView.ImageUpload.HasFile)
                {
                    try
                    {
                        // Two uploads are made from the same posted file: the full image, and a
                        // thumbnail sized with 300 and 300.
                        info.InFocusImageUrl = HiUploader.UploadImage(this.giftView.ImageUpload.PostedFile);
                        info.ThumbnailsUrl = HiUploader.UploadImage(this.giftView.ImageUpload.PostedFile, 300, 300);
                        this.giftView.ImageUpload.PostedFile.InputStream.Close();
                        this.giftView.ImageUpload.PostedFile.InputStream.Dispose();
                        // An empty URL from either upload is turned into an exception so that it
                        // reaches the same catch and message as an upload that throws.
                        if (string.IsNullOrEmpty(info.InFocusImageUrl) || string.IsNullOrEmpty(info.ThumbnailsUrl))
                        {
                            throw new UploadImageException((string) HttpContext.GetGlobalResourceObject("GiftView", "IDS_ErrorMessage_UploadImage"));
                        }
                    }
                    catch
                    {
                        // The error is only displayed. Execution continues to AddGift after this,
                        // and that call's result message is shown afterwards.
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("GiftView", "IDS_ErrorMessage_UploadImage"), false);
                    }
                }
                // Each known status maps to its own message. A status not listed here shows no
                // message.
                switch (ProductCatalogManager.AddGift(info))
                {
                    case GiftActionStatus.Success:
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddGift", "IDS_Message_Create_Success"), true);
                        return;

                    case GiftActionStatus.UnknownError:
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddGift", "IDS_ErrorMessage_UnkownError"), false);
                        return;

                    case GiftActionStatus.DuplicateName:
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddGift", "IDS_ErrorMessage_DuplicateName"), false);
                        return;

                    case GiftActionStatus.DuplicateSku:
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddGift", "IDS_ErrorMessage_DuplicateSKU"), false);
                        return;
                }
            }
        }

        /// <summary>
        /// Maps General and Digital to their GiftInfo subclasses and returns null for any other
        /// enum value.
        /// </summary>
        private GiftInfo GetByGiftType(GiftTypes giftType)
        {
            switch (giftType)
            {
                case GiftTypes.General:
                    return new GeneralGiftInfo();

                case GiftTypes.Digital:
                    return new DigitGiftInfo();
            }
            return null;
        }
    }
}
