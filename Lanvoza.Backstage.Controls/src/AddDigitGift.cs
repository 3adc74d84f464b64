/*
 * Adds a gift built from a DigitGiftView found in the skin. OnInit chooses the skin file, and
 * AttachChildControls finds the view and the create button and wires its Click. The click handler
 * reads the view's Item, validates it, and only when it is valid passes it to
 * ProductCatalogManager.AddGift, then turns the returned status into a resource message.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Microsoft.Practices.EnterpriseLibrary.Validation;
    using System;
    using System.Web;
    using System.Web.UI;

    /// <summary>
    /// Creates a digital gift from the DigitGiftView fields after Enterprise Library validation.
    /// </summary>
    [ParseChildren(true)]
    public class AddDigitGift : AdminFramedTemplatedWebControl
    {
        private IButton btnCreate;
        private DigitGiftView digitGiftView;

        protected override void OnInit(EventArgs e)
        {
            // A configured skin name replaces the default skin path, and the path is set before
            // base.OnInit is called.
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Skin-AddDigitGift.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.btnCreate = ButtonManager.Create(this.FindControl("btnCreate"));
            // A control with this ID that is not a DigitGiftView makes the cast throw. A missing
            // one leaves the field null.
            this.digitGiftView = (DigitGiftView) this.FindControl("digitGiftView");
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // Item is read once, so the same object is both validated and passed to AddGift.
            GiftInfo giftInfo = this.digitGiftView.Item;
            // Every failed rule adds its formatted message to a single error text, and nothing is
            // saved.
            ValidationResults results = Validation.Validate<GiftInfo>(giftInfo);
            if (!results.IsValid)
            {
                string message = string.Empty;
                foreach (ValidationResult result in results)
                {
                    // Messages are joined with no separator. Two failed rules give their two
                    // formatted messages back to back.
                    message = message + Formatter.FormatErrorMessage(result.Message);
                }
                // The false flag marks the text as an error. Success passes true.
                this.ShowMsg(message, false);
            }
            else
            {
                // Only the statuses listed below show a message.
                switch (ProductCatalogManager.AddGift(giftInfo))
                {
                    case GiftActionStatus.Success:
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddDigitGift", "IDS_Message_Create_Success"), true);
                        return;

                    case GiftActionStatus.UnknownError:
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddDigitGift", "IDS_ErrorMessage_UnkownError"), false);
                        return;

                    // Both kinds of duplicate show the same message.
                    case GiftActionStatus.DuplicateSku:
                    case GiftActionStatus.DuplicateName:
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddDigitGift", "IDS_ErrorMessage_DuplicateSKU"), false);
                        return;
                }
            }
        }
    }
}
