/*
 * Shows the details of one order, named by the orderId query string, to the logged-in agent. On
 * the first load it fetches the order and allows it only when the current user placed it or is the
 * buyer's parent user. It then fills the skin controls through four bind methods: item and history
 * grids, status and payment data, coupon and remark, and the price breakdown. Postbacks bind
 * nothing, and the payment-change link is shown only when the order's status allows that buyer
 * action.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using Lanvoza.Common;

using System.Globalization;

namespace Lanvoza.Business.Controls
{
    public class AgentCardOrderDetails : AgentTemplatedWebControl
    {
        private OrderStatusLabel orderStatus;
        private Literal litOrderId;
        private Literal litOrderPirce;
        private Literal litAddDate;
        private Literal litShippNumber;

        private Common_OrderManage_OrderItems dlstOrderItems;
        private GridView grdOrderCard;
        private GridView grdOrderGift;
        private GridView grdOrderStatusChanges;
        private GridView grdOrderActionHistorys;
        private Literal lblPaymentType;
        private HyperLink hlEidtPayment;
        private GridView grdDiscount;
        private Literal litRemark;
        private Literal litCoupon;

        private Literal litPoints;
        private Literal litAmount;
        private Literal litDiscountValue;
        private Literal litPayCharge;
        private Literal litCouponValue;
        private Literal litDiscount;
        private Literal litTotalPrice;

        protected override void OnInit(EventArgs e)
        {
            // Falls back to the user card-order skin when no skin is named; the choice is made
            // before base.OnInit runs.
            if (base.SkinName == null)
                ExternalSkinFileName = "User/Skin-UserCardOrderDetails.ascx";
            else
                ExternalSkinFileName = SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            orderStatus = (OrderStatusLabel)FindControl("orderStatus");
            litOrderId = (Literal)FindControl("litOrderId");
            litOrderPirce = (Literal)FindControl("litOrderPirce");
            litAddDate = (Literal)FindControl("litAddDate");
            litShippNumber = (Literal)FindControl("litShippNumber");

            litRemark = (Literal)FindControl("litRemark");
            litCoupon = (Literal)FindControl("litCoupon");


            dlstOrderItems = (Common_OrderManage_OrderItems)FindControl("list_Common_OrderManage_OrderItems");
            grdOrderCard = (GridView)FindControl("grdOrderCard");
            grdOrderGift = (GridView)FindControl("grdOrderGift");
            grdOrderStatusChanges = (GridView)FindControl("grdOrderStatusChanges");
            grdOrderActionHistorys = (GridView)FindControl("grdOrderActionHistorys");

            litPoints = (Literal)FindControl("litPoints");
            litAmount = (Literal)FindControl("litAmount");
            litDiscountValue = (Literal)FindControl("litDiscountValue");
            litPayCharge = (Literal)FindControl("litPayCharge");
            litCouponValue = (Literal)FindControl("litCouponValue");
            litDiscount = (Literal)FindControl("litDiscount");
            litTotalPrice = (Literal)FindControl("litTotalPrice");
            lblPaymentType = (Literal)FindControl("lblPaymentType");
            hlEidtPayment = (HyperLink)FindControl("hlEidtPayment");
            // Hidden on every request. Only the first-load branch below can show it again, so
            // after a postback it stays hidden.
            hlEidtPayment.Visible = false;
            grdDiscount = (GridView)FindControl("grdDiscount");
            PageTitle.AddTitle((string)HttpContext.GetGlobalResourceObject("UserOrderDetails", "IDS_PageTitle"), HiContext.Current.Context);
            if (!Page.IsPostBack)
            {
                if (Page.Request.QueryString["orderId"] == null)
                {
                    // A missing orderId stops the page with a not-found error before any order
                    // lookup.
                    throw new ResourceNotFoundException((string)HttpContext.GetGlobalResourceObject("UserOrderDetails", "IDS_Order_NotFound"));
                }
                string orderId = Page.Request.QueryString["orderId"].ToString();
                OrderInfo order = Lanvoza.Common.Order.GetOrderInfo(orderId);
                // The buyer is loaded only when the order exists, so that the check below can
                // compare the buyer's ParentUserId with the current user.
                Lanvoza.SystemServices.User buyer = (order == null) ? null : Users.GetUser(order.UserId, false);
                // Example: user 7 may view an order placed by user 12 when user 12's ParentUserId
                // is 7, but not when it is 9. A missing order and a refused one both raise the
                // same not-found message with the order id.
                if (order == null || (order.UserId != HiContext.Current.User.UserId && (buyer == null || buyer.ParentUserId != HiContext.Current.User.UserId)))
                {
                    throw new ResourceNotFoundException(string.Format((string)HttpContext.GetGlobalResourceObject("UserOrderDetails", "IDS_Order_NUll"), orderId));
                }
                // StatusCode is parsed by name into OrderStatus, and a code that names no member
                // makes Enum.Parse throw.
                if (StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), order.StatusCode), OrderActions.BUYER_MONDIFYPAYMENT))
                {
                    hlEidtPayment.Visible = true;
                    hlEidtPayment.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("user_MondifyPayment", orderId);
                }
                // Each bind reads only the passed order and its related lists and writes its own
                // controls, so their order does not change the result.
                BindOrderItems(order);
                BindPaymentType(order);
                BindOrderInfo(order);
                BindPromte(order);
            }
        }

        /// <summary>
        /// Items and gifts come from the order object itself, while cards, status changes and
        /// action history are fetched separately by order id.
        /// </summary>
        private void BindOrderItems(OrderInfo order)
        {
            dlstOrderItems.DataSource = order.LineItems;
            dlstOrderItems.DataBind();

            grdOrderCard.DataSource = Lanvoza.Common.Order.GetOrderCards(order.OrderId);
            grdOrderCard.DataBind();

            grdOrderGift.DataSource = order.Gifts;
            grdOrderGift.DataBind();

            grdOrderStatusChanges.DataSource = Lanvoza.Common.Order.GetOrderStatusChanges(order.OrderId);
            grdOrderStatusChanges.DataBind();

            grdOrderActionHistorys.DataSource = Lanvoza.Common.Order.GetOrderActionHistorys(order.OrderId);
            grdOrderActionHistorys.DataBind();
        }


        private void BindOrderInfo(OrderInfo order)
        {
            // The coupon line is written only when the order has a coupon name; otherwise
            // litCoupon keeps its skin text.
            if (!string.IsNullOrEmpty(order.CouponName))
            {
                litCoupon.Text = order.CouponName + "：" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.CouponValue));
            }
            litRemark.Text = order.Remark;
        }

        private void BindPaymentType(OrderInfo order)
        {
            orderStatus.StatusCode = order.StatusCode;
            litOrderPirce.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetTotal()));
            litOrderId.Text = order.OrderId;
            litAddDate.Text = Formatter.FormatDate(order.OrderDate);
            lblPaymentType.Text = order.PaymentType;
            // The ship number line is added only when the order has one, prefixed by its resource
            // label.
            if (!string.IsNullOrEmpty(order.ShipOrderNumber))
            {
                litShippNumber.Text = (string)HttpContext.GetGlobalResourceObject("UserOrderDetails", "IDS_FormField_ShipNumber") + "：" + order.ShipOrderNumber;
            }

        }

        /// <summary>
        /// Builds the price breakdown of amount, points, discount, payment charge, coupon and
        /// total. Each money value is passed through CurrencyManager.ScaleMoney before formatting.
        /// </summary>
        private void BindPromte(OrderInfo order)
        {
            litAmount.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetAmount()));
            litPoints.Text = order.TotalPoints.ToString(CultureInfo.InvariantCulture);
            // A discount line appears only with a discount name, positive DiscountAmount and
            // DiscountValue, and a DiscountValueType that is a defined enum member.
            if (!string.IsNullOrEmpty(order.DiscountName) && order.DiscountAmount > 0 && order.DiscountValue > 0 && Enum.IsDefined(typeof(DiscountValueType), order.DiscountValueType))
            {
                if (order.DiscountValueType == DiscountValueType.Money)
                {
                    litDiscountValue.Text = order.DiscountName + "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.DiscountValue));
                }
                else
                {
                    // Non-money discounts treat DiscountValue as a rate out of 10. For example, an
                    // amount of 200 with DiscountValue 8 shows 200 × (10 − 8) / 10 = 40 off.
                    litDiscountValue.Text = order.DiscountName + "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetAmount() * (10 - order.DiscountValue) / 10));
                }
            }
            litPayCharge.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedPayCharge));
            // When the order is fee-free through a named activity, the activity name is appended
            // in brackets after the charge.
            if (!string.IsNullOrEmpty(order.ActivityName) && order.ProcedureFeeFree)
            {
                litPayCharge.Text += "[" + order.ActivityName + "]";
            }
            // The coupon value is shown with a leading minus even when it is 0.
            litCouponValue.Text = "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.CouponValue));
            litDiscount.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedDiscount));
            // Same figure as litOrderPirce, as both come from order.GetTotal().
            litTotalPrice.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetTotal()));
        }
    }
}
