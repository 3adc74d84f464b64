/*
 * Lets a buyer change the shipping address of the order named by the "orderId" query string.
 * AttachChildControls finds the skin's child controls, binds the saved-address radio list, wires
 * the events and, on first load only, fills the form from the stored order. Picking a saved
 * address copies it into the text boxes and region dropdown. The modify button checks again that
 * the order's status allows MODIFY_SHIP, recomputes freight for the chosen region when the order
 * has a shipping mode, and saves through UserControlPanel.MondifyAddress; the return button goes
 * back to the order details page.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class MondifyAddress : UserTemplatedWebControl
    {
        private Button btnMondifyAddress;
        private IButton btnReturn;
        private ShipppingAddressRadioButtonList radlAddress;
        private RegionsSelectWithDropDownList dropRegions;
        private TextBox txtShipTo;
        private TextBox txtAddress;
        private TextBox txtEmail;
        private TextBox txtPostCode;
        private TextBox txtTelPhone;
        private TextBox txtMPhone;

        /// <summary>
        /// Each child is found by ID in the skin and cast directly, so a control of another type
        /// throws InvalidCastException. The radio list is data-bound on every request, before the
        /// events are wired.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.radlAddress = (ShipppingAddressRadioButtonList) this.FindControl("radlAddress");
            this.dropRegions = (RegionsSelectWithDropDownList) this.FindControl("dropRegions");
            this.txtShipTo = (TextBox) this.FindControl("txtShipTo");
            this.txtAddress = (TextBox) this.FindControl("txtAddress");
            this.txtEmail = (TextBox) this.FindControl("txtEmail");
            this.txtPostCode = (TextBox) this.FindControl("txtPostCode");
            this.txtTelPhone = (TextBox) this.FindControl("txtTelPhone");
            this.txtMPhone = (TextBox) this.FindControl("txtMPhone");
            this.btnMondifyAddress = (Button) this.FindControl("btnMondifyAddress");
            this.btnReturn = ButtonManager.Create(this.FindControl("btnReturn"));
            this.radlAddress.DataBind();
            this.radlAddress.SelectedIndexChanged += new EventHandler(this.radlAddress_SelectedIndexChanged);
            this.btnMondifyAddress.Click += new EventHandler(this.btnMondifyAddress_Click);
            this.btnReturn.Click += new EventHandler(this.btnReturn_Click);
            // On a postback the boxes keep what the buyer typed; binding again would overwrite
            // those edits with the stored order values before the click handler reads them.
            if (!base.Page.IsPostBack)
            {
                this.BindShippingAddress();
            }
        }

        private void btnMondifyAddress_Click(object sender, EventArgs e)
        {
            // With no orderId in the query string the click does nothing.
            if (base.Page.Request.QueryString["orderId"] != null)
            {
                string orderId = base.Page.Request.QueryString["orderId"].ToString();
                OrderInfo orderInfo = Lanvoza.Common.Order.GetOrderInfo(orderId);
                // The status is checked again at click time, so a disabled button is not the only
                // guard. Enum.Parse throws if StatusCode is not the name of an OrderStatus member.
                if (StatusToActionMapper.IsAllowBuyerAction((OrderStatus) Enum.Parse(typeof(OrderStatus), orderInfo.StatusCode), OrderActions.MODIFY_SHIP))
                {
                    ShippingModeInfo shippingMode = null;
                    // Freight starts as the order's stored adjusted freight. It is recalculated
                    // only when the order has a shipping mode id above 0 and a region is selected,
                    // using that mode and the order's weight; with ShippingModeId 0 the stored
                    // value is saved unchanged.
                    decimal adjustedFreight = orderInfo.AdjustedFreight;
                    if (orderInfo.ShippingModeId > 0)
                    {
                        int? selectedRegionId = this.dropRegions.SelectedRegionId;
                        if (selectedRegionId.HasValue)
                        {
                            shippingMode = Lanvoza.Common.Order.GetShippingMode(orderInfo.ShippingModeId, true);
                            adjustedFreight = shippingMode.CalcFreight(this.dropRegions.SelectedRegionId.Value, orderInfo.Weight);
                        }
                    }
                    // With no region selected, RegionId keeps the default of a new
                    // ShippingAddressInfo.
                    ShippingAddressInfo shipInfo = new ShippingAddressInfo();
                    int? regionId = this.dropRegions.SelectedRegionId;
                    if (regionId.HasValue)
                    {
                        shipInfo.RegionId = this.dropRegions.SelectedRegionId.Value;
                    }
                    shipInfo.Address = this.txtAddress.Text;
                    shipInfo.Zipcode = this.txtPostCode.Text;
                    shipInfo.TelPhone = this.txtTelPhone.Text;
                    shipInfo.CellPhone = this.txtMPhone.Text;
                    shipInfo.ShipTo = this.txtShipTo.Text;
                    shipInfo.EmailAddress = this.txtEmail.Text;
                    // The selected region text goes in beside the address record and the freight;
                    // the result picks the success or error message.
                    if (UserControlPanel.MondifyAddress(orderId, this.dropRegions.SelectedRegions, adjustedFreight, shipInfo))
                    {
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("MondifyAddress", "IDS_Massage_MondifySuccess"), true);
                    }
                    else
                    {
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("MondifyAddress", "IDS_Massage_MondifyError"), false);
                    }
                }
            }
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Without an orderId the return click does nothing.
            if (base.Page.Request.QueryString["orderId"] != null)
            {
                string orderId = base.Page.Request.QueryString["orderId"].ToString();
                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_OrderDetails", new object[] { orderId }));
            }
        }

        private void BindShippingAddress()
        {
            if (base.Page.Request.QueryString["orderId"] != null)
            {
                string orderId = base.Page.Request.QueryString["orderId"].ToString();
                OrderInfo orderInfo = Lanvoza.Common.Order.GetOrderInfo(orderId);
                // An orderId that matches no order raises ResourceNotFoundException instead of
                // showing an empty form.
                if (orderInfo == null)
                {
                    throw new ResourceNotFoundException();
                }
                this.radlAddress.SelectedValue = orderInfo.RegionId;
                this.dropRegions.SelectedRegionId = new int?(orderInfo.RegionId);
                this.txtShipTo.Text = orderInfo.ShipTo;
                this.txtAddress.Text = orderInfo.Address;
                this.txtEmail.Text = orderInfo.EmailAddress;
                this.txtPostCode.Text = orderInfo.ZipCode;
                this.txtTelPhone.Text = orderInfo.TelPhone;
                this.txtMPhone.Text = orderInfo.CellPhone;
                // The status is read again as text and compared with the enum names; every status
                // other than these two leaves the form shown but disables saving.
                string currentOrderStatu = Lanvoza.Common.Order.GetCurrentOrderStatu(orderId);
                if ((currentOrderStatu != OrderStatus.WAIT_BUYER_PAY.ToString()) && (currentOrderStatu != OrderStatus.WAIT_SELLER_CONFIRM_TRADE.ToString()))
                {
                    this.btnMondifyAddress.Enabled = false;
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // The skin named on the control wins; otherwise the default user skin file is loaded.
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "User/Skin-MondifyAddress.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        private void radlAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If no saved address is found for the selected value, the form keeps its current
            // contents.
            ShippingAddressInfo userShippingAddress = UserControlPanel.GetUserShippingAddress(this.radlAddress.SelectedValue);
            if (userShippingAddress != null)
            {
                this.txtShipTo.Text = userShippingAddress.ShipTo;
                this.txtAddress.Text = userShippingAddress.Address;
                this.txtPostCode.Text = userShippingAddress.Zipcode;
                this.txtEmail.Text = userShippingAddress.EmailAddress;
                this.txtMPhone.Text = userShippingAddress.CellPhone;
                this.txtTelPhone.Text = userShippingAddress.TelPhone;
                this.dropRegions.SelectedRegionId = new int?(userShippingAddress.RegionId);
            }
        }
    }
}
