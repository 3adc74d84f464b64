/*
 * Edits a digital gift through a DigitGiftView. On the first request the gift named by the giftId
 * query string is read and handed to the view only when its GiftType is Digital; any other type
 * shows an error message. If giftId is absent, nothing is loaded and no message appears. The
 * update button takes the view's Item, passes it to ProductCatalogManager.UpdateGift and maps the
 * returned status to a message.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class EditDigitGift : AdminFramedTemplatedWebControl
    {
        private IButton btnUpdate;
        private DigitGiftView digitGiftView;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = @"Admin/ProductCatalog/Skin-EditDigitGift.ascx";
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
            digitGiftView = (DigitGiftView)FindControl("digitGiftView");
            btnUpdate.Click += new EventHandler(btnUpdate_Click);

            if (!Page.IsPostBack)
            {
                if (Page.Request.QueryString["giftId"] != null)
                {
                    // SafeInt is given -1 as the fallback for a non-numeric giftId.
                    GiftInfo gift = ProductCatalog.GetGiftDetails(Globals.SafeInt(Page.Request.QueryString["giftId"], -1));
                    if (gift.GiftType == GiftTypes.Digital)
                    {
                        // The "as" cast yields null if the object is not a DigitGiftInfo, even
                        // when its GiftType says Digital.
                        digitGiftView.Item = gift as DigitGiftInfo;
                    }
                    else
                    {
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("EditDigitGift", "IDS_ErrorMessage_ErrorGiftType"), false);
                    }
                }
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // The view's Item is saved as given; no validation runs on this path.
            GiftInfo gift = digitGiftView.Item;
            GiftActionStatus updategiftResult = ProductCatalogManager.UpdateGift(gift);
            switch (updategiftResult)
            {
                case GiftActionStatus.Success:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditDigitGift", "IDS_Message_Update_Success"), true);
                    break;
                case GiftActionStatus.UnknownError:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditDigitGift", "IDS_ErrorMessage_UnkownError"), false);
                    break;
                case GiftActionStatus.DuplicateName:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditDigitGift", "IDS_ErrorMessage_DuplicateName"), false);
                    break;
                case GiftActionStatus.DuplicateSKU:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditDigitGift", "IDS_ErrorMessage_DuplicateSKU"), false);
                    break;
                // Any status other than the four handled ones falls through without a message.
                default:
                    break;
            }
        }
    }
}
