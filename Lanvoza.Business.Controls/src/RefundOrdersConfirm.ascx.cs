/*
 * Second step of a refund request. It loads the RefundOrderInfo that the first step stored in the
 * refund cookie, shows it for confirmation, and on confirm submits it through
 * UserControlPanel.RequestRefundOrders. The cookie is read at the start of every request, so both
 * click handlers work on the same data. The back button returns to the first step for the same
 * order id. The amount sent with the request is the one this page shows, copied from the amount
 * label.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;

    [ParseChildren(true)]
    public class RefundOrdersConfirm : UserTemplatedWebControl
    {
        private RefundOrderInfo refundOrder;
        private Common_RefundOrder_UserName litUserName;
        private Common_RefundOrder_OrderNumberShow litOrderIds;
        private Common_RefundOrder_OrderStatusShow litRefundStatus;
        private Common_RefundOrder_OrderItems listOrderItems;
        private Common_RefundOrder_Amount lblRefundBanlance;
        private Common_RefundOrder_RemarkShow litRemarks;
        private IButton btnRefund;
        private IButton btnRefundBak;

        protected override void AttachChildControls()
        {
            // Loaded before the handlers run; every later step uses this object.
            this.refundOrder = RefundOrderCookie.LoadFromCookie();
            this.litUserName = (Common_RefundOrder_UserName) this.FindControl("lit_Common_RefundOrder_UserName");
            this.litOrderIds = (Common_RefundOrder_OrderNumberShow) this.FindControl("lit_Common_RefundOrder_OrderNumberShow");
            this.litRefundStatus = (Common_RefundOrder_OrderStatusShow) this.FindControl("lit_Common_RefundOrder_OrderStatusShow");
            this.listOrderItems = (Common_RefundOrder_OrderItems) this.FindControl("list_Common_RefundOrder_OrderItems");
            this.lblRefundBanlance = (Common_RefundOrder_Amount) this.FindControl("lit_Common_RefundOrder_Amount");
            this.litRemarks = (Common_RefundOrder_RemarkShow) this.FindControl("lit_Common_RefundOrder_RemarkShow");
            this.btnRefund = ButtonManager.Create(this.FindControl("btn_Common_RefundOrder_ConfirmButton"));
            this.btnRefundBak = ButtonManager.Create(this.FindControl("btn_Common_RefundOrder_ConfirmBackButton"));
            PageTitle.AddSiteNameTitle(HttpContext.GetGlobalResourceObject("RefundOrdersConfirm", "IDS_PageTitle") as string, HiContext.Current.Context);
            // The skin may leave out either button, so a click is wired only when the button was
            // found.
            if (this.btnRefund != null)
            {
                this.btnRefund.Click += new EventHandler(this.btnRefund_Click);
            }
            if (this.btnRefundBak != null)
            {
                this.btnRefundBak.Click += new EventHandler(this.btnRefundBak_Click);
            }
            if (!this.Page.IsPostBack)
            {
                this.litUserName.Text = HiContext.Current.User.Username;
                // The order id is HTML-decoded for display, and the decoded text is also used for
                // the status lookup below.
                this.litOrderIds.Text = Globals.HtmlDecode(this.refundOrder.OrderId);
                if (this.refundOrder.IsOrderRefund)
                {
                    this.litRefundStatus.Text = HttpContext.GetGlobalResourceObject("Resources", "Utilty_RefundOrders_OrderRefundYes") as string;
                }
                else
                {
                    this.litRefundStatus.Text = HttpContext.GetGlobalResourceObject("Resources", "Utilty_RefundOrders_OrderRefundNo") as string;
                }
                // For a whole-order refund the items and total come from the current order. For a
                // partial refund they come from the cookie, and the total is the sum of price
                // times quantity. For example, 10.00 × 2 plus 5.50 × 1 gives 25.50.
                if (this.refundOrder.IsOrderRefund)
                {
                    OrderInfo orderInfo = Order.GetOrderInfo(this.refundOrder.OrderId);
                    this.listOrderItems.DataSource = orderInfo.LineItems;
                    this.listOrderItems.DataBind();
                    this.lblRefundBanlance.Money = orderInfo.GetTotal();
                }
                else
                {
                    this.listOrderItems.DataSource = this.refundOrder.RefundOrderItems;
                    this.listOrderItems.DataBind();
                    decimal refundTotal = 0M;
                    foreach (RefundOrderItemsInfo refundItem in this.refundOrder.RefundOrderItems)
                    {
                        refundTotal += refundItem.AdjustedPrice * refundItem.Quantity;
                    }
                    this.lblRefundBanlance.Money = refundTotal;
                }
                this.litRemarks.Text = this.refundOrder.Remark;
                string orderStatus = Order.GetCurrentOrderStatu(this.litOrderIds.Text);
                // The same status check as the first step, run again because the order may have
                // changed between the two pages.
                if (!StatusToActionMapper.IsAllowBuyerAction((OrderStatus) Enum.Parse(typeof(OrderStatus), orderStatus), OrderActions.BUYER_CLOSE_TRADE))
                {
                    this.btnRefund.Visible = false;
                }
                User user = HiContext.Current.User;
                // Anonymous users and managers go to login; passing true ends the response.
                if (user.IsAnonymous || user.IsManager)
                {
                    this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("login", new object[] { this.Page.Request.RawUrl }), true);
                }
            }
        }

        private void btnRefund_Click(object sender, EventArgs e)
        {
            OrderStatusChangeInfo info = new OrderStatusChangeInfo(this.refundOrder.OrderId, OrderStatus.BUYER_REFUND.ToString(), DateTime.UtcNow, this.refundOrder.Remark);
            // TotalBalance is overwritten with the amount label, which this page filled on first
            // load, so whole and partial refunds are both sent with the total shown here.
            this.refundOrder.TotalBalance = (decimal) this.lblRefundBanlance.Money;
            if (UserControlPanel.RequestRefundOrders(this.refundOrder))
            {
                this.ShowMessage(HttpContext.GetGlobalResourceObject("RefundOrdersConfirm", "IDS_Message_Refund_Success") as string, true);
                this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_UserOrders"));
            }
            else
            {
                this.ShowMessage(HttpContext.GetGlobalResourceObject("RefundOrdersConfirm", "IDS_ErrorMessage_Refund_Fail") as string, false);
            }
        }

        private void btnRefundBak_Click(object sender, EventArgs e)
        {
            // Returns to the first step with the order id passed to the route format.
            this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_RefundOrders", this.refundOrder.OrderId));
        }

        protected override void OnInit(EventArgs e)
        {
            // The default skin applies unless SkinName is set; it must be chosen before
            // base.OnInit.
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-RefundOrdersConfirm.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
    }
}
