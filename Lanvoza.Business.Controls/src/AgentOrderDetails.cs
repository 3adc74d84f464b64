/*
 * Shows one order's full details inside the agent area. On the first request it reads orderId from
 * the query string and loads the order, throwing a not-found exception when the id or the order is
 * missing. The edit links are shown only while the order is in one of two status codes. Four bind
 * methods then fill the item grids, the header and shipping fields, the coupon line and the price
 * breakdown. Each one writes a separate set of controls, so their order does not matter. On
 * postbacks nothing is reloaded.
 */
using System;
using Lanvoza.Common;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Validator;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls {
    public class AgentOrderDetails : AgentTemplatedWebControl {
        private OrderStatusLabel orderStatus;
        private Literal litOrderId;
        private Literal litOrderPirce;
        private Literal litAddDate;
        private Common_OrderManage_OrderItems dlstOrderItems;
        private GridView grdOrderGift;
        private GridView grdOrderStatusChanges;
        private GridView grdOrderActionHistorys;
        private Literal lblShipTo;
        private Literal lblRegion;
        private Literal lblAddress;
        private Literal lblZipcode;
        private Literal lblTellPhone;
        private Literal lblPhone;
        private Literal lblPaymentType;
        private Literal lblModeName;
        private Literal litShippNumber;
        private Literal litRemark;
        private HyperLink hlEditAddress;
        private HyperLink hlEditMode;
        private HyperLink hlEidtPayment;
        private GridView grdOrderOption;
        private Literal litCoupon;
        private Literal litPoints;
        private Literal litWeight;
        private Literal litAmount;
        private Literal litDiscountValue;
        private Literal litFreight;
        private Literal litPayCharge;
        private Literal litOptionPrice;
        private Literal litCouponValue;
        private Literal litDiscount;
        private Literal litTotalPrice;

        /// <summary>
        /// The default skin is the user order details template. A configured SkinName replaces it.
        /// </summary>
        protected override void OnInit(EventArgs e) {
            if (SkinName == null) {
                this.ExternalSkinFileName = "User/Skin-UserOrderDetails.ascx";
            } else {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Each lookup casts by control ID, so a skin control of another type throws
        /// InvalidCastException. The three edit links are dereferenced at once and must exist in
        /// the skin.
        /// </summary>
        protected override void AttachChildControls() {
            this.orderStatus = (OrderStatusLabel)this.FindControl("orderStatus");
            this.litOrderId = (Literal)this.FindControl("litOrderId");
            this.litOrderPirce = (Literal)this.FindControl("litOrderPirce");
            this.litAddDate = (Literal)this.FindControl("litAddDate");
            this.dlstOrderItems = (Common_OrderManage_OrderItems)this.FindControl("list_Common_OrderManage_OrderItems");
            this.grdOrderGift = (GridView)this.FindControl("grdOrderGift");
            this.grdOrderStatusChanges = (GridView)this.FindControl("grdOrderStatusChanges");
            this.grdOrderActionHistorys = (GridView)this.FindControl("grdOrderActionHistorys");
            this.lblShipTo = (Literal)this.FindControl("lblShipTo");
            this.lblRegion = (Literal)this.FindControl("lblRegion");
            this.lblAddress = (Literal)this.FindControl("lblAddress");
            this.lblZipcode = (Literal)this.FindControl("lblZipcode");
            this.lblTellPhone = (Literal)this.FindControl("lblTellPhone");
            this.lblPhone = (Literal)this.FindControl("lblPhone");
            this.lblPaymentType = (Literal)this.FindControl("lblPaymentType");
            this.lblModeName = (Literal)this.FindControl("lblModeName");
            this.litShippNumber = (Literal)this.FindControl("litShippNumber");
            this.litRemark = (Literal)this.FindControl("litRemark");
            this.litCoupon = (Literal)this.FindControl("litCoupon");
            this.litPoints = (Literal)this.FindControl("litPoints");
            this.litWeight = (Literal)this.FindControl("litWeight");
            this.litAmount = (Literal)this.FindControl("litAmount");
            this.litDiscountValue = (Literal)this.FindControl("litDiscountValue");
            this.litFreight = (Literal)this.FindControl("litFreight");
            this.litPayCharge = (Literal)this.FindControl("litPayCharge");
            this.litOptionPrice = (Literal)this.FindControl("litOptionPrice");
            this.litCouponValue = (Literal)this.FindControl("litCouponValue");
            this.litDiscount = (Literal)this.FindControl("litDiscount");
            this.litTotalPrice = (Literal)this.FindControl("litTotalPrice");
            this.hlEditAddress = (HyperLink)this.FindControl("hlEditAddress");
            this.hlEditMode = (HyperLink)this.FindControl("hlEditMode");
            this.hlEidtPayment = (HyperLink)this.FindControl("hlEidtPayment");
            // The links start hidden on every request and are only shown by the status check
            // below, which runs on first load only.
            this.hlEditAddress.Visible = false;
            this.hlEditMode.Visible = false;
            this.hlEidtPayment.Visible = false;
            this.grdOrderOption = (GridView)this.FindControl("grdOrderOption");

            // The page title is added on every request, postbacks included.
            PageTitle.AddTitle((string)HttpContext.GetGlobalResourceObject("UserOrderDetails", "IDS_PageTitle"), HiContext.Current.Context);
            if (!base.Page.IsPostBack) {
                // Only an absent orderId is rejected here. An empty value is passed on to the
                // lookup and fails there only if no order is found.
                if (base.Page.Request.QueryString["orderId"] == null) {
                    throw new ResourceNotFoundException((string)HttpContext.GetGlobalResourceObject("UserOrderDetails", "IDS_Order_NotFound"));
                }
                string orderId = base.Page.Request.QueryString["orderId"].ToString();
                OrderInfo order = Order.GetOrderInfo(orderId);
                if (order == null) {
                    // The order id is inserted into the localized message's format placeholder.
                    throw new ResourceNotFoundException(string.Format((string)HttpContext.GetGlobalResourceObject("UserOrderDetails", "IDS_Order_NUll"), orderId));
                }
                string statusCode = order.StatusCode;
                // The address, shipping mode and payment edit links appear for
                // WAIT_SELLER_CONFIRM_TRADE or WAIT_BUYER_PAY. Each link's URL comes from a named
                // URL pattern filled with the order id.
                if (((statusCode != null) && (statusCode == "WAIT_SELLER_CONFIRM_TRADE")) || (statusCode == "WAIT_BUYER_PAY")) {
                    this.hlEditAddress.Visible = true;
                    this.hlEditMode.Visible = true;
                    this.hlEidtPayment.Visible = true;
                    this.hlEditAddress.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_MondifyAddress", new object[] { orderId.ToString() });
                    this.hlEditMode.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_MondifyShippingMode", new object[] { orderId.ToString() });
                    this.hlEidtPayment.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_MondifyPayment", new object[] { orderId.ToString() });
                }
                this.BindOrderItems(order);
                this.BindShippingAddress(order);
                this.BindOrderInfo(order);
                this.BindPromte(order);
            }
        }

        /// <summary>
        /// Line items, gifts and options come from the loaded order. Status changes and the action
        /// history are fetched separately by order id, which means two more lookups per first-load
        /// view.
        /// </summary>
        private void BindOrderItems(OrderInfo order) {
            this.dlstOrderItems.DataSource = order.LineItems;
            this.dlstOrderItems.DataBind();
            this.grdOrderGift.DataSource = order.Gifts;
            this.grdOrderGift.DataBind();
            this.grdOrderStatusChanges.DataSource = Order.GetOrderStatusChanges(order.OrderId);
            this.grdOrderStatusChanges.DataBind();
            this.grdOrderActionHistorys.DataSource = Order.GetOrderActionHistorys(order.OrderId);
            this.grdOrderActionHistorys.DataBind();
            this.grdOrderOption.DataSource = order.OrderOptions;
            this.grdOrderOption.DataBind();
        }

        /// <summary>
        /// When the order has no coupon name, the coupon literal keeps whatever text the skin gave
        /// it. Otherwise it shows "name：value" with a full-width colon.
        /// </summary>
        private void BindOrderInfo(OrderInfo order) {
            if (!string.IsNullOrEmpty(order.CouponName)) {
                this.litCoupon.Text = order.CouponName + "：" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.CouponValue));
            }
        }

        /// <summary>
        /// Besides the address fields, this also sets the status label, order id, order date and
        /// the order total. Payment type and shipping mode each get their adjusted charge appended
        /// in brackets, as "PaymentType[charge]" and "ModeName[freight]".
        /// </summary>
        private void BindShippingAddress(OrderInfo order) {
            this.orderStatus.StatusCode = order.StatusCode;
            // Every amount on the page goes through ScaleMoney and then FormatMoney. Keep that
            // pair for new amounts so they display consistently.
            this.litOrderPirce.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetTotal()));
            this.litOrderId.Text = order.OrderId;
            this.litAddDate.Text = Formatter.FormatDate(order.OrderDate);
            this.lblShipTo.Text = order.ShipTo;
            this.lblRegion.Text = order.ShippingRegion;
            this.lblAddress.Text = order.Address;
            this.lblZipcode.Text = order.ZipCode;
            this.lblTellPhone.Text = order.TelPhone;
            this.lblPhone.Text = order.CellPhone;
            this.lblPaymentType.Text = order.PaymentType + "[" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedPayCharge)) + "]";
            this.lblModeName.Text = order.ModeName + "[" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedFreight)) + "]";
            this.litRemark.Text = order.Remark;
            // The shipment number line is written only when the order has one. Its label comes
            // from the resource file.
            if (!string.IsNullOrEmpty(order.ShipOrderNumber)) {
                this.litShippNumber.Text = ((string)HttpContext.GetGlobalResourceObject("UserOrderDetails", "IDS_FormField_ShipNumber")) + "：" + order.ShipOrderNumber;
            }
        }

        /// <summary>
        /// A discount line appears only when four things hold: the discount name is set,
        /// DiscountAmount and DiscountValue are both above zero, and DiscountValueType is a defined
        /// enum value. For the Price type, DiscountValue is shown directly as the amount off. Any
        /// other type treats it as tenths of the full amount. For example, GetAmount() of 200 with
        /// DiscountValue 8 gives 200 * (10 - 8) / 10 = 40 shown after the dash.
        /// </summary>
        private void BindPromte(OrderInfo order) {
            this.litAmount.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetAmount()));
            this.litWeight.Text = order.Weight.ToString(CultureInfo.InvariantCulture);
            this.litPoints.Text = order.TotalPoints.ToString(CultureInfo.InvariantCulture);
            if ((!string.IsNullOrEmpty(order.DiscountName) && (order.DiscountAmount > 0M)) && (order.DiscountValue > 0M)) {
                if (Enum.IsDefined(typeof(DiscountValueType), order.DiscountValueType)) {
                    if (order.DiscountValueType == DiscountValueType.Price) {
                        this.litDiscountValue.Text = order.DiscountName + "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.DiscountValue));
                    } else {
                        this.litDiscountValue.Text = order.DiscountName + "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetAmount() * (10 - order.DiscountValue) / 10));
                    }
                }
            }
            this.litFreight.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedFreight));
            this.litPayCharge.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedPayCharge));
            this.litOptionPrice.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.OptionPrice));
            // The amounts are not zeroed here. When an activity applies, its name is only appended
            // in brackets to each line whose free flag is set, for example freight text
            // "[amount][ActivityName]".
            if (!string.IsNullOrEmpty(order.ActivityName)) {
                if (order.EightFree) {
                    this.litFreight.Text = this.litFreight.Text + "[" + order.ActivityName + "]";
                }
                if (order.ProcedureFeeFree) {
                    this.litPayCharge.Text = this.litPayCharge.Text + "[" + order.ActivityName + "]";
                }
                if (order.OrderOptionFree) {
                    this.litOptionPrice.Text = this.litOptionPrice.Text + "[" + order.ActivityName + "]";
                }
            }
            // The coupon value is always written with a leading minus sign, even for orders
            // without a coupon.
            this.litCouponValue.Text = "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.CouponValue));
            this.litDiscount.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedDiscount));
            // Uses the same GetTotal value as the order price in the header, so the two always
            // match.
            this.litTotalPrice.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetTotal()));
        }
    }
}
