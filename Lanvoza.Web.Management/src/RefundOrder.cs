/*
 * Admin page control for a pending refund request on one order: it displays the order and lets the
 * user accept or reject the refund. On first load, AttachChildControls reads the OrderId query
 * value, fills the status labels, buyer name, rank, price and date, and then calls BindOrderItems
 * and BindRefundOrder. BindRefundOrder writes the order id into litOrderId. On postback, both
 * button handlers read the id back from that literal rather than the query string, reload the
 * order and check that the requested action is allowed. They then call Orders.AcceptRefund or
 * Orders.RejectRefund. Accepting a refund flagged IsOrderRefund also adds a balance record
 * crediting the refund total to the buyer.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Customers.Components;
using Lanvoza.Web.Controls;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using System.Web.Configuration;
namespace Lanvoza.Web.Management
{

    [PrivilegeCheck(Privilege.RefundOrder)]
    public class RefundOrder : AdminTemplatedWebControl
    {
        private DataList dlstOrderItems;
        private ActivityStatusLabel lblOrderActivityStatus;
        private PaymentStatusLabel lblOrderPaymentStatus;
        private ShippingStatusLabel lblOrderShippingStatus;
        private RefundStatusLabel lblOrderRefundStatus;
        private Literal litOrderId;
        private FormatedMoneyLabelForAdmin litOrderPrice;
        private FormatedTimeLabel litDateTime;
        private Literal litUserName;
        private Literal litRankName;
        private Label lblRefundReasons;
        private FormatedMoneyLabelForAdmin lblOrderAmount;
        private Label lblOrderMam;
        private Label lblIsAdvances;
        private Button btnComfirmRefund;
        private Button btnRejectRefund;

        protected override void AttachChildControls()
        {
            // Each control is found by its ID in the template; if an ID string does not match the
            // markup, the cast yields null and the first use of that field throws.
            this.dlstOrderItems = (DataList)this.FindControl("dlstOrderItems");
            this.lblOrderActivityStatus = (ActivityStatusLabel)this.FindControl("lblOrderActivityStatus");
            this.lblOrderPaymentStatus = (PaymentStatusLabel)this.FindControl("lblOrderPaymentStatus");
            this.lblOrderShippingStatus = (ShippingStatusLabel)this.FindControl("lblOrderShippingStatus");
            this.lblOrderRefundStatus = (RefundStatusLabel)this.FindControl("lblOrderRefundStatus");
            this.litOrderId = (Literal)this.FindControl("litOrderId");
            this.litOrderPrice = (FormatedMoneyLabelForAdmin)this.FindControl("litOrderPrice");
            this.litDateTime = (FormatedTimeLabel)this.FindControl("litDateTime");
            this.litUserName = (Literal)this.FindControl("litUserName");
            this.litRankName = (Literal)this.FindControl("litRankName");
            this.lblRefundReasons = (Label)this.FindControl("lblRefundReasons");
            this.lblOrderAmount = (FormatedMoneyLabelForAdmin)this.FindControl("lblOrderAmount");
            this.lblOrderMam = (Label)this.FindControl("lblOrderMam");
            this.lblIsAdvances = (Label)this.FindControl("lblIsAdvances");
            this.btnComfirmRefund = (Button)this.FindControl("btnComfirmRefund");
            this.btnRejectRefund = (Button)this.FindControl("btnRejectRefund");
            // Handlers are attached on every request, postbacks included, because ASP.NET raises
            // Click only to handlers present when postback events are processed.
            this.btnComfirmRefund.Click += btnComfirmRefund_Click;
            this.btnRejectRefund.Click += btnRejectRefund_Click;

            if (!Page.IsPostBack)
            {
                // The same OrderId query value drives this lookup and the ones in BindOrderItems
                // and BindRefundOrder, so a first load reads the order three times.
                OrderInfo order = Orders.GetOrderInfo(Page.Request.QueryString["OrderId"]);
				lblOrderActivityStatus.StatusCode = order.ActivityStatus;
                lblOrderPaymentStatus.StatusCode = order.PaymentStatus;
                lblOrderShippingStatus.StatusCode = order.ShippingStatus;
                lblOrderRefundStatus.StatusCode = order.RefundStatus;
                this.litUserName.Text = order.Username;
                // The order's username is shown first and is replaced by a fixed anonymous label
                // when the account does not resolve or is anonymous; otherwise the rank name is
                // appended in parentheses.
                User user = Users.GetUser(order.UserId,false);
                if (user == null || user.IsAnonymous)
                {
                    this.litUserName.Text = "匿名用户";
                }
                else
                {
                    // UserRank is read with .Value, so a registered user is expected to carry a
                    // rank here; the rank text is set only when MemberManager finds that rank.
                    UserRankInfo rank = MemberManager.GetMemberRank(user.UserRank.Value);
                    if (rank != null)
                    {
                        this.litRankName.Text = "(" + rank.Name + ")";
                    }
                }

                this.litOrderPrice.Money = order.GetTotal();
                this.litOrderId.Text = order.OrderId;
                this.litDateTime.Time = order.OrderDate;

                this.BindOrderItems();
                this.BindRefundOrder();

            }
        }
        private void btnComfirmRefund_Click(object sender, EventArgs e)
        {
            //同意退款

            User curUser = HiContext.Current.User;
            RefundOrderInfo refundOrder = Orders.GetRefundOrderInfo(litOrderId.Text);
            OrderInfo orderInfo = Orders.GetOrderInfo(litOrderId.Text);
            // The action check comes before any write, so an order whose state no longer permits
            // acceptance stops here with a status message and no balance record.
            if (!orderInfo.CheckAction(OrderActions.SELLER_ACCEPT_REFUND))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("RefundOrder", "IDS_Massage_OrderStatus_Error"), false);
                return;
            }
            // The balance credit is written only when AcceptRefund has accepted the refund.
            bool accepted = Orders.AcceptRefund(orderInfo, orderInfo.UserId, curUser.Username);
            // The credit is written only when acceptance succeeded and the request is marked
            // IsOrderRefund. Example: an AccountAmount of 50.00 and a TotalBalance of 20.00 give a
            // record with Income 20.00 and Balance 70.00.
            if (accepted && refundOrder.IsOrderRefund)
            {
                DateTime tradeDate = DateTime.Now;
                TradeTypes tradeType = TradeTypes.RefundPurchase;
                decimal? income = refundOrder.TotalBalance;

                AccountSummaryInfo accountSummaryInfo = Accounts.GetAccountSummary(orderInfo.UserId);
                // TotalBalance is nullable and read with .Value, so a refund that credits the
                // balance needs a total.
                decimal balance = accountSummaryInfo.AccountAmount + income.Value;
                string remark = "订单退款到预付款";
                string password = HiCryptographer.CreateHash(balance.ToString(CultureInfo.InvariantCulture));
                BalanceDetailInfo item = new BalanceDetailInfo
                {
                    UserId = orderInfo.UserId,
                    TradeDate = tradeDate,
                    TradeType = tradeType,
                    Income = income,
                    Balance = balance,
                    Remark = remark
                };
                // The stored record carries both the income and the resulting balance, computed
                // from the summary read just above.
                Accounts.AddBalance(item);
            }
            if (accepted)
            {
                User buyer = Users.GetUser(orderInfo.UserId,false);
                // A refund message goes only to a buyer who resolves and whose id is above 1101;
                // refunds for other buyers are still accepted, just without the message.
                if (buyer != null && buyer.UserId > 1101)
                {
                    // 发送退款消息
                    Lanvoza.Messages.Messenger.OrderRefund(buyer, orderInfo.OrderId, refundOrder.TotalBalance);
                }
                ShowMsg((string)HttpContext.GetGlobalResourceObject("RefundOrder", "IDS_Massage_ConfirmRefund_Seccess"), true);
            }
            else
                ShowMsg((string)HttpContext.GetGlobalResourceObject("RefundOrder", "IDS_Massage_ConfirmRefund_Error"), true);
        }
        /// <summary>
        /// Mirrors the accept flow but checks SELLER_REJECT_REFUND and records the current admin's
        /// id and name; no balance record is written on rejection.
        /// </summary>
        private void btnRejectRefund_Click(object sender, EventArgs e)
        {
            //拒绝退款

            OrderInfo orderInfo = Orders.GetOrderInfo(litOrderId.Text);
            if (!orderInfo.CheckAction(OrderActions.SELLER_REJECT_REFUND))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("RefundOrder", "IDS_Massage_OrderStatus_Error"), false);
                return;
            }
            User curUser = HiContext.Current.User;
            if (Orders.RejectRefund(orderInfo, curUser.UserId, curUser.Username))
                ShowMsg((string)HttpContext.GetGlobalResourceObject("RefundOrder", "IDS_Massage_RejectRefund_Seccess"), true);
            else
                ShowMsg((string)HttpContext.GetGlobalResourceObject("RefundOrder", "IDS_Massage_RejectRefund_Error"), true);
        }

        private void BindOrderItems()
        {
            OrderInfo order = Orders.GetOrderInfo(Page.Request.QueryString["OrderId"]);
            // When the order is not found, nothing is bound and the list keeps whatever state it
            // had.
            if (order != null)
            {
                dlstOrderItems.DataSource = order.LineItems;
                dlstOrderItems.DataBind();
            }
        }

        private void BindRefundOrder()
        {
            // The click handlers later read the order id from this literal, so on postback this
            // value, not the query string, identifies the order.
            this.litOrderId.Text = Page.Request.QueryString["OrderId"];
            RefundOrderInfo refundOrder = Orders.GetRefundOrderInfo(this.litOrderId.Text);
            if (refundOrder != null)
            {
                OrderInfo orinfo = Orders.GetOrderInfo(refundOrder.OrderId);
                lblOrderMam.Text = orinfo.Username;
                lblRefundReasons.Text = refundOrder.Remark;
                lblOrderAmount.Money = refundOrder.TotalBalance;
                // The Yes/No shown here reflects the same IsOrderRefund flag that decides whether
                // accepting also credits the buyer's balance.
                if (refundOrder.IsOrderRefund)
                {
                    lblIsAdvances.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "Yes");
                }
                else
                {
                    lblIsAdvances.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "No");
                }
            }


        }
    }
}
