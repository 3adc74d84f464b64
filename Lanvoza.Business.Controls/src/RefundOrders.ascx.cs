/*
 * First step of a buyer's refund request. It shows the order and lets the buyer refund either the
 * whole order (radio index 0) or chosen line items. It then checks the trade password and passes
 * the request to the confirm step through RefundOrderCookie before redirecting. The radio list's
 * SelectedIndexChanged handler switches between the item list and the total amount, and
 * btnRefund_Click reads whichever of the two is showing to fill RefundOrderInfo. Line items are
 * bound on first load even though they start hidden, so their checkboxes already exist when the
 * buyer switches to a partial refund.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Collections;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class RefundOrders : UserTemplatedWebControl
    {
        /// <summary>
        /// Set from the query string at the start of every request, before any event handler reads
        /// it.
        /// </summary>
        private string orderId;
        private Common_RefundOrder_UserName litUserName;
        private Common_RefundOrder_OrderNumberShow litOrderIds;
        private Common_RefundOrder_IsAllRefund rbRefundOrders;
        private Common_RefundOrder_OrderItems listOrderItems;
        private Common_RefundOrder_AmountTag litRefundBanlance;
        private Common_RefundOrder_Amount lblRefundBanlance;
        private Common_RefundOrder_TradePassword txtPassWord;
        private Common_RefundOrder_Remark txtRemark;
        private IButton btnRefund;

        protected override void AttachChildControls()
        {
            this.orderId = this.Page.Request.QueryString["orderId"].ToString();
            this.litUserName = (Common_RefundOrder_UserName) this.FindControl("lit_Common_RefundOrder_UserName");
            this.litOrderIds = (Common_RefundOrder_OrderNumberShow) this.FindControl("lit_Common_RefundOrder_OrderNumberShow");
            this.rbRefundOrders = (Common_RefundOrder_IsAllRefund) this.FindControl("radio_Common_RefundOrder_IsAllRefund");
            this.litRefundBanlance = (Common_RefundOrder_AmountTag) this.FindControl("lit_Common_RefundOrder_AmountTag");
            this.listOrderItems = (Common_RefundOrder_OrderItems) this.FindControl("list_Common_RefundOrder_OrderItems");
            this.lblRefundBanlance = (Common_RefundOrder_Amount) this.FindControl("lit_Common_RefundOrder_Amount");
            this.txtPassWord = (Common_RefundOrder_TradePassword) this.FindControl("txt_Common_RefundOrder_TradePassword");
            this.txtRemark = (Common_RefundOrder_Remark) this.FindControl("txt_Common_RefundOrder_Remark");
            this.btnRefund = ButtonManager.Create(this.FindControl("btn_Common_RefundOrder_NextButton"));
            PageTitle.AddSiteNameTitle(HttpContext.GetGlobalResourceObject("RefundOrders", "IDS_PageTitle") as string, HiContext.Current.Context);
            this.btnRefund.Click += new EventHandler(this.btnRefund_Click);
            // Both handlers are attached on every request so that postback events reach them.
            this.rbRefundOrders.SelectedIndexChanged += new EventHandler(this.rbRefundOrders_SelectedIndexChanged);
            if (!this.Page.IsPostBack)
            {
                User user = HiContext.Current.User;
                // Anonymous users and managers are sent to the login page with the current URL.
                // Passing true ends the response, so nothing below runs for them.
                if (user.IsAnonymous || user.IsManager)
                {
                    this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("login", new object[] { this.Page.Request.RawUrl }), true);
                }
                this.litUserName.Text = user.Username;
                this.litOrderIds.Text = this.orderId;
                string orderStatus = Order.GetCurrentOrderStatu(this.litOrderIds.Text);
                // The status string is parsed by member name into OrderStatus. If that status does
                // not allow BUYER_CLOSE_TRADE, the refund button is hidden.
                if (!StatusToActionMapper.IsAllowBuyerAction((OrderStatus) Enum.Parse(typeof(OrderStatus), orderStatus), OrderActions.BUYER_CLOSE_TRADE))
                {
                    this.btnRefund.Visible = false;
                }
                OrderInfo orderInfo = Order.GetOrderInfo(this.orderId);
                // With a single line item the choice is locked to the first option, the
                // whole-order refund.
                if (orderInfo.LineItems.Count == 1)
                {
                    this.rbRefundOrders.Items[0].Selected = true;
                    this.rbRefundOrders.Enabled = false;
                }
                else
                {
                    this.rbRefundOrders.Enabled = true;
                }
                // DisplayBalance sets the starting view, total shown and list hidden, which
                // matches the default whole-order choice. The list is still bound below.
                this.DisplayBalance(orderInfo);
                this.BindOrderItems(orderInfo);
            }
        }

        private void btnRefund_Click(object sender, EventArgs e)
        {
            User user = HiContext.Current.User;
            RefundOrderInfo info = new RefundOrderInfo();
            // Index 0 means a whole-order refund, and the total is taken from the amount label.
            // For a partial refund TotalBalance is not set here.
            if (this.rbRefundOrders.SelectedIndex == 0)
            {
                info.IsOrderRefund = true;
                info.TotalBalance = (decimal) this.lblRefundBanlance.Money;
            }
            else
            {
                info.IsOrderRefund = false;
            }
            info.OrderId = this.orderId;
            // The list is visible only when the partial option was chosen. That visibility comes
            // from SelectedIndexChanged on this or an earlier postback and is kept in view state.
            if (this.listOrderItems.Visible)
            {
                ArrayList list = new ArrayList();
                int checkedCount = 0;
                foreach (DataListItem item in this.listOrderItems.Items)
                {
                    // Each row is rebuilt from the controls the skin template renders. A quantity
                    // text of "2" gives 2, and a non-number gives 0.
                    CheckBox box = (CheckBox) item.FindControl("checkboxCol");
                    Literal litItem = (Literal) item.FindControl("litItem");
                    Literal litQuantity = (Literal) item.FindControl("litQuantity");
                    FormatedMoneyLabel label = (FormatedMoneyLabel) item.FindControl("lblPrice");
                    RefundOrderItemsInfo refundItem = new RefundOrderItemsInfo();
                    refundItem.ItemDescription = litItem.Text.Trim();
                    refundItem.Quantity = Globals.SafeInt(litQuantity.Text, 0);
                    refundItem.AdjustedPrice = (decimal) label.Money;
                    refundItem.OrderId = this.orderId;
                    // The row's index selects its key from DataKeys, which is the item id the list
                    // was bound with.
                    refundItem.ItemId = (long) this.listOrderItems.DataKeys[item.ItemIndex];
                    if (box.Checked)
                    {
                        checkedCount++;
                        list.Add(refundItem);
                    }
                }
                // At least one item must be ticked. Otherwise the method shows a message and
                // returns before the password is checked.
                if (checkedCount == 0)
                {
                    this.ShowMessage(HttpContext.GetGlobalResourceObject("RefundOrders", "IDS_ErrorMessage_refundOrderItems_NotNull") as string, false);
                    return;
                }
                info.RefundOrderItems = list;
            }
            // The remark is trimmed and HTML-encoded before it goes into the cookie.
            info.Remark = Globals.HtmlEncode(this.txtRemark.Text.Trim());
            if (string.IsNullOrEmpty(this.txtPassWord.Text))
            {
                this.ShowMessage(HttpContext.GetGlobalResourceObject("RefundOrders", "IDS_ErrorMessage_PassWord_NotNull") as string, false);
            }
            else
            {
                // The typed password is placed on the user object because ValidTradePassword
                // checks the user it is given.
                user.TradePassword = this.txtPassWord.Text;
                if (Users.ValidTradePassword(user))
                {
                    // The confirm page rebuilds its whole view from this cookie, so it must be
                    // written before the redirect.
                    RefundOrderCookie.SetRefundOrders(info);
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_RefundOrderConfirm"));
                }
                else
                {
                    this.ShowMessage(HttpContext.GetGlobalResourceObject("RefundOrders", "IDS_ErrorMessage_PassWord_Fail") as string, false);
                }
            }
        }

        public void BindOrderItems(OrderInfo order)
        {
            // A null order leaves the list unbound.
            if (order != null)
            {
                this.listOrderItems.DataSource = order.LineItems;
                this.listOrderItems.DataBind();
            }
        }

        public void DisplayBalance(OrderInfo order)
        {
            // This is the whole-order view: items hidden, label set to the order total from
            // GetTotal.
            this.listOrderItems.Visible = false;
            this.litRefundBanlance.Visible = true;
            this.lblRefundBanlance.Visible = true;
            this.lblRefundBanlance.Money = order.GetTotal();
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-RefundOrders.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        private void rbRefundOrders_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 shows the whole-order total; any other index shows the item list for picking
            // lines and hides the total.
            if (this.rbRefundOrders.SelectedIndex == 0)
            {
                this.listOrderItems.Visible = false;
                this.litRefundBanlance.Visible = true;
                this.lblRefundBanlance.Visible = true;
            }
            else
            {
                this.listOrderItems.Visible = true;
                this.litRefundBanlance.Visible = false;
                this.lblRefundBanlance.Visible = false;
            }
        }
    }
}
