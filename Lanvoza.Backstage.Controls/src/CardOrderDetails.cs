/*
 * Shows a read-only admin view of one card order, whose id comes from the OrderId query string. On
 * the first load AttachChildControls fetches the order once and fills the header labels. It then
 * passes the same OrderInfo to BindOrderItems for the lists and to BindPromte for the price
 * breakdown. Line items and gifts come from that object, while cards, status changes and action
 * history are fetched separately by id. Nothing is bound on postbacks and no event handlers are
 * wired.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;

namespace Lanvoza.Backstage.Controls
{


    [PrivilegeCheckAttribute(Resource.OrderCreate)] 
    public class CardOrderDetails : AdminTemplatedWebControl
    {
        private DataList dlstOrderItems;
        private GridView grdOrderCard;
        private GridView grdOrderGift;
        private GridView grdOrderStatusChanges;
        private GridView grdOrderActionHistorys;

        /// <summary>
        /// Price-breakdown literals, all filled by BindPromte.
        /// </summary>
        private Literal litCoupon;
        private Literal litAmount;
        private Literal litDiscountValue;
        private Literal litPayCharge;
        private Literal litCouponValue;
        private Literal litDiscount;
        private Literal litTotalPrice;

        private OrderStatusLabel orderStatus;
        private Literal litOrderId;
        private FormatedMoneyLabelForAdmin litOrderPrice;
        private FormatedTimeLabel litDateTime;


        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-CardOrderDetails.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {

            this.orderStatus = (OrderStatusLabel)this.FindControl("orderStatus");
            this.litOrderId = (Literal)this.FindControl("litOrderId");
            this.litOrderPrice = (FormatedMoneyLabelForAdmin)this.FindControl("litOrderPrice");
            this.litDateTime = (FormatedTimeLabel)this.FindControl("litDateTime");

            this.litCoupon = (Literal)this.FindControl("litCoupon");
            this.litAmount = (Literal)this.FindControl("litAmount");
            this.litDiscountValue = (Literal)this.FindControl("litDiscountValue");
            this.litPayCharge = (Literal)this.FindControl("litPayCharge");
            this.litCouponValue = (Literal)this.FindControl("litCouponValue");
            this.litDiscount = (Literal)this.FindControl("litDiscount");
            this.litTotalPrice = (Literal)this.FindControl("litTotalPrice");
            this.dlstOrderItems = (DataList)this.FindControl("dlstOrderItems");
            this.grdOrderCard = (GridView)this.FindControl("grdOrderCard");
            this.grdOrderGift = (GridView)this.FindControl("grdOrderGift");
            this.grdOrderStatusChanges = (GridView)this.FindControl("grdOrderStatusChanges");
            this.grdOrderActionHistorys = (GridView)this.FindControl("grdOrderActionHistorys");

            // Only the first load binds. A missing order stops the page with
            // ResourceNotFoundException before any label is set.
            if (!Page.IsPostBack)
            {
                OrderInfo order = Order.GetOrderInfo(this.OrderId);
                if (order == null)
                {
                    throw new ResourceNotFoundException();
                }
   
                this.orderStatus.StatusCode = order.StatusCode;
                // The total is rounded to two decimals through a string round trip. For example,
                // 12.3449 becomes "12.34" and then 12.34.
                this.litOrderPrice.Money = Convert.ToDecimal(order.GetTotal().ToString("F2"));
                this.litOrderId.Text = order.OrderId;
                this.litDateTime.Time = order.OrderDate;

                this.BindOrderItems(order);
                this.BindPromte(order);
            }
        }


        /// <summary>
        /// Line items and gifts come from the order passed in, while cards, status changes and
        /// action history each need their own lookup by OrderId.
        /// </summary>
        private void BindOrderItems(OrderInfo order)
        {
            this.dlstOrderItems.DataSource = order.LineItems;
            this.dlstOrderItems.DataBind();
            this.grdOrderCard.DataSource = Order.GetOrderCards(this.OrderId);
            this.grdOrderCard.DataBind();
            this.grdOrderGift.DataSource = order.Gifts;
            this.grdOrderGift.DataBind();

            this.grdOrderStatusChanges.DataSource = Order.GetOrderStatusChanges(this.OrderId);
            this.grdOrderStatusChanges.DataBind();

            this.grdOrderActionHistorys.DataSource = Order.GetOrderActionHistorys(this.OrderId);
            this.grdOrderActionHistorys.DataBind();
        }

        /// <summary>
        /// Fills the price breakdown, and every amount goes through CurrencyManager.ScaleMoney and
        /// then Formatter.FormatMoney.
        /// </summary>
        private void BindPromte(OrderInfo order)
        {

            decimal orderamount = order.GetAmount();

            this.litAmount.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(orderamount));
            // The discount line is written only when the order has a discount name, a positive
            // DiscountAmount and DiscountValue, and a DiscountValueType that is a defined enum
            // member. Otherwise litDiscountValue keeps its text from the skin.
            if (!string.IsNullOrEmpty(order.DiscountName) && order.DiscountAmount > 0 && order.DiscountValue > 0 && Enum.IsDefined(typeof(DiscountValueType), order.DiscountValueType))
            {
                // ByMoney shows DiscountValue itself, and any other type derives the amount from
                // the order amount. For example, amount 200 with DiscountValue 8 gives 200 * (10 -
                // 8) / 10 = 40.
                if (order.DiscountValueType == DiscountValueType.ByMoney)
                {
                    this.litDiscountValue.Text = order.DiscountName + "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.DiscountValue));
                }
                else
                {
                    this.litDiscountValue.Text = order.DiscountName + "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetAmount() * (10 - order.DiscountValue) / 10));
                }

            }

            this.litPayCharge.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedPayCharge));
            // The activity name is appended in brackets only when the order names an activity and
            // ProcedureFeeFree is set.
            if (!string.IsNullOrEmpty(order.ActivityName) && order.ProcedureFeeFree)
            {
                this.litPayCharge.Text += "[" + order.ActivityName + "]";
            }
            // The coupon name line appears only when the order has a coupon name. The deduction
            // line below is always written, so an order without one still shows '-' followed by
            // its formatted CouponValue.
            if (!string.IsNullOrEmpty(order.CouponName))
            {
                this.litCoupon.Text = order.CouponName + "：" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.CouponValue));
            }
            this.litCouponValue.Text = "-" + Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.CouponValue));
            this.litDiscount.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.AdjustedDiscount));
            this.litTotalPrice.Text = Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetTotal()));
        }


        /// <summary>
        /// Read from the query string on every access. A missing OrderId throws
        /// ResourceNotFoundException instead of returning null.
        /// </summary>
        public string OrderId
        {
            get
            {
                if (Page.Request.QueryString["OrderId"] == null)
                {
                    throw new ResourceNotFoundException();
                }
                return Page.Request.QueryString["OrderId"].ToString();
            }
        }
    }

}
