/*
 * Lets a user switch the payment mode of the order named by the orderId query value while the
 * order is unpaid. On the first request, the edit button is shown only for a NotPaid order, and
 * the grid is filled with the payment modes for the order's shipping mode. RowDataBound checks the
 * radio button of the order's current gateway. Saving reads the checked row through SelectPayment,
 * updates the gateway, type and pay charge, stores the order and binds the grid again.
 */
using ASPNET.WebControls;
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SalesManagement.Components;

using Lanvoza.Web.Controls;

using Lanvoza.SystemServices;

using Lanvoza.Customers.Components;
using System.Globalization;

namespace Lanvoza.Web.Components
{
    public class MondifyPayment : UserTemplatedWebControl
    {
        private GridView grdPayment;
        private IButton btnEditPayment;
        private IButton btnReturn;
        /// <summary>
        /// Read from the query string in AttachChildControls, before any binding or handler uses
        /// it.
        /// </summary>
        private string orderId;

        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "User/Skin-MondifyPayment.html";
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {

            this.orderId = this.Page.Request.QueryString["orderId"];
            this.grdPayment = (GridView)FindControl("grdPayment");
            this.grdPayment.RowDataBound += new GridViewRowEventHandler(this.grdPayment_RowDataBound);
            this.btnEditPayment = ButtonManager.Create(FindControl("btnEditPayment"));
            this.btnReturn = ButtonManager.Create(FindControl("btnReturn"));
            // Hidden on every request and shown again only on the first request for an unpaid
            // order.
            this.btnEditPayment.Visible = false;

            if (!Page.IsPostBack)
            {
                OrderInfo order = Orders.GetOrderInfo(orderId);

                if (order.PaymentStatus == PaymentStatus.NotPaid)
                {
                    this.btnEditPayment.Visible = true;
                }
                BindPayment(order.ShippingModeId);

            }

            this.btnEditPayment.Click += new EventHandler(this.btnEditPayment_Click);
            // The return button may be absent from the skin, in which case ButtonManager.Create
            // gives null.
            if (this.btnReturn != null)
            {
                this.btnReturn.Click += new EventHandler(this.btnReturn_Click);
            }

		}

        /// <summary>
        /// Loads the order again for each row and checks the data row whose Gateway equals the
        /// order's, ignoring case.
        /// </summary>
        private void grdPayment_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            OrderInfo order = Orders.GetOrderInfo(orderId);
            if (order != null)
            {
                switch (e.Row.RowType)
                {
                    case DataControlRowType.DataRow:
                        GroupRadioButton radio = e.Row.FindControl("radButton") as GroupRadioButton;
                        string gateway = (string)DataBinder.Eval(e.Row.DataItem, "Gateway");
                        if (string.Compare(gateway, order.PaymentGateway, true, CultureInfo.InvariantCulture) == 0)
                        {
                            radio.Checked = true;
                        }

                        break;
                }
            }
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            // Stays on the page when the query string has no orderId or an empty one.
            if (this.Page.Request.QueryString["orderId"] != null && this.Page.Request.QueryString["orderId"] != string.Empty)
            {
                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_OrderDetails", new object[] { this.Page.Request.QueryString["orderId"] }));
            }

        }

        private void btnEditPayment_Click(object sender, EventArgs e)
        {
            OrderInfo order = Orders.GetOrderInfo(orderId);
            PaymentModeInfo payment = SelectPayment;
            // Nothing happens without an order or a checked payment row, nor when the order's
            // state does not allow a payment change.
            if (order == null || payment == null) { return; }
            if (order.CheckAction(OrderActions.SELLER_UPDATEPAYMENT))
            {
                // Choosing the gateway already on the order shows the same message as a save but
                // writes nothing.
                if (string.Compare(payment.Gateway, order.PaymentGateway, true, CultureInfo.InvariantCulture) == 0)
                {
                    this.ShowMessage(HttpContext.GetGlobalResourceObject("Resources", "IDS_Message_UpdatePayment") as string, true);
                    return;
                }
                order.PaymentGateway = payment.Gateway;
                order.PaymentType = payment.Name;
                // The new mode recomputes the pay charge from the order total, replacing the
                // earlier adjusted charge.
                order.AdjustedPayCharge = payment.CalcPayCharge(order.GetTotal());
                if (Orders.UpdateOrderPayment(order))
                {
                    // Binding again lets RowDataBound check the newly saved gateway.
                    this.BindPayment(order.ShippingModeId);

                    this.ShowMessage(HttpContext.GetGlobalResourceObject("Resources", "IDS_Message_UpdatePayment") as string, true);
                }
            }
        }

        private void BindPayment(int? shippingModeId)
        {
            OrderInfo order = Orders.GetOrderInfo(this.orderId);
            if (order == null)
            {
                return;
            }
            // A shipping mode ID of 0 becomes null before the payment modes are fetched; other
            // values, and null, pass unchanged.
            if (shippingModeId == 0 && shippingModeId != null)
            {
                shippingModeId = null;
            }
            IList<PaymentModeInfo> modes = Sales.GetPaymentModes(shippingModeId);

            grdPayment.DataSource = modes;
            grdPayment.DataBind();
        }

        /// <summary>
        /// Returns the mode of the first row whose radio button is checked, looked up by the row's
        /// data key, which must be an int. Returns null when no row is checked.
        /// </summary>
        public PaymentModeInfo SelectPayment
        {
            get
            {
                PaymentModeInfo payment = null;
                GroupRadioButton radio = new GroupRadioButton();
                foreach (GridViewRow row in grdPayment.Rows)
			    {
			        radio = (GroupRadioButton)row.FindControl("radButton");
			        if (radio.Checked)
			        {
                        payment = Sales.GetPaymentMode((int)grdPayment.DataKeys[row.RowIndex].Value);
                        break;
			        }
			    }
                return payment;
            }
        }
    }
}
