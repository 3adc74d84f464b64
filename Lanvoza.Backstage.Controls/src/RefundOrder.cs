/*
 * Lets an administrator accept or reject the refund request for the order named by the OrderId
 * query string. The first request shows the order, its items and the refund request. Either button
 * then checks the order's current status against the seller action before calling OrderManager.
 * Accepting passes an amount that depends on whether the whole order or only some items are
 * refunded, and for item refunds it also removes those items.
 */
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

using System;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 退款管理
    /// </summary>
    [PrivilegeCheckAttribute(Resource.RefundOrders)]
    public class RefundOrder : AdminTemplatedWebControl
    {
        private DataList dlstOrderItems;
        private OrderStatusLabel orderStatus;
        private Literal litOrderId;
        private FormatedMoneyLabelForAdmin litOrderPrice;
        private FormatedTimeLabel litDateTime;
        private Label lblRefundReasons;
        private Label lblOrderAmount;
        private Label lblOrderMam;
        private Button btnComfirmRefund;
        private Button btnRejectRefund;

        #region 加载相关
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-RefundOrder.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.dlstOrderItems = (DataList)this.FindControl("dlstOrderItems");
            this.orderStatus = (OrderStatusLabel)this.FindControl("orderStatus");
            this.litOrderId = (Literal)this.FindControl("litOrderId");
            this.litOrderPrice = (FormatedMoneyLabelForAdmin)this.FindControl("litOrderPrice");
            this.litDateTime = (FormatedTimeLabel)this.FindControl("litDateTime");
            this.lblRefundReasons = (Label)this.FindControl("lblRefundReasons");
            this.lblOrderAmount = (Label)this.FindControl("lblOrderAmount");
            this.lblOrderMam = (Label)this.FindControl("lblOrderMam");
            this.btnComfirmRefund = (Button)this.FindControl("btnComfirmRefund");
            this.btnRejectRefund = (Button)this.FindControl("btnRejectRefund");

            this.btnComfirmRefund.Click += new EventHandler(btnComfirmRefund_Click);
            this.btnRejectRefund.Click += new EventHandler(btnRejectRefund_Click);

            if (!Page.IsPostBack)
            {
                OrderInfo order = Order.GetOrderInfo(OrderId);

                orderStatus.StatusCode = order.StatusCode;

                // GetTotal is rounded to two decimal places by formatting with F2 and parsing back
                // before it is shown.
                litOrderPrice.Money = Convert.ToDecimal(order.GetTotal().ToString("F2"));
                litOrderId.Text = order.OrderId;
                litDateTime.Time = order.OrderDate;
                // BindOrderItems skips binding when the order is missing, and BindRefundOrder
                // throws ResourceNotFoundException if the order or its refund record is missing.
                BindOrderItems();
                BindRefundOrder();
            }
        }
        #endregion

        #region 控件事件
        void btnComfirmRefund_Click(object sender, EventArgs e)
        {
            // The status is fetched again on each click rather than taken from the page, and
            // Enum.Parse throws if the text names no OrderStatus member.
            string orderStatus = Order.GetCurrentOrderStatu(this.OrderId);
            // Confirming needs SELLER_CONFIRM_REFUND to be allowed for that status; otherwise only
            // the status error message is shown.
            if (!StatusToActionMapper.IsAllowSellerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), orderStatus), OrderActions.SELLER_CONFIRM_REFUND))
            {
                this.ShowMsg(((string)HttpContext.GetGlobalResourceObject("RefundOrder", "IDS_Massage_OrderStatus_Error")), false);
            }
            else
            {
                User user = Lanvoza.SystemServices.HiContext.Current.User;
                // Refund and order are reloaded by the id held in the literal, so the amounts used
                // are the current ones from Order, not the labels on the page.
                RefundOrderInfo refundInfo = Order.GetRefundOrderInfo(litOrderId.Text);
                OrderInfo orderInfo = Order.GetOrderInfo(litOrderId.Text);
                decimal refundAmount = orderInfo.Amount;
                // Whole-order case: with IsOrderRefund set, 0 is passed to AcceptRefund whatever
                // the order amount.
                if (refundInfo.IsOrderRefund)
                {
                    refundAmount = 0;
                }
                else
                {
                    // A partial refund passes the order amount minus the refund balance. Example:
                    // 100 - 30 = 70. Each refunded line item is removed after AcceptRefund
                    // succeeds.
                    refundAmount = orderInfo.Amount - refundInfo.TotalBalance; ;
                }
                // The lblRefundReasons text, filled from the refund record's Remark on first load,
                // is passed as the reason.
                if (OrderManager.AcceptRefund(litOrderId.Text, user.UserId, user.Username, lblRefundReasons.Text, refundAmount))
                {
                    if (!refundInfo.IsOrderRefund)
                    {
                        // RefundOrderItems holds line item ids, each converted to long for
                        // RemoveLineItem.
                        for (int i = 0; i < refundInfo.RefundOrderItems.Count; i++)
                        {
                            OrderProcessor.RemoveLineItem(orderInfo.OrderId, Convert.ToInt64(refundInfo.RefundOrderItems[i]));
                        }
                        // Removing a line recomputes the order's amount, so the refunded amount is set again.
                        OrderManagerDataProvider.Instance().UpdateOrderAmount(orderInfo.OrderId, refundAmount);
                    }
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("RefundOrder", "IDS_Massage_ConfirmRefund_Seccess"), true);
                }
                else
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("RefundOrder", "IDS_Massage_ConfirmRefund_Error"), true);
                }
            }
        }

        void btnRejectRefund_Click(object sender, EventArgs e)
        {
            string orderStatus = Order.GetCurrentOrderStatu(this.OrderId);
            // Rejecting uses the same status check with SELLER_IGNORE_REFUND, and nothing else is
            // done when the check fails.
            if (!StatusToActionMapper.IsAllowSellerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), orderStatus), OrderActions.SELLER_IGNORE_REFUND))
            {
                this.ShowMsg(((string)HttpContext.GetGlobalResourceObject("RefundOrder", "IDS_Massage_OrderStatus_Error")), false);
            }
            else
            {
                User user = Lanvoza.SystemServices.HiContext.Current.User;
                if (OrderManager.RejectRefund(litOrderId.Text, user.UserId, user.Username, lblRefundReasons.Text))
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("RefundOrder", "IDS_Massage_RejectRefund_Seccess"), true);
                }
                else
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("RefundOrder", "IDS_Massage_RejectRefund_Error"), true);
                }
            }
        }
        #endregion

        #region 绑定数据相关
        private void BindOrderItems()
        {
            // Fetches the order again; when it is missing the item list is left unbound.
            OrderInfo order = Order.GetOrderInfo(OrderId);
            if (order != null)
            {
                dlstOrderItems.DataSource = order.LineItems;
                dlstOrderItems.DataBind();
            }
        }

        private void BindRefundOrder()
        {
            // The order id is written into the literal here, and the button handlers read it back
            // from litOrderId.Text on postback.
            this.litOrderId.Text = this.OrderId;
            RefundOrderInfo refundOrderInfo = Order.GetRefundOrderInfo(this.litOrderId.Text);
            OrderInfo orderInfo = Order.GetOrderInfo(this.litOrderId.Text);
            if (refundOrderInfo == null || orderInfo == null)
            {
                throw new ResourceNotFoundException();
            }
            else
            {
                lblOrderMam.Text = orderInfo.Username;
                lblRefundReasons.Text = refundOrderInfo.Remark;
                // For an item refund the items are bound again and the shown amount is the
                // refund's TotalBalance; for a whole-order refund it is the order total. Both use
                // N2 with the invariant culture, so 1234.5 shows as 1,234.50.
                if (!refundOrderInfo.IsOrderRefund)
                {
                    this.dlstOrderItems.DataSource = orderInfo.LineItems;
                    this.dlstOrderItems.DataBind();
                    lblOrderAmount.Text = refundOrderInfo.TotalBalance.ToString("N2", CultureInfo.InvariantCulture);
                }
                else
                {
                    lblOrderAmount.Text = orderInfo.GetTotal().ToString("N2", CultureInfo.InvariantCulture);
                }
            }
        }
        #endregion

        #region 属性
        public string OrderId
        {
            get
            {
                // Every use of OrderId, postbacks included, needs the OrderId query parameter;
                // without it ResourceNotFoundException is thrown.
                if (Page.Request.QueryString["OrderId"] == null)
                {
                    throw new ResourceNotFoundException();
                }
                else
                {
                    return Page.Request.QueryString["OrderId"].ToString();
                }
            }
        }
        #endregion
    }
}
