/*
 * Lets an admin choose the payment method for a temporary order, then save it and continue to
 * ConfirmCardOrder.aspx, or go back to EditOrderLineItem.aspx. The order is loaded again from its
 * orderId query value each time it is needed. The OldOrder property copies the selected payment
 * mode's gateway, name and charge onto that fresh copy.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
namespace Lanvoza.Backstage.Controls
{
    public class SetOrderCardPayment : AdminFramedTemplatedWebControl
    {
        PaymentRadioButtonList paymentList;
        IButton btnNext;
        IButton btnReturn;
        string orderId;

        protected override void OnInit(EventArgs e)
        {
            if (null == this.SkinName)
            {
                this.ExternalSkinFileName = "Admin/Sales/Skin-SetOrderCardPayment.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            orderId = Page.Request.QueryString["orderId"];
            paymentList = (PaymentRadioButtonList)FindControl("paymentList");
            btnReturn = ButtonManager.Create(this.FindControl("btnReturn"));
            btnNext = ButtonManager.Create(this.FindControl("btnNext"));
            // The payment list is bound on every request, postbacks included, before the handlers
            // are attached.
            paymentList.DataBind();
            btnNext.Click += new EventHandler(btnNext_Click);
            btnReturn.Click += new EventHandler(btnReturn_Click);
            if (!Page.IsPostBack && Page.Request.QueryString["orderId"] != null)
            {
                LoadData();
            }
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            HttpContext.Current.Response.Redirect(string.Format("EditOrderLineItem.aspx?orderId={0}", orderId));
        }

        /// <summary>
        /// OldOrder applies a payment mode only when an item is selected, so the SelectedIndex
        /// check keeps SavePaymentInfo from receiving an order without one. If the order is
        /// missing, the page is simply left as it is.
        /// </summary>
        void btnNext_Click(object sender, EventArgs e)
        {
            OrderInfo order = this.OldOrder;
            if (order == null)
                return;

            if (paymentList.SelectedIndex < 0)
            {
                this.ShowMsg("必须选择一个支付方式", false);
                return;
            }

            OrderProcessor.SavePaymentInfo(order);
            HttpContext.Current.Response.Redirect(string.Format("ConfirmCardOrder.aspx?orderId={0}", order.OrderId));
        }

        void LoadData()
        {
            // 加载已有订单信息
            OrderInfo order = Order.GetOrderInfo(Page.Request.QueryString["orderId"]);
            if (order == null)
                return;

            // An order that is no longer temporary is redirected to ManageOrder.aspx instead of
            // being edited here.
            if (!order.IsTemporary)
            {
                Page.Response.Redirect("ManageOrder.aspx");
            }

            paymentList.SelectedValue = order.PaymentGateway;
        }

        private OrderInfo OldOrder
        {
            get
            {
                OrderInfo order = Order.GetOrderInfo(Page.Request.QueryString["orderId"]);
                if (order == null)
                    return null;

                // 处理支付方式
                if (paymentList.SelectedIndex >= 0)
                {
                    PaymentModeInfo paymentMode = Order.GetPaymentMode(paymentList.SelectedValue);
                    order.PaymentGateway = paymentMode.Gateway;
                    order.PaymentType = paymentMode.Name;
                    // The payment mode computes the charge from the order's current total, so the
                    // charge reflects the line items as they stand when Next is clicked.
                    order.AdjustedPayCharge = paymentMode.CalcPayCharge(order.GetTotal());
                }
                return order;
            }
        }
    }
}
