/*
 * Shows one of the user's orders (line items, shipping and payment details) and lets the user
 * close it. The order id is read from the query string on every request. On the first load the
 * order is fetched, the close button is disabled when the order does not allow
 * OrderActions.USER_CLOSE_TRADE, and the items and address are bound. A click fetches the order
 * again, cancels it through Orders.CancelOrder on behalf of the current user and reports the
 * outcome with ShowMessage.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;


using System.Web;

using System.Globalization;

using System.Xml.Serialization;

using Lanvoza.Commodities.Utilities;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using System.Data.Common;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Web.Tags;
using Lanvoza.Customers.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Components
{
    public class CancelOrder : Lanvoza.Web.Components.UserTemplatedWebControl
    {
        private System.Web.UI.WebControls.Label lblShipTo;
        private System.Web.UI.WebControls.Label lblRegion;
        private System.Web.UI.WebControls.Label lblAddress;
        private System.Web.UI.WebControls.Label lblZipcode;
        private System.Web.UI.WebControls.Label lblTellPhone;
        private System.Web.UI.WebControls.Label lblPhone;
        private System.Web.UI.WebControls.Label lblPaymentType;
        private System.Web.UI.WebControls.Label lblModeName;
        private Common_OrderManage_OrderItems dlstOrderItems;
        private System.Web.UI.WebControls.Literal litOrderItem;
        private System.Web.UI.WebControls.Button btnCloseOrder;
        private string orderId;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
                this.SkinName = "User/Skin-CancelOrder.html";
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Read on every request, postbacks included, because the click handler needs it and
            // the field is not persisted.
            orderId = this.Page.Request.QueryString["OrderId"];
            lblShipTo = (System.Web.UI.WebControls.Label)this.FindControl("lblShipTo");
            lblRegion = (System.Web.UI.WebControls.Label)this.FindControl("lblRegion");
            lblAddress = (System.Web.UI.WebControls.Label)this.FindControl("lblAddress");
            lblZipcode = (System.Web.UI.WebControls.Label)this.FindControl("lblZipcode");
            lblTellPhone = (System.Web.UI.WebControls.Label)this.FindControl("lblTellPhone");
            lblPhone = (System.Web.UI.WebControls.Label)this.FindControl("lblPhone");
            lblPaymentType = (System.Web.UI.WebControls.Label)this.FindControl("lblPaymentType");
            lblModeName = (System.Web.UI.WebControls.Label)this.FindControl("lblModeName");

            this.dlstOrderItems = (Common_OrderManage_OrderItems)this.FindControl("list_Common_OrderManage_OrderItems");

            this.litOrderItem = (System.Web.UI.WebControls.Literal)this.FindControl("litOrderItem");

            btnCloseOrder = (System.Web.UI.WebControls.Button)this.FindControl("btnCloseOrder");
            // Attached on every request; without this the postback click would not reach the
            // handler.
            btnCloseOrder.Click += new EventHandler(btnCloseOrder_Click);

            if (!Page.IsPostBack)
            {
                OrderInfo order = Orders.GetOrderInfo(orderId);
                // For an unknown or missing id nothing is bound, and the button stays enabled.
                if (order != null)
                {
                    // The button's Enabled state set here on the first load is kept on postbacks
                    // through view state.
                    if (!order.CheckAction(OrderActions.USER_CLOSE_TRADE))
                    {
                        btnCloseOrder.Enabled = false;
                    }
                    BindOrderItem(order);
                    BindShippingAddress(order);
                }
            }
        }

        void btnCloseOrder_Click(object sender, EventArgs e)
        {
            // The order is fetched again rather than reused from the first load; if it no longer
            // exists the click does nothing and shows no message.
            OrderInfo order = Orders.GetOrderInfo(orderId);
            if (order == null)
            {
                return;
            }

            // The cancellation is recorded against the logged-in user's id and name.
            Lanvoza.SystemServices.User user = HiContext.Current.User;
            if (Orders.CancelOrder(order, user.UserId, user.Username))
            {
                this.ShowMessage("成功关闭了订单", true);
            }
            else
            {
                this.ShowMessage("取消订单失败", false);
            }
        }

        private void BindOrderItem(OrderInfo order)
        {
            this.dlstOrderItems.DataSource = order.LineItems;
            this.dlstOrderItems.DataBind();
        }

        private void BindShippingAddress(OrderInfo order)
        {
            this.lblShipTo.Text = order.ShipTo;
            this.lblRegion.Text = order.ShippingRegion;
            this.lblAddress.Text = order.Address;
            this.lblZipcode.Text = order.ZipCode;
            this.lblTellPhone.Text = order.TelPhone;
            this.lblPhone.Text = order.CellPhone;
            this.lblPaymentType.Text = order.PaymentType;
            this.lblModeName.Text = order.ModeName;
            // The resource pattern receives the order id as its first argument and the total as
            // its second. The total is first scaled with Sales.ScaleMoney and then formatted with
            // Sales.FormatMoney, and the invariant culture is used for formatting.
            litOrderItem.Text = string.Format(
                CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Literal_CloseOrder"), order.OrderId, Sales.FormatMoney(Sales.ScaleMoney(order.GetTotal())));
        }
    }
}
