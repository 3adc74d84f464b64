/*
 * Lets a buyer close an order named by the "OrderId" query string. First load redirects to the
 * order list when the id is missing. It disables the close button when the order's current status
 * does not allow the buyer close action, then shows the line items, payment type and a summary of
 * the order number and total. The close button takes a predefined reason or a typed one and passes
 * it to UserControlPanel.CancelOrder with the current user's id and name.
 */
using System;


using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using System.Globalization;
using Lanvoza.Common;

using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class CancelCardOrder : UserTemplatedWebControl
    {

        private Label lblPaymentType;
        private Common_OrderManage_OrderItems dlstOrderItems;
        private CloseOrderReasonsRadioButtonList radioCloseRoderReasons;
        private Literal litOrderItem;
        private TextBox txtCancelReasons;
        private Button btnCloseOrder;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                ExternalSkinFileName = "User/Skin-CancelCardOrder.ascx";
            }
            else
            {
                ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            lblPaymentType = (Label)this.FindControl("lblPaymentType");
            dlstOrderItems = (Common_OrderManage_OrderItems)this.FindControl("list_Common_OrderManage_OrderItems");
            radioCloseRoderReasons = (CloseOrderReasonsRadioButtonList)this.FindControl("radioCloseRoderReasons");
            litOrderItem = (Literal)this.FindControl("litOrderItem");
            txtCancelReasons = (TextBox)this.FindControl("txtCancelReasons");
            btnCloseOrder = (Button)this.FindControl("btnCloseOrder");

            btnCloseOrder.Click += new EventHandler(btnCloseOrder_Click);
            if (!Page.IsPostBack)
            {
                // Redirects and returns before any order lookup when the id is absent.
                if (Page.Request.QueryString["OrderId"] == null)
                {
                    Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_UserOrders"));
                    return;
                }
                string orderId = Page.Request.QueryString["OrderId"].ToString();
                string orderStatus = Lanvoza.Common.Order.GetCurrentOrderStatu(orderId);

                //若订单没有未付款、未发货等状态，则不允许关闭订单
                if ((!StatusToActionMapper.IsAllowBuyerAction(((OrderStatus)Enum.Parse(typeof(OrderStatus), orderStatus)), OrderActions.BUYER_CLOSE)))
                {
                    btnCloseOrder.Enabled = false;
                }
                BindOrderItem(orderId);
                BindShippingAddress(orderId);
            }
        }

        /// <summary>
        /// Reads the order id from the query string again, so orderId stays empty if the parameter
        /// is gone on postback.
        /// </summary>
        private void btnCloseOrder_Click(object sender, EventArgs e)
        {
            string orderId = string.Empty;
            if (Page.Request.QueryString["OrderId"] != null)
            {
                orderId = Page.Request.QueryString["OrderId"].ToString();
            }
            User currentUser = HiContext.Current.User;

            string closeReason = string.Empty;
            // A selected predefined reason takes priority; the typed text is read only when no
            // radio item is selected.
            if (string.IsNullOrEmpty(radioCloseRoderReasons.SelectedValue))//自定义关闭订单原因
            {
                // With no selected reason and no typed text, an error message is shown and nothing
                // is cancelled.
                if (string.IsNullOrEmpty(txtCancelReasons.Text))
                {
                    ShowMessage((string)HttpContext.GetGlobalResourceObject("CancelOrder", "IDS_Msg_CloseRoderReasons_Null"), false);
                    return;

                }
                closeReason = txtCancelReasons.Text;
            }
            else//选择预定义关闭原因
            {
                // The displayed text of the chosen item, not its value, is sent as the reason.
                closeReason = radioCloseRoderReasons.SelectedItem.Text;
            }

            // The boolean result alone picks between the success and error messages.
            if (UserControlPanel.CancelOrder(orderId, currentUser.UserId, currentUser.Username, closeReason))
            {
                ShowMessage((string)HttpContext.GetGlobalResourceObject("CancelOrder", "IDS_Msg_CloseRoderReasons_Success"), true);
            }
            else
            {
                ShowMessage((string)HttpContext.GetGlobalResourceObject("CancelOrder", "IDS_Msg_CloseRoderReasons_Error"), false);
            }
        }
        private void BindOrderItem(string orderId)
        {

            OrderInfo order = Lanvoza.Common.Order.GetOrderInfo(orderId);
            // When no order is found, the item list is left unbound.
            if (order != null)
            {
                dlstOrderItems.DataSource = order.LineItems;
                dlstOrderItems.DataBind();
            }
        }

        private void BindShippingAddress(string orderId)
        {
            OrderInfo order = Lanvoza.Common.Order.GetOrderInfo(orderId);
            lblPaymentType.Text = order.PaymentType;
            // The resource string gets the order id as {0} and the total as {1}. The total uses
            // "N2" with the invariant culture, so 1234.5 becomes "1,234.50" whatever the request
            // culture is.
            litOrderItem.Text =
                string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("CancelOrder", "IDS_Literal_CloseOrder"),
                    new object[]
                    {
                    order.OrderId,
                    order.GetTotal().ToString("N2",CultureInfo.InvariantCulture)
                    });
        }
    }
}
