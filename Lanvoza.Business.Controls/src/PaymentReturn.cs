/*
 * Handles the buyer's return from a payment gateway. It merges the posted form and query string,
 * finds the order and its payment mode, builds the payee credentials and asks a gateway-specific
 * NotifyQuery to verify the returned data. The result arrives through events, whose handlers
 * update the order and write the outcome into litMessage. A merchant payment confirms group orders
 * or pays start orders, depending on order type and status, while an intermediary payment only
 * pays the order. Any exception in those handlers sets a failure message and is then rethrown.
 */
using System;
using System.Collections.Specialized;
using System.Resources;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.API.Payment;
using Lanvoza.Common;
using Lanvoza.SystemServices.Configuration;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class PaymentReturn : TemplatedWebControl
    {
        /// <summary>
        /// Created per control instance, so each request starts with an empty collection.
        /// </summary>
        private NameValueCollection parameters = new NameValueCollection();

        private GridView grdCard;
        private Literal litMessage;
        private string orderId;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-PaymentReturn.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.grdCard = (GridView)this.FindControl("grdCard");
            this.litMessage = (Literal)this.FindControl("litMessage");
            PayConfiguration config = PayConfiguration.GetConfig();

            // Form values are added before query values. A key present in both ends up with two
            // values, which NameValueCollection returns joined by a comma.
            parameters.Add(Page.Request.Form);
            parameters.Add(Page.Request.QueryString);
            // Kept in a field because the notify handlers read it later.
            orderId = GatewayHelper.GetOrderId(parameters);
            OrderInfo order = Order.GetOrderInfo(orderId);
            // Each lookup failure writes a localized message and stops before any gateway work is
            // done.
            if (order == null)
            {
                litMessage.Text = (string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_GetOrder_Null");
                return;
            }
            PaymentModeInfo mode = Order.GetPaymentMode(order.PaymentGateway);

            if (mode == null)
            {
                litMessage.Text = (string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_GetPaymode_Null");
                return;
            }

            // Copies the merchant credentials of the order's payment mode for use in verification.
            PayeeInfo payee = new PayeeInfo();
            payee.EmailAddress = mode.EmailAddress;
            payee.Partner = mode.Partner;
            payee.Password = mode.Password;
            payee.PrimaryKey = mode.SecretKey;
            payee.SecondKey = mode.SecondKey;
            payee.SellerAccount = mode.MerchantCode;
            GatewayProvider provider = config.Providers[mode.Gateway] as GatewayProvider;
            // The provider configured under the mode's gateway name decides which NotifyQuery
            // implementation is created.
            var gateway = NotifyQuery.Instance(provider.NotifyType, payee, parameters);
            // Handlers are attached before VerifyNotify, so any result event raised during that
            // call reaches this control.
            gateway.NotifyVerifyFaild += new EventHandler<NotifyEventArgs>(notify_NotifyVerifyFaild);
            gateway.PaidToIntermediary += new EventHandler<NotifyEventArgs>(notify_PaidToIntermediary);
            gateway.PaidToMerchant += new EventHandler<NotifyEventArgs>(notify_PaidToMerchant);
            gateway.CancelPay += new EventHandler<NotifyEventArgs>(notify_CancelPay);
            gateway.VerifyNotify(12000);

        }

        private void notify_NotifyVerifyFaild(object sender, NotifyEventArgs e)
        {
            this.litMessage.Text = "支付接口返回数据验证失败，操作已经终止";
        }

        private void notify_CancelPay(object sender, NotifyEventArgs e)
        {
        }

        private void notify_PaidToMerchant(object sender, NotifyEventArgs e)
        {
            NotifyQuery query = (NotifyQuery)sender;
            try
            {
                User user = HiContext.Current.User;
                // The stored status string must name an OrderStatus member; otherwise Enum.Parse
                // throws and the catch below reports failure.
                OrderStatus currentOrderStatus = (OrderStatus)Enum.Parse(typeof(OrderStatus), Order.GetCurrentOrderStatu(orderId));
                OrderInfo order = Order.GetOrderInfo(orderId);
                // A group order that is not under refund is confirmed as received. Then the
                // finished event fires, the order's cards are bound, and the success message shows
                // the scaled, formatted total.
                if ((order.OrderType == OrderType.Group) && (currentOrderStatus != OrderStatus.BUYER_REFUND))
                {
                    if (UserControlPanel.ConfirmGoods(orderId, user.UserId, user.Username))
                    {
                        HiEvents.OrderFinished(order.OrderId, order);
                        BindCard(order.OrderId);
                        this.litMessage.Text = string.Format((string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_Pay_Success"), Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetTotal())));
                    }
                    else
                    {
                        this.litMessage.Text = (string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_Pay_Failed");
                    }
                }
                else if ((order.OrderType == OrderType.Start) && (StatusToActionMapper.IsAllowBuyerAction(currentOrderStatus, OrderActions.BUYER_PAY)))
                {
                    // A start order is paid only while its status still allows the buyer to pay.
                    if (UserControlPanel.PayForOrder(orderId, HiContext.Current.User.UserId, HiContext.Current.User.Username))
                    {
                        HiEvents.OrderPaid(orderId, order);
                        litMessage.Text = string.Format((string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_Pay_Success"), Formatter.FormatMoney(CurrencyManager.ScaleMoney(order.GetTotal())));
                    }
                    else
                    {
                        litMessage.Text = (string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_Pay_Failed");
                    }

                }
                else if ((((currentOrderStatus == OrderStatus.TRADE_CLOSED) && (((currentOrderStatus != OrderStatus.BUYER_REFUND))))) || (currentOrderStatus == OrderStatus.BUYER_REFUND))
                {
                    // Reached when the status is TRADE_CLOSED or BUYER_REFUND and no earlier
                    // branch matched.
                    this.litMessage.Text = (string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_Pay_NoOnce");
                }
                else
                {
                    this.litMessage.Text = (string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_Pay_Failed");
                }
            }
            catch
            {
                // The message is set for the page and the exception is then rethrown, so the
                // request still fails with it.
                this.litMessage.Text = (string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_Pay_Failed");
                throw;
            }
        }

        private void notify_PaidToIntermediary(object sender, NotifyEventArgs e)
        {
            NotifyQuery query = (NotifyQuery)sender;
            try
            {
                OrderStatus currentOrderStatus = (OrderStatus)Enum.Parse(typeof(OrderStatus), Order.GetCurrentOrderStatu(orderId));
                // If the status no longer allows payment, the order is left unchanged and no
                // message is written.
                if (StatusToActionMapper.IsAllowBuyerAction(currentOrderStatus, OrderActions.BUYER_PAY))
                {
                    // A successful payment writes no message here; only a failed PayForOrder sets
                    // litMessage.
                    if (UserControlPanel.PayForOrder(orderId, HiContext.Current.User.UserId, HiContext.Current.User.Username))
                    {
                        HiEvents.OrderPaid(orderId, Order.GetOrderInfo(orderId));
                    }
                    else
                    {
                        this.litMessage.Text = (string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_Pay_Failed");
                    }
                }
            }
            catch
            {
                this.litMessage.Text = (string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_Pay_Failed");
                throw;
            }
        }
        /// <summary>
        /// Fills grdCard with the card records tied to the order; called only after a group order
        /// is confirmed.
        /// </summary>
        private void BindCard(string orderId)
        {
            grdCard.DataSource = UserControlPanel.GetCardRecordByOrderId(orderId);
            grdCard.DataBind();
        }
    }

}
