/*
 * Collects the delivery address, shipping mode and payment for an existing group-purchase order
 * named by the orderId query string, then redirects to the order submission page. On the first
 * request the form is filled from the stored order, and picking a saved address overwrites the
 * fields. When btnNextStep is clicked and the IsShipping panel is visible, the order is reloaded,
 * the form values are laid over it, and shipping and payment are saved in that order. When the
 * panel is hidden, nothing is saved before the redirect. Stored text is HTML-decoded for editing
 * and encoded again when saved.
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

    [ParseChildren(true)]
    public class GroupPurchaseAddress : UserTemplatedWebControl
    {
        private HiContext hiContext = HiContext.Current;
        private IButton btnNextStep;
        private IButton btnProStep;
        private Common_ShoppingCart_ShippingModeTable shippingModeForm;
        private Literal litPayMent;
        /// <summary>
        /// Read from the query string on every request, not kept in view state.
        /// </summary>
        private string orderId;
        private Panel IsShipping;
        private ShipppingAddressRadioButtonList radlAddress;
        private RegionsSelectWithDropDownList dropRegions;
        private TextBox txtShipTo;
        private TextBox txtAddress;
        private TextBox txtZipcode;
        private TextBox txtEmailAddress;
        private TextBox txtCellPhone;
        private TextBox txtTelPhone;

        protected override void AttachChildControls()
        {
            // A missing query value leaves null, which is passed straight to GetOrderInfo.
            this.orderId = base.Page.Request.QueryString["orderId"];
            this.IsShipping = (Panel) this.FindControl("IsShipping");
            this.radlAddress = (ShipppingAddressRadioButtonList) this.FindControl("radlAddress");
            this.dropRegions = (RegionsSelectWithDropDownList) this.FindControl("dropRegions");
            this.btnProStep = ButtonManager.Create(this.FindControl("btnProStep"));
            this.btnNextStep = ButtonManager.Create(this.FindControl("btnNextStep"));
            this.txtShipTo = (TextBox) this.FindControl("txtShipTo");
            this.txtAddress = (TextBox) this.FindControl("txtAddress");
            this.txtZipcode = (TextBox) this.FindControl("txtZipcode");
            this.txtEmailAddress = (TextBox) this.FindControl("txtEmailAddress");
            this.txtCellPhone = (TextBox) this.FindControl("txtCellPhone");
            this.txtTelPhone = (TextBox) this.FindControl("txtTelPhone");
            // Bound on every request before the handler is wired, so its items exist when a
            // postback raises SelectedIndexChanged.
            this.radlAddress.DataBind();
            this.radlAddress.SelectedIndexChanged += new EventHandler(this.radlAddress_SelectedIndexChanged);
            this.shippingModeForm = (Common_ShoppingCart_ShippingModeTable) this.FindControl("grd_Common_ShoppingCart_ShippingModeTable");
            this.litPayMent = (Literal) this.FindControl("litPayMent");
            PageTitle.AddSiteNameTitle((string) HttpContext.GetGlobalResourceObject("GroupPurchaseAddress", "IDS_PageTitle"), HiContext.Current.Context);
            this.btnNextStep.Click += new EventHandler(this.btnNextStep_Click);
            if (!base.Page.IsPostBack)
            {
                // The stored fields are HTML-encoded, so they are decoded for the text boxes;
                // btnNextStep_Click encodes them again.
                OrderInfo orderInfo = Lanvoza.Common.Order.GetOrderInfo(this.orderId);
                this.txtShipTo.Text = Globals.HtmlDecode(orderInfo.ShipTo);
                this.txtAddress.Text = Globals.HtmlDecode(orderInfo.Address);
                this.dropRegions.SelectedRegionId = new int?(orderInfo.RegionId);
                this.txtEmailAddress.Text = Globals.HtmlDecode(orderInfo.EmailAddress);
                this.txtZipcode.Text = Globals.HtmlDecode(orderInfo.ZipCode);
                this.txtTelPhone.Text = Globals.HtmlDecode(orderInfo.TelPhone);
                this.txtCellPhone.Text = Globals.HtmlDecode(orderInfo.CellPhone);
                // A fixed label that btnNextStep_Click reads back as the order's PaymentType.
                this.litPayMent.Text = "预付款";
            }
        }

        private void btnNextStep_Click(object sender, EventArgs e)
        {
            // A hidden panel means this order skips shipping data and goes straight to submission.
            if (this.IsShipping.Visible)
            {
                int? shippingModeId = this.shippingModeForm.ShippingModeId;
                // Null means no shipping mode was chosen, which leads to the message in the else
                // branch.
                if (shippingModeId != null)
                {
                    // The order is fetched again so that fields not on this form keep their stored
                    // values.
                    OrderInfo orderInfo = Lanvoza.Common.Order.GetOrderInfo(this.orderId);
                    orderInfo.ShipTo = Globals.HtmlEncode(this.txtShipTo.Text);
                    orderInfo.Address = Globals.HtmlEncode(this.txtAddress.Text);
                    // With no region selected the stored RegionId stays, but ShippingRegion is
                    // always replaced.
                    if (this.dropRegions.SelectedRegionId != null)
                    {
                        orderInfo.RegionId = this.dropRegions.SelectedRegionId.Value;
                    }
                    orderInfo.ShippingRegion = this.dropRegions.SelectedRegions;
                    orderInfo.EmailAddress = Globals.HtmlEncode(this.txtEmailAddress.Text);
                    orderInfo.ZipCode = Globals.HtmlEncode(this.txtZipcode.Text);
                    orderInfo.TelPhone = Globals.HtmlEncode(this.txtTelPhone.Text);
                    orderInfo.CellPhone = Globals.HtmlEncode(this.txtCellPhone.Text);
                    orderInfo.ShippingModeId = this.shippingModeForm.ShippingModeId.Value;
                    ShippingModeInfo shippingMode = Lanvoza.Common.Order.GetShippingMode(orderInfo.ShippingModeId, false);
                    // If the mode is not found, ModeName keeps its stored value while
                    // ShippingModeId is still updated.
                    if (shippingMode != null)
                    {
                        orderInfo.ModeName = shippingMode.Name;
                    }
                    // Shipping is saved before the payment fields are set on the same object,
                    // which SavePaymentInfo then saves.
                    PlaceOrderProcessor.SaveShippingInfo(orderInfo);
                    orderInfo.PaymentGateway = "AdvanceAccount";
                    orderInfo.PaymentType = this.litPayMent.Text;
                    PlaceOrderProcessor.SavePaymentInfo(orderInfo);
                    // Response.Redirect(string) ends the response, so nothing after it runs.
                    HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("submmitGroupPurchaseOrder", new object[] { this.orderId }));
                }
                else
                {
                    this.ShowMessage("请选择配送方式", false);
                }
            }
            else
            {
                // Same target as above, but no order data is saved.
                HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("submmitGroupPurchaseOrder", new object[] { this.orderId }));
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "User/Skin-GroupPurchaseAddress.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        private void radlAddress_SelectedIndexChanged(object sender, EventArgs e)
        {
            // If no saved address matches the selected value, the fields keep what was typed.
            ShippingAddressInfo userShippingAddress = UserControlPanel.GetUserShippingAddress(this.radlAddress.SelectedValue);
            if (userShippingAddress != null)
            {
                this.txtShipTo.Text = Globals.HtmlDecode(userShippingAddress.ShipTo);
                this.txtAddress.Text = Globals.HtmlDecode(userShippingAddress.Address);
                this.txtZipcode.Text = Globals.HtmlDecode(userShippingAddress.Zipcode);
                this.txtEmailAddress.Text = Globals.HtmlDecode(userShippingAddress.EmailAddress);
                this.txtCellPhone.Text = Globals.HtmlDecode(userShippingAddress.CellPhone);
                this.txtTelPhone.Text = Globals.HtmlDecode(userShippingAddress.TelPhone);
                this.dropRegions.SelectedRegionId = new int?(userShippingAddress.RegionId);
            }
        }
    }
}
