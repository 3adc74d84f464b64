/*
 * Changes the shipping address of the order named by the orderId query value and recomputes its
 * freight for the newly chosen region. AttachChildControls finds the skin's controls and wires
 * their events on every request. On the first request only, it fills the region list and fills the
 * form from the stored order. Choosing one of the saved addresses copies that address into the
 * form. The save button builds a ShippingAddressInfo from the form and passes it, with the updated
 * order, to Orders.MondifyAddress; the return button goes back to the order details page.
 */
using System;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Customers.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;


namespace Lanvoza.Web.Components
{
    public class MondifyAddress : UserTemplatedWebControl
    {
        private ShipppingAddressRadioButtonList radlAddress;
        private RegionsInfoDropDownList dropRegions;
        private TextBox txtShipTo;
        private TextBox txtAddress;
        private TextBox txtEmail;
        private TextBox txtPostCode;
        private TextBox txtTelPhone;
        private TextBox txtMPhone;
        private System.Web.UI.WebControls.Button btnMondifyAddress;
        private IButton btnReturn;
        /// <summary>
        /// Falls back to the default skin only when none was set on the control, and does so before
        /// base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "User/Skin-MondifyAddress.html";
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            // The casts expect the skin to hold each control under these IDs with these types; an
            // ID the skin lacks leaves its field null.
            this.radlAddress = (ShipppingAddressRadioButtonList)FindControl("radlAddress");
            this.dropRegions = (RegionsInfoDropDownList)FindControl("dropRegions");
            this.txtShipTo = (TextBox)FindControl("txtShipTo");
            this.txtAddress = (TextBox)FindControl("txtAddress");
            this.txtEmail = (TextBox)FindControl("txtEmail");
            this.txtPostCode = (TextBox)FindControl("txtPostCode");
            this.txtTelPhone = (TextBox)FindControl("txtTelPhone");
            this.txtMPhone = (TextBox)FindControl("txtMPhone");
            this.btnMondifyAddress = (System.Web.UI.WebControls.Button)FindControl("btnMondifyAddress");
            this.btnReturn = ButtonManager.Create(FindControl("btnReturn"));
            // The address list is bound on every request, before its handler is attached. The
            // region list and the form are filled only on the first request, so posted edits are
            // not overwritten.
            this.radlAddress.DataBind();
            this.radlAddress.SelectedIndexChanged += new EventHandler(this.radlAddress_SelectedIndexChanged);
            this.btnMondifyAddress.Click += new EventHandler(this.btnMondifyAddress_Click);
            this.btnReturn.Click += new EventHandler(this.btnReturn_Click);
            if (!Page.IsPostBack)
            {
                this.dropRegions.DataBind();
                this.BindShippingAddress();
            }
        }

        /// <summary>
        /// Fills the form from the saved address whose ID is the chosen radio value; an ID that
        /// finds no address leaves the form as it was.
        /// </summary>
        private void radlAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShippingAddressInfo info = Accounts.GetUserShippingAddress(this.radlAddress.SelectedValue);
            if (info != null)
            {
                this.txtShipTo.Text = info.ShipTo;
                this.txtAddress.Text = info.Address;
                this.txtPostCode.Text = info.Zipcode;
                this.txtEmail.Text = info.EmailAddress;
                this.txtMPhone.Text = info.CellPhone;
                this.txtTelPhone.Text = info.TelPhone;
                this.dropRegions.SelectedValue = info.RegionId;
            }
        }

        private void btnMondifyAddress_Click(object sender, EventArgs e)
        {
            // Nothing is saved unless the order's state still allows the address change; otherwise
            // the click does nothing and shows no message.
            OrderInfo order = Orders.GetOrderInfo(this.Page.Request.QueryString["orderId"]);

            if (order.CheckAction(OrderActions.SELLER_UPDATESHIPPINGADDRESS))
            {
                // Freight starts as the current adjusted freight and is recomputed only when the
                // order has a shipping mode (ID above 0) and a region is chosen. For example, an
                // order with ShippingModeId 0 keeps its freight. The result then replaces both
                // Freight and AdjustedFreight.
                decimal CalcFreight = order.AdjustedFreight;
                ShippingModeInfo tempMode = null;
                if (order.ShippingModeId > 0 && dropRegions.SelectedValue != null)
                {
                    tempMode = Sales.GetShippingMode(order.ShippingModeId, true);
                    CalcFreight = tempMode.CalcFreight(dropRegions.SelectedValue.Value, order.Weight);
                }
                ShippingAddressInfo shippingAddress = new ShippingAddressInfo();
                // With no region chosen, the address keeps ShippingAddressInfo's default RegionId.
                if (dropRegions.SelectedValue != null)
                {
                    shippingAddress.RegionId = dropRegions.SelectedValue.Value;
                }
                shippingAddress.Address = this.txtAddress.Text;
                shippingAddress.Zipcode = this.txtPostCode.Text;
                shippingAddress.TelPhone = this.txtTelPhone.Text;
                shippingAddress.CellPhone = this.txtMPhone.Text;
                shippingAddress.ShipTo = this.txtShipTo.Text;
                shippingAddress.EmailAddress = this.txtEmail.Text;
                order.Freight = order.AdjustedFreight = CalcFreight;
                order.ShippingRegion = dropRegions.SelectedItem.Text;
                // The result of Orders.MondifyAddress picks between the success and the error
                // resource text.
                if (Orders.MondifyAddress(order, shippingAddress))
                {
                    this.ShowMessage(HttpContext.GetGlobalResourceObject("Resources", "IDS_Massage_MondifySuccess") as string, true);
                }
                else
                {
                    this.ShowMessage(HttpContext.GetGlobalResourceObject("Resources", "IDS_Massage_MondifyError") as string, false);
                }
            }
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Redirects to the order details page for the same orderId.
            HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_OrderDetails", new object[] { this.Page.Request.QueryString["orderId"] }));
        }

        /// <summary>
        /// Fills the form from the order itself rather than from a saved address. Saving is
        /// disabled when the order's state no longer allows the change, the same check the click
        /// repeats.
        /// </summary>
        private void BindShippingAddress()
        {
            OrderInfo order = Orders.GetOrderInfo(this.Page.Request.QueryString["orderId"]);
            this.radlAddress.SelectedValue = order.RegionId;
            this.dropRegions.SelectedValue = order.RegionId;
            this.txtShipTo.Text = order.ShipTo;
            this.txtAddress.Text = order.Address;
            this.txtEmail.Text = order.EmailAddress;
            this.txtPostCode.Text = order.ZipCode;
            this.txtTelPhone.Text = order.TelPhone;
            this.txtMPhone.Text = order.CellPhone;

            if (!order.CheckAction(OrderActions.SELLER_UPDATESHIPPINGADDRESS)) { btnMondifyAddress.Enabled = false; }
        }
    }
}
