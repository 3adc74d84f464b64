/*
 * Edits the payment mode picked by the modeId query value. The first request loads the mode into a
 * PaymentModeView. The update button validates the view and saves its Item through
 * SalesManager.UpdatePaymentMode, and each status that call returns maps to one resource message.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Web;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class EditPaymentMode : AdminFramedTemplatedWebControl
    {
        private PaymentModeView paymentModes;
        private IButton btnUpdate;

        /// <summary>
        /// SkinName, when set, replaces the default skin path before the base class loads the
        /// template.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
           if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Logistics/Skin-EditPaymentModes.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }
        
        protected override void AttachChildControls()
        {
            paymentModes = (PaymentModeView)FindControl("paymentModeView");
            btnUpdate = ButtonManager.Create(FindControl("btnUpdate"));
            btnUpdate.Click += new EventHandler(btnUpdate_Click);

            // The mode is loaded only on the first request, so a postback does not overwrite the
            // user's edits before btnUpdate_Click reads them.
            if (!Page.IsPostBack)
            {
                // -1 is passed to Globals.SafeInt as the fallback for the modeId value. If no mode
                // comes back, the request ends in an exception instead of showing an empty form.
                PaymentModeInfo paymentMode = SalesManager.GetPaymentMode(Globals.SafeInt(Page.Request.QueryString["modeId"], -1));

                if (paymentMode == null)
                {
                    throw new NullReferenceException();
                }
                
                paymentModes.Item = paymentMode;
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // An invalid view stops here with the view's own error message, so UpdatePaymentMode
            // is never called with that item.
            if (!paymentModes.IsValid)
            {
                ShowMsg(paymentModes.ErrorMessage, false);
                return;
            }

            // Item is read back from the view, so it holds the values the user posted.
            PaymentModeInfo paymentMode = paymentModes.Item;
            
            PaymentModeActionStatus status = SalesManager.UpdatePaymentMode(paymentMode);
            
            if (status == PaymentModeActionStatus.Success)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditPaymentMode", "IDS_Message_Update_Success"), true);
                return;
            }
            if (status == PaymentModeActionStatus.DuplicateName)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditPaymentMode", "IDS_ErrorMessage_PaymentNameExitis"), false);
                return;
            }
            if (status == PaymentModeActionStatus.OutofNumber)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditPaymentMode", "IDS_ErrorMessage_OutofNumber"), false);
                return;
            }
            if (status == PaymentModeActionStatus.UnknownError)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditPaymentMode", "IDS_ErrorMessage_Update_UnKnowError"), false);
                return;
            }
            // A status not handled above ends the handler without a message.
            return;
        }

        
    }
}
