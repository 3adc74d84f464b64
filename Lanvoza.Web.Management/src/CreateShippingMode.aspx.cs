/*
 * Handles the admin page for adding a shipping mode. AttachChildControls finds the
 * ShippingModesView and the create button, then wires the click handler. On click, the mode built
 * from the view is checked for at least one payment, then passed to Sales.CreateShippingMode, and
 * the result decides which message is shown.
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
    [PrivilegeCheck(Privilege.SaleModeAdd)]
    [ParseChildren(true)]
    public class CreateShippingMode : AdminFramedTemplatedWebControl
    {
        #region 私有变量

        ShippingModesView shippingModeView;
        IButton btnCreate;

        #endregion

        protected override void AttachChildControls()
        {
            shippingModeView = (ShippingModesView)FindControl("shippingModeView");
            // ButtonManager.Create wraps whatever control was found, and InitChildControls
            // attaches the handler only when the result is not null.
            btnCreate = ButtonManager.Create(FindControl("btnCreate"));
            
            InitChildControls();
        }

        private void InitChildControls()
        {
            if (btnCreate != null)
            {
                btnCreate.Click += new EventHandler(btnCreate_Click);
            }
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            ShippingModeInfo modeInfo = shippingModeView.ShippingMode;

            // A mode with no payment methods is rejected here, before Sales is called, so nothing
            // is stored.
            if (modeInfo.ShippingPayments.Count == 0)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ShippingModeView", "IDS_FromField_NoPayMemt"), false);
                return;
            }

            // Every false result is reported with the duplicate-name message.
            if (Sales.CreateShippingMode(modeInfo))
            {
                // The form is cleared only after success, so a failed attempt keeps the entered
                // values for correction.
                shippingModeView.ClearControlValue();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CreateShippingMode", "IDS_Message_Create_Success"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("CreateShippingMode", "IDS_ErrorMessage_DuplicateName"), false, true);                
            }
        }
    }
}
