/*
 * Adds a payment mode from a skinned form. OnInit picks the skin file before base.OnInit runs.
 * AttachChildControls then finds the skin's "paymentModeView" and wires its "btnCreate" button. On
 * click, the view is checked, its item goes to SalesManager.CreatePaymentMode, and the returned
 * status picks a resource message. The form is not cleared after success, so the entered values
 * stay on screen.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using System.Web;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class AddPaymentMode : AdminFramedTemplatedWebControl
    {
        private PaymentModeView paymentModes;
        private IButton btnCreate;

        protected override void OnInit(EventArgs e)
        {
            // A null SkinName picks the default logistics skin, and any other value is used as the
            // skin path.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Logistics/Skin-AddPaymentModes.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }
        
        protected override void AttachChildControls()
        {
            // The skin must supply "paymentModeView" and "btnCreate".
            paymentModes = (PaymentModeView)FindControl("paymentModeView");
            btnCreate = ButtonManager.Create(FindControl("btnCreate"));
            // The handler is attached on every request, postbacks included, so the click event can
            // be raised.
            btnCreate.Click += new EventHandler(btnCreate_Click);

        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            // An invalid form shows the view's own error text and nothing is saved.
            if (!paymentModes.IsValid)
            {
                ShowMsg(paymentModes.ErrorMessage, false);
                return;
            }

            // The item is read only once validation has passed.
            PaymentModeInfo paymentMode = paymentModes.Item;

            // Each known status maps to a resource message, with true marking success. Any other
            // status shows no message.
            PaymentModeActionStatus status = SalesManager.CreatePaymentMode(paymentMode);

            if (status == PaymentModeActionStatus.Success)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddPaymentMode", "IDS_Message_Create_Success"), true);
                return;
            }
            if (status == PaymentModeActionStatus.DuplicateName)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddPaymentMode", "IDS_ErrorMessage_PaymentNameExitis"), false);
                return;
            }
            if (status == PaymentModeActionStatus.OutofNumber)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddPaymentMode", "IDS_ErrorMessage_OutofNumber"), false);
                return;
            }
            if (status == PaymentModeActionStatus.UnknownError)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddPaymentMode", "IDS_ErrorMessage_OutofNumber"), false);
                return;
            }

            return;
        }


       


    }
}
