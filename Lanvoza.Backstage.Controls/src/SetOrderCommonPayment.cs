/*
 * Collects shipping address, shipping mode, payment method and order options for an existing order
 * named by the orderId query string, saves them, and moves on to the confirmation page.
 * AttachChildControls binds the lookup controls on every request. On the first request only,
 * LoadData copies the stored order into the form. On postback, btnNext_Click checks the
 * selections, reloads the order, overwrites its address, shipping and payment fields, recomputes
 * freight and pay charge, and saves shipping, payment and options in that order. The Return button
 * goes back to the line-item editor for the same order.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using System.Collections.Generic;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 用于完善订单信息的控件
    /// </summary>
    public class SetOrderCommonPayment : AdminFramedTemplatedWebControl
    {
        private PaymentRadioButtonList paymentList;
        private Common_OrderOptions orderOptions;
        private ShippingModeRadioButtonList shippingModes;
        private RegionsSelectWithDropDownList dropRegions;
        private System.Web.UI.WebControls.TextBox txtShipTo;
        private System.Web.UI.WebControls.TextBox txtAddress;
        private System.Web.UI.WebControls.TextBox txtEmail;
        private System.Web.UI.WebControls.TextBox txtPostCode;
        private System.Web.UI.WebControls.TextBox txtTelPhone;
        private System.Web.UI.WebControls.TextBox txtMPhone;

        private IButton btnNext;
        private IButton btnReturn;
        /// <summary>
        /// Read from the query string in AttachChildControls on every request; LoadData and both
        /// button handlers use it after that.
        /// </summary>
        private string orderId;

        protected override void OnInit(EventArgs e)
        {
            // A configured SkinName replaces the default skin path; the path is chosen before
            // base.OnInit runs.
            if (this.SkinName == null)
                this.ExternalSkinFileName = "Admin/Sales/Skin-SetOrderCommonPayment.ascx";
            else
                this.ExternalSkinFileName = this.SkinName;
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            orderId = Page.Request.QueryString["orderId"];

            // Each lookup is a direct cast, so a missing ID leaves the field null and a control of
            // another type throws InvalidCastException.
            paymentList = (PaymentRadioButtonList)this.FindControl("paymentList");
            orderOptions = (Common_OrderOptions)this.FindControl("list_Common_OrderOptions");
            shippingModes = (ShippingModeRadioButtonList)this.FindControl("shippingModes");
            dropRegions = (RegionsSelectWithDropDownList)this.FindControl("dropRegions");
            txtShipTo = (System.Web.UI.WebControls.TextBox)this.FindControl("txtShipTo");
            txtAddress = (System.Web.UI.WebControls.TextBox)this.FindControl("txtAddress");
            txtEmail = (System.Web.UI.WebControls.TextBox)this.FindControl("txtEmail");
            txtPostCode = (System.Web.UI.WebControls.TextBox)this.FindControl("txtPostCode");
            txtTelPhone = (System.Web.UI.WebControls.TextBox)this.FindControl("txtTelPhone");
            txtMPhone = (System.Web.UI.WebControls.TextBox)this.FindControl("txtMPhone");
            btnReturn = ButtonManager.Create(FindControl("btnReturn"));
            btnNext = ButtonManager.Create(FindControl("btnNext"));


            // Both lists are bound on every request before LoadData sets their SelectedValue, so
            // the stored selections have items to match.
            paymentList.DataBind();
            shippingModes.DataBind();

            // Options are bound on postbacks too, so the options control holds its lists when
            // btnNext_Click reads SelectedOptions.
            BindOption();

            // Handlers are wired on every request because ASP.NET raises a postback click only if
            // a handler is attached by then.
            btnReturn.Click += new EventHandler(btnReturn_Click);
            btnNext.Click += new EventHandler(btnNext_Click);
            // Fields are filled from the stored order only on the first request; on postbacks the
            // posted values are kept.
            if (!Page.IsPostBack)
            {
                LoadData();
            }


        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Returns to the line-item editor for the same order and saves nothing from this form.
            HttpContext.Current.Response.Redirect(string.Format("EditOrderLineItem.aspx?orderId={0}", orderId));
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            // Both selections are required before anything is read or written; a SelectedIndex of
            // -1 means no payment option is chosen.
            if (!shippingModes.SelectedValue.HasValue)
            {
                ShowMsg("请选择配送方式", false);
                return;
            }
            if (paymentList.SelectedIndex == -1)
            {
                ShowMsg("请选支付方式", false);
                return;
            }
            // If the options check fails, the handler returns without showing a message of its
            // own.
            if (!orderOptions.Validate())
            {
                return;
            }
            // The order is reloaded from storage and the form values overwrite its fields; all
            // free text is HTML-encoded before it is stored.
            OrderInfo order = Order.GetOrderInfo(orderId);
            order.ShipTo = Globals.HtmlEncode(this.txtShipTo.Text);
            order.Address = Globals.HtmlEncode(this.txtAddress.Text);
            // With no region chosen, RegionId keeps its stored value, but ShippingRegion is still
            // overwritten with whatever the drop-down reports.
            if (dropRegions.SelectedRegionId.HasValue)
            {
                order.RegionId = this.dropRegions.SelectedRegionId.Value;
            }
            order.ShippingRegion = this.dropRegions.SelectedRegions;
            order.EmailAddress = Globals.HtmlEncode(this.txtEmail.Text);
            order.ZipCode = Globals.HtmlEncode(this.txtPostCode.Text);
            order.TelPhone = Globals.HtmlEncode(this.txtTelPhone.Text);
            order.CellPhone = Globals.HtmlEncode(this.txtMPhone.Text);
            if (shippingModes.SelectedValue.HasValue)
            {
                ShippingModeInfo shippingModeInfo = Order.GetShippingMode(shippingModes.SelectedValue.Value, true);
                order.ShippingModeId = shippingModeInfo.ModeId;
                order.ModeName = shippingModeInfo.Name;
                // Freight is computed from the RegionId and Weight already on the order, so the
                // region has to be assigned above before this call.
                order.AdjustedFreight = shippingModeInfo.CalcFreight(order.RegionId, order.Weight);
            }
            if (paymentList.SelectedIndex >= 0)
            {
                PaymentModeInfo paymentModeInfo = Order.GetPaymentMode(paymentList.SelectedValue);
                order.PaymentGateway = paymentModeInfo.Gateway;
                order.PaymentType = paymentModeInfo.Name;
                // The pay charge is computed from GetTotal, which is called only after
                // AdjustedFreight has been assigned above.
                order.AdjustedPayCharge = paymentModeInfo.CalcPayCharge(order.GetTotal());
            }
            // The saves run one after another, and each failure stops the handler with a message.
            // Shipping data that saved successfully stays saved if the payment save then fails.
            if (!OrderProcessor.SaveShippingInfo(order))
            {
                ShowMsg("保存配送信息失败", false);
                return;
            }
            if (!OrderProcessor.SavePaymentInfo(order))
            {
                ShowMsg("保存支付信息失败", false);
                return;
            }
            if (!orderOptions.Validate())
            {
                ShowMsg(orderOptions.ValidateMessage, false);
                return;
            }
            IList<OrderLookupItemInfo> options = orderOptions.SelectedOptions;
            foreach (OrderLookupItemInfo optionItem in options)
            {
                // Every selected option that requires user input must have non-empty text; the
                // resource message is formatted with that option's input title.
                if (optionItem.IsUserInputRequired && string.IsNullOrEmpty(optionItem.UserInputContent))
                {
                    ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("ShippingAddress", "IDS_ErrorMessage_UserInputTitle_Null"), optionItem.UserInputTitle), false);
                    return;
                }
            }
            // Existing options are cleared and rebuilt from the current selection, so options that
            // were deselected are gone when SaveOptions writes the list.
            order.OrderOptions.Clear();
            IList<OrderLookupItemInfo> selectedOptions = this.orderOptions.SelectedOptions;
            if (selectedOptions != null && selectedOptions.Count > 0)
            {
                foreach (OrderLookupItemInfo item in selectedOptions)
                {
                    OrderOptionInfo option = new OrderOptionInfo();
                    option.AdjustedPrice = 0;
                    // Without AppendMoney the option costs 0. In fixed-rate mode AppendMoney is
                    // added as an amount; in any other mode it is treated as a percentage of
                    // GetAmount().
                    if (item.AppendMoney.HasValue)
                    {
                        if (item.CalculateMode.Value == (int)CalculateModeTypes.Fixedrate)
                        {
                            option.AdjustedPrice = item.AppendMoney.Value;
                        }
                        else
                        {
                            option.AdjustedPrice = order.GetAmount() * (item.AppendMoney.Value / 100);
                        }
                    }
                    option.CustomerDescription = item.UserInputContent;
                    option.CustomerTitle = item.UserInputTitle;
                    option.ItemDescription = item.Name;
                    // The list name is copied only when the lookup list still exists; otherwise
                    // ListDescription stays unset.
                    OrderLookupListInfo list = Order.GetOrderLookupList(item.LookupListId);
                    if (list != null)
                    {
                        option.ListDescription = list.Name;
                    }
                    option.LookupItemId = item.LookupItemId;
                    option.LookupListId = item.LookupListId;
                    option.OrderId = order.OrderId;
                    order.OrderOptions.Add(option);
                }
            }
            // After the options are saved, the user goes on to the confirmation page for the same
            // order id.
            OrderProcessor.SaveOptions(order);
            HttpContext.Current.Response.Redirect(string.Format("ConfirmCommonOrder.aspx?orderId={0}", orderId));
        }

        /// <summary>
        /// Builds an address from the raw text boxes without HTML encoding. It reads
        /// SelectedRegionId.Value, which throws InvalidOperationException when no region is
        /// selected.
        /// </summary>
        private ShippingAddressInfo Address
        {
            get
            {
                ShippingAddressInfo state = new ShippingAddressInfo();
                state.Address = this.txtAddress.Text;
                state.CellPhone = this.txtMPhone.Text;
                state.TelPhone = this.txtTelPhone.Text;
                state.Zipcode = this.txtPostCode.Text;
                state.ShipTo = this.txtShipTo.Text;
                state.RegionId = this.dropRegions.SelectedRegionId.Value;
                state.EmailAddress = this.txtEmail.Text;
                return state;
            }
        }
        private void BindOption()
        {
            // Only the lookup lists returned by GetUsableOrderLookupLists are offered.
            orderOptions.DataSource = Order.GetUsableOrderLookupLists();
            orderOptions.DataBind();
        }

        private void LoadData()
        {
            // An unknown orderId leaves the form empty.
            OrderInfo order = Order.GetOrderInfo(orderId);
            if (order == null)
            {
                return;
            }
            // Only temporary orders are edited here. Any other order is sent to ManageOrder.aspx,
            // and Response.Redirect(string) ends the response, so the fields below are never
            // filled.
            if (!order.IsTemporary)
            {
                Page.Response.Redirect("ManageOrder.aspx");
            }
            this.txtShipTo.Text = order.ShipTo;
            this.txtAddress.Text = order.Address;
            this.dropRegions.SelectedRegionId = order.RegionId;
            this.txtEmail.Text = order.EmailAddress;
            this.txtPostCode.Text = order.ZipCode;
            this.txtTelPhone.Text = order.TelPhone;
            this.txtMPhone.Text = order.CellPhone;
            // Selections are restored from stored ids, which relies on the lists having been bound
            // earlier in AttachChildControls.
            this.shippingModes.SelectedValue = order.ShippingModeId;
            this.paymentList.SelectedValue = order.PaymentGateway;
            if (order.OrderOptions != null && order.OrderOptions.Count > 0)
            {
                IList<OrderLookupItemInfo> selectedOptions = new List<OrderLookupItemInfo>();
                OrderLookupItemInfo itemInfo;
                // Each stored option is mapped back to its lookup item; items that are no longer
                // found are dropped from the restored selection.
                foreach (OrderOptionInfo optionInfo in order.OrderOptions)
                {

                    itemInfo = Order.GetOrderLookupItem(optionInfo.LookupItemId);
                    if (itemInfo != null)
                    {
                        selectedOptions.Add(itemInfo);
                    }
                }
                this.orderOptions.SelectedOptions = selectedOptions;
            }
        }
    }
}
