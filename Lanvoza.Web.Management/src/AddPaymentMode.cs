/*
 * Handles the create button of an add-payment-mode admin screen. On click it checks the
 * PaymentModeView found under "paymentModeView", passes that view's Item to
 * Sales.CreatePaymentMode, and turns the returned PaymentModeActionStatus into a localized message
 * from the "AddPaymentMode" global resource class. AttachChildControls must run first, since it
 * fills both fields and attaches the click handler.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Components.Validation;
using Lanvoza.SalesManagement.Components;


using Lanvoza.Web.Controls;
using Lanvoza.Components.Validation;
using Lanvoza.SystemServices;


namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.PaymentSendSet)]
    [ParseChildren(true)]
    public class AddPaymentMode : AdminFramedTemplatedWebControl
    {
        PaymentModeView paymentModes;
        IButton btnCreate;
        protected override void AttachChildControls()
        {
            paymentModes = (PaymentModeView)FindControl("paymentModeView");
           
            btnCreate = ButtonManager.Create(FindControl("btnCreate"));
            
            btnCreate.Click += new EventHandler(btnCreate_Click);
         
        }

        void btnCreate_Click(object sender, EventArgs e)
        {

            // Invalid input stops here with the view's own error text, so Sales.CreatePaymentMode
            // is never called for it.
            if (!paymentModes.IsValid)
            {
                ShowMsg(paymentModes.ErrorMessage, false);
            }
            else
            {
                // Each known status maps to its own resource key, and the second ShowMsg argument
                // is true only for Success.
                PaymentModeActionStatus modestatus = Sales.CreatePaymentMode(paymentModes.Item);
                if (modestatus == PaymentModeActionStatus.Success)
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddPaymentMode", "IDS_Message_Create_Success"), true);
                }
                else if (modestatus == PaymentModeActionStatus.GatewayExists)
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddPaymentMode", "IDS_ErrorMessage_GatewayExists"), false);
                }
                else if (modestatus == PaymentModeActionStatus.NameExitis)
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddPaymentMode", "IDS_ErrorMessage_PaymentNameExitis"), false);
                }
                else if (modestatus == PaymentModeActionStatus.OutofNumber)
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddPaymentMode", "IDS_ErrorMessage_OutofNumber"), false);
                }
                else
                {
                    // Any status not matched above falls through to the generic unknown-error
                    // message.
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("AddPaymentMode", "IDS_ErrorMessage_Create_UnKnowError"), false);
                }                
            }
        }
        }
    }
