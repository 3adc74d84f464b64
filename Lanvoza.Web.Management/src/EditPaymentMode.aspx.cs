/*
 * Handles the admin page for editing one payment mode. On the first request, the modeId query
 * value is read, the record is fetched through Sales.GetPaymentMode, and it is placed into the
 * PaymentModeView. On the update click, the view's validation runs first. The edited item is then
 * sent to Sales.UpdatePaymentMode, and the status it returns selects a localized message.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.SaleModeEdit)]
    [ParseChildren(true)]
    public class EditPaymentMode : AdminFramedTemplatedWebControl
    {
        private PaymentModeView paymentModes;
        private IButton btnUpdate;

        protected override void AttachChildControls()
        {
            paymentModes = (PaymentModeView)FindControl("paymentModeView");
            btnUpdate = ButtonManager.Create(FindControl("btnUpdate"));
            // The handler is attached on every request, postbacks included, because ASP.NET raises
            // the button's click event only for handlers wired during the current request.
            btnUpdate.Click += new EventHandler(btnUpdate_Click);

            // Loading happens only on the first request, so a postback does not replace the user's
            // edits with the stored values.
            if (!Page.IsPostBack)
            {
                string modeId = this.Page.Request.QueryString["modeId"];

                if (modeId != "")
                {
                    // 0 is the fallback value passed to SafeInt, so the lookup always receives an
                    // int.
                    int id = Globals.SafeInt(this.Page.Request.QueryString["modeId"], 0);

                    PaymentModeInfo paymentModeInfo = Sales.GetPaymentMode(id);

                    // A missing record stops the page with an exception instead of showing an
                    // empty form.
                    if (paymentModeInfo == null)
                    {
                        throw new NullReferenceException();
                    }

                    paymentModes.Item = paymentModeInfo;
                }
            }
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Invalid input shows the view's own error text and returns before Sales is called.
            if (!paymentModes.IsValid)
            {
                this.ShowMsg(paymentModes.ErrorMessage, false);
                return;
            }

            PaymentModeInfo modeInfo = paymentModes.Item;

            PaymentModeActionStatus status = Sales.UpdatePaymentMode(modeInfo);

            // Each known status maps to one resource string. Any other value falls to default and
            // shows no message.
            switch (status)
            {
                case PaymentModeActionStatus.Success:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditPaymentMode", "IDS_Message_Update_Success"), true);
                    break;
                case PaymentModeActionStatus.DuplicateName:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditPaymentMode", "IDS_ErrorMessage_PaymentNameExitis"), false);
                    break;
                case PaymentModeActionStatus.NumberOutOfRange:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditPaymentMode", "IDS_ErrorMessage_OutofNumber"), false);
                    break;
                case PaymentModeActionStatus.UnknownError:
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditPaymentMode", "IDS_ErrorMessage_Update_UnKnowError"), false);
                    break;
                default:
                    break;
            }
        }
    }
}
