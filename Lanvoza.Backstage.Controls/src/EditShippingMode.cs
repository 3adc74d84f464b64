/*
 * Edits the shipping mode picked by the modeId query value through a ShippingModesView. On the
 * first request the mode is loaded from OrderManager. The update button copies modeId onto the
 * mode the view builds and saves it through OrderManager.UpdateShippMode. After a success the mode
 * is reloaded, so the view shows the stored values; on failure the posted values stay in place.
 */
using System;
using System.Web.UI.HtmlControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using System.Web.UI;
using Lanvoza.Web.Controls;
using System.Web;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true)]
    public class EditShippingMode : AdminFramedTemplatedWebControl
    {
        private ShippingModesView shippingModeView;
        private IButton btnUpDate;

        /// <summary>
        /// A configured SkinName overrides the default skin, and it must be set before base.OnInit.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Logistics/Skin-EditShippingMode.ascx";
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
            this.btnUpDate = ButtonManager.Create(this.FindControl("btnUpDate"));
            // LoadData runs only on the first request and after a successful update, so posted
            // edits are not replaced before btnUpDate_Click reads them.
            if (!this.Page.IsPostBack)
            {
                this.LoadData();
            }
            this.InitChildControls();
        }

        private void LoadData()
        {
            // Without modeId the view is left as the skin built it. With modeId, 0 is passed to
            // SafeInt as the fallback.
            if (this.Page.Request.QueryString["modeId"] != null)
            {
                this.shippingModeView.ShippingMode = OrderManager.GetShippingMode(Globals.SafeInt(this.Page.Request.QueryString["modeId"], 0), true);
            }
        }

        private void InitChildControls()
        {
            if (this.btnUpDate != null)
            {
                // A skin without btnUpDate still loads, because the handler is attached only when
                // a button was found.
                this.btnUpDate.Click += new EventHandler(btnUpDate_Click);
            }
        }

        private void btnUpDate_Click(object sender, EventArgs e)
        {
                 ShippingModeInfo shipMode = shippingModeView.ShippingMode;
                // The mode's ID is taken from the query string when it is present. Without modeId,
                // the mode keeps whatever ID the view gave it.
                if (this.Page.Request.QueryString["modeId"] != null)
                    shipMode.ModeId = int.Parse(this.Page.Request.QueryString["modeId"]);

                // A status other than Success, DuplicateName or UnknownError shows no message.
                ShippingModesActionStatus status = OrderManager.UpdateShippMode(shipMode);
                if (status == ShippingModesActionStatus.Success)
                {

                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditShippingMode", "IDS_Message_Update_Success"), true);
                    this.LoadData();
                }
                else if (status == ShippingModesActionStatus.DuplicateName)
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditShippingMode", "IDS_ErrorMessage_DuplicateName"), false,true);
                }
                else if (status == ShippingModesActionStatus.UnknownError)
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditShippingMode", "IDS_ErrorMessage_UnKownError"), false);

                }
        }


    }
}
