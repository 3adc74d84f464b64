/*
 * Renders a read-only detail view of one order for the signed-in buyer, including the shipping
 * address, delivery mode and option charges. OnInit selects the skin. AttachChildControls finds
 * every skin child, hides the three edit links and, on the first request only, loads the order
 * named by the orderId query value. While the order is in one of two waiting statuses, the links
 * for changing address, shipping mode and payment are shown. Four bind helpers then fill disjoint
 * sets of controls from the same OrderInfo. Nothing is loaded or rebound on postback.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Globalization;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;

namespace Lanvoza.Business.Controls
{
    public class UserOrderDetails : UserTemplatedWebControl
    {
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

        protected override void OnInit(EventArgs e)
        {
            // When no SkinName is configured, the default user order-details skin path is used;
            // the choice is made before base.OnInit runs.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-UserOrderDetails.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Each cast assumes the skin supplies a control of this ID and type. A wrong type
            // fails the cast, and a missing edit link fails as soon as its Visible is set below.
            orderStatus = (OrderStatusLabel)FindControl("orderStatus");
            litOrderId = (Literal)FindControl("litOrderId");
            litOrderPirce = (Literal)FindControl("litOrderPirce");
            litAddDate = (Literal)FindControl("litAddDate");
            dlstOrderItems = (Common_OrderManage_OrderItems)FindControl("list_Common_OrderManage_OrderItems");
            grdOrderGift = (GridView)FindControl("grdOrderGift");
            grdOrderStatusChanges = (GridView)FindControl("grdOrderStatusChanges");
            grdOrderActionHistorys = (GridView)FindControl("grdOrderActionHistorys");
            lblShipTo = (Literal)FindControl("lblShipTo");
            lblRegion = (Literal)FindControl("lblRegion");
            lblAddress = (Literal)FindControl("lblAddress");
            lblZipcode = (Literal)FindControl("lblZipcode");
            lblTellPhone = (Literal)FindControl("lblTellPhone");
            lblPhone = (Literal)FindControl("lblPhone");
            lblPaymentType = (Literal)FindControl("lblPaymentType");
            lblModeName = (Literal)FindControl("lblModeName");
            litShippNumber = (Literal)FindControl("litShippNumber");
            litRemark = (Literal)FindControl("litRemark");
            litCoupon = (Literal)FindControl("litCoupon");
            litPoints = (Literal)FindControl("litPoints");
            litWeight = (Literal)FindControl("litWeight");
            litAmount = (Literal)FindControl("litAmount");
            litDiscountValue = (Literal)FindControl("litDiscountValue");
            litFreight = (Literal)FindControl("litFreight");
            litPayCharge = (Literal)FindControl("litPayCharge");
            litOptionPrice = (Literal)FindControl("litOptionPrice");
            litCouponValue = (Literal)FindControl("litCouponValue");
            litDiscount = (Literal)FindControl("litDiscount");
            litTotalPrice = (Literal)FindControl("litTotalPrice");
            hlEditAddress = (HyperLink)FindControl("hlEditAddress");
            hlEditMode = (HyperLink)FindControl("hlEditMode");
            hlEidtPayment = (HyperLink)FindControl("hlEidtPayment");
            // All three edit links start hidden on every request; only the status switch in the
            // first-request block can show them.
            hlEditAddress.Visible = false;
            hlEditMode.Visible = false;
            hlEidtPayment.Visible = false;
            grdOrderOption = (GridView)FindControl("grdOrderOption");
            PageTitle.AddTitle((string)HttpContext.GetGlobalResourceObject("UserOrderDetails", "IDS_PageTitle"), HiContext.Current.Context);
            if (!Page.IsPostBack)
            {
                // Only an absent orderId key fails here; an empty value is passed on to
                // GetOrderInfo.
                if (Page.Request.QueryString["orderId"] == null)
                {
                    throw new ResourceNotFoundException((string)HttpContext.GetGlobalResourceObject("UserOrderDetails", "IDS_Order_NotFound"));
                }
                string orderId = Page.Request.QueryString["orderId"].ToString();

                OrderInfo order = Lanvoza.Common.Order.GetOrderInfo(orderId);
                if (order == null)
                {
                    // The resource text is used as a format string that receives the requested id.
                    throw new ResourceNotFoundException(string.Format((string)HttpContext.GetGlobalResourceObject("UserOrderDetails", "IDS_Order_NUll"), orderId));
                }

                // Matching is exact and case-sensitive on the status string. Both listed statuses
                // show all three links, with URLs built from the order id. Any other status,
                // including an unknown code, leaves them hidden.
                switch (order.StatusCode)
                {
                    case "WAIT_SELLER_CONFIRM_TRADE":
                    case "WAIT_BUYER_PAY":
                        hlEditAddress.Visible = true;
                        hlEditMode.Visible = true;
                        hlEidtPayment.Visible = true;
                        hlEditAddress.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_MondifyAddress", new object[] { orderId });
                        hlEditMode.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_MondifyShippingMode", new object[] { orderId });
                        hlEidtPayment.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_MondifyPayment", new object[] { orderId });
                        break;
                }

                // All helpers read the same order instance and write different controls, so none
                // depends on another having run first.
                BindOrderItems(order);
                BindShippingAddress(order);
                BindOrderInfo(order);
                BindPromte(order);
            
            }
        }

      
        /// <summary>
        /// Binds line items, gifts and order options straight from the OrderInfo, and the status
        /// changes and action history from separate lookups by order id.
        /// </summary>
        private void BindOrderItems(OrderInfo order)
        {
            dlstOrderItems.DataSource = order.LineItems;
            dlstOrderItems.DataBind();

            grdOrderGift.DataSource = order.Gifts;
            grdOrderGift.DataBind();

            grdOrderStatusChanges.DataSource = Lanvoza.Common.Order.GetOrderStatusChanges(order.OrderId);
            grdOrderStatusChanges.DataBind();

            grdOrderActionHistorys.DataSource = Lanvoza.Common.Order.GetOrderActionHistorys(order.OrderId);
            grdOrderActionHistorys.DataBind();

            grdOrderOption.DataSource = order.OrderOptions;
            grdOrderOption.DataBind();
        }

        private void BindOrderInfo(OrderInfo order)
        {
            // The coupon text is set only for orders with a coupon name, as name, full-width colon
            // and the scaled, formatted CouponValue; otherwise the skin text stays.
            if (!string.IsNullOrEmpty(order.CouponName))
            {
                litCoupon.Text = order.CouponName + "：" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.CouponValue));
            }
        }

        /// <summary>
        /// Fills the header (status, total, id, date) and the recipient fields as stored on the
        /// order, then the payment and delivery lines, each followed by its charge in brackets. For
        /// example, a mode named M with freight 10 shows as M, then "[", the formatted 10 and "]".
        /// </summary>
        private void BindShippingAddress(OrderInfo order)
        {
            orderStatus.StatusCode = order.StatusCode;
            litOrderPirce.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetTotal()));
            litOrderId.Text = order.OrderId;
            litAddDate.Text = Formatter.FormatDate(order.OrderDate);
            lblShipTo.Text = order.ShipTo;
            lblRegion.Text = order.ShippingRegion;
            lblAddress.Text = order.Address;
            lblZipcode.Text = order.ZipCode;
            lblTellPhone.Text = order.TelPhone;
            lblPhone.Text = order.CellPhone;
            lblPaymentType.Text = order.PaymentType + "[" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedPayCharge)) + "]";
            lblModeName.Text = order.ModeName + "[" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedFreight)) + "]";
            litRemark.Text = order.Remark;
            // The tracking line appears only when a ship order number exists, after the localized
            // label and a full-width colon.
            if (!string.IsNullOrEmpty(order.ShipOrderNumber))
            {
                litShippNumber.Text = (string)HttpContext.GetGlobalResourceObject("UserOrderDetails", "IDS_FormField_ShipNumber") + "：" + order.ShipOrderNumber;
            }
        }

        /// <summary>
        /// Fills the price breakdown: amount, weight, points, an optional discount line, freight,
        /// pay charge and option price with optional activity tags, the coupon deduction, the
        /// adjusted discount and the total.
        /// </summary>
        private void BindPromte(OrderInfo order)
        {
            litAmount.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetAmount()));
            // Weight and points are formatted with the invariant culture, so their text does not
            // vary with the request's culture.
            litWeight.Text = order.Weight.ToString(CultureInfo.InvariantCulture);
            litPoints.Text = order.TotalPoints.ToString(CultureInfo.InvariantCulture);

            // Requires a discount name, positive DiscountAmount and DiscountValue, and a defined
            // DiscountValueType; if any condition fails, litDiscountValue keeps its skin text.
            if (!string.IsNullOrEmpty(order.DiscountName) && order.DiscountAmount > 0 && order.DiscountValue > 0 && Enum.IsDefined(typeof(DiscountValueType), order.DiscountValueType))
            {
                if (order.DiscountValueType == DiscountValueType.Money)
                {
                    // For the Money type, the shown deduction is DiscountValue itself.
                    litDiscountValue.Text = order.DiscountName + "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.DiscountValue));
                }
                else
                {
                    // Other types treat DiscountValue on a scale of 10 and deduct the remaining
                    // share of GetAmount(). With an amount of 150 and a DiscountValue of 9, 150 *
                    // (10 - 9) / 10 = 15 is shown.
                    litDiscountValue.Text = order.DiscountName + "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetAmount() * (10 - order.DiscountValue) / 10));
                }
            }

            litFreight.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedFreight));
            litPayCharge.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedPayCharge));
            litOptionPrice.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.OptionPrice));
            // With an activity present, each free flag independently tags its own line with the
            // activity name in brackets: EightFree the freight, ProcedureFeeFree the pay charge,
            // and OrderOptionFree the option price. The amounts themselves stay as computed above.
            if (!string.IsNullOrEmpty(order.ActivityName))
            {
                if (order.EightFree)
                {
                    litFreight.Text += "[" + order.ActivityName + "]";
                }
                if (order.ProcedureFeeFree)
                {
                    litPayCharge.Text += "[" + order.ActivityName + "]";
                }
                if (order.OrderOptionFree)
                {
                    litOptionPrice.Text += "[" + order.ActivityName + "]";
                }
            }
            // The minus sign is prepended unconditionally, including for a zero coupon value.
            litCouponValue.Text = "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.CouponValue));
            litDiscount.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedDiscount));
            // Same GetTotal figure as the header's litOrderPirce.
            litTotalPrice.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetTotal()));
        }
    }
}
