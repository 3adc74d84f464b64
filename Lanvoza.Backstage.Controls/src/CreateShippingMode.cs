/*
 * Hosts a ShippingModesView in the create-shipping-mode skin. The create button hands the mode the
 * view builds to OrderManager.CreateShippingMode and turns the returned status into a resource
 * message. After a success the view is cleared so another mode can be entered. On a duplicate name
 * or an unknown error the entered values stay in place for correction.
 */
using System;
using Lanvoza.Common;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using System.Web.UI;
using System.Web;


namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class CreateShippingMode : AdminFramedTemplatedWebControl
    {
        private ShippingModesView shippingModeView;
        private IButton btnCreate;

        /// <summary>
        /// A configured SkinName overrides the default skin, and it must be set before base.OnInit
        /// loads the template.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Logistics/Skin-CreateShippingMode.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }


        protected override void AttachChildControls()
        {
            this.shippingModeView = (ShippingModesView)this.FindControl("shippingModeView");
            this.btnCreate = ButtonManager.Create(this.FindControl("btnCreate"));
            this.InitChildControls();
        }

        private void InitChildControls()
        {
            // The click handler is attached only when ButtonManager.Create returns a button, so a
            // skin without btnCreate still loads.
            if (this.btnCreate != null)
            {
                this.btnCreate.Click += new EventHandler(btnCreate_Click);
            }
        }

        /// <summary>
        /// The mode is read from the view at click time, so it carries whatever the user posted. A
        /// status other than the three handled below shows no message.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            ShippingModeInfo shipMode = shippingModeView.ShippingMode;
            ShippingModesActionStatus status = OrderManager.CreateShippingMode(shipMode);
            if (status == ShippingModesActionStatus.Success)
            {
                this.shippingModeView.ClearControlValue();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CreateShippingMode", "IDS_Message_Create_Success"), true);
            }
            else if (status == ShippingModesActionStatus.DuplicateName)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CreateShippingMode", "IDS_ErrorMessage_DuplicateName"), false,true);
            }
            else if (status == ShippingModesActionStatus.UnknownError)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CreateShippingMode", "IDS_ErrorMessage_UnKownError"), false);
            }

        }
    }
}
