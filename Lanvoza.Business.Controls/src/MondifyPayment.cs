/*
 * Lets a buyer change the payment method of the order named by the "orderId" query string. A grid
 * lists the payment modes from UserControlPanel.GetPayments, and its row binding checks the radio
 * button whose gateway matches the order's. The edit button is made visible in the first-load
 * branch only when the status is WAIT_SELLER_CONFIRM_TRADE or WAIT_BUYER_PAY. On click, the
 * checked row gives the new mode; if it differs from the current gateway, the order's gateway,
 * type and pay charge are updated, saved and the grid rebound.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class MondifyPayment : UserTemplatedWebControl
    {
        private IButton btnEditPayment;
        private GridView grdPayment;
        private IButton btnReturn;

        protected override void AttachChildControls()
        {
            this.grdPayment = (GridView) this.FindControl("grdPayment");
            this.grdPayment.RowDataBound += new GridViewRowEventHandler(this.grdPayment_RowDataBound);
            this.btnEditPayment = ButtonManager.Create(this.FindControl("btnEditPayment"));
            this.btnReturn = ButtonManager.Create(this.FindControl("btnReturn"));
            // Hidden by default; only the first-load status check below makes it visible.
            this.btnEditPayment.Visible = false;
            PageTitle.AddTitle((string) HttpContext.GetGlobalResourceObject("MondifyPayment", "IDS_PageTitle"), HiContext.Current.Context);
            if (!base.Page.IsPostBack)
            {
                if (base.Page.Request.QueryString["orderId"] != null)
                {
                    string orderId = base.Page.Request.QueryString["orderId"].ToString();
                    // OrderValue loads the order again on each read, so this check and the
                    // StatusCode read fetch it separately.
                    if (this.OrderValue == null)
                    {
                        throw new ResourceNotFoundException(string.Format(CultureInfo.InvariantCulture, (string) HttpContext.GetGlobalResourceObject("MondifyShippingMode", "IDS_ErrorMessage_OrderNull"), new object[] { orderId }));
                    }
                    string statusCode = this.OrderValue.StatusCode;
                    if ((statusCode == "WAIT_SELLER_CONFIRM_TRADE") || (statusCode == "WAIT_BUYER_PAY"))
                    {
                        this.btnEditPayment.Visible = true;
                    }
                }
                // Runs on first load even without an orderId, so the payment list always appears.
                this.BindPayment();
            }
            this.btnEditPayment.Click += new EventHandler(this.btnEditPayment_Click);
            if (this.btnReturn != null)
            {
                this.btnReturn.Click += new EventHandler(this.btnReturn_Click);
            }
        }

        /// <summary>
        /// Only data rows are handled; header and footer rows, or a missing order, leave the grid
        /// unchanged.
        /// </summary>
        private void grdPayment_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (this.OrderValue != null)
            {
                switch (e.Row.RowType)
                {
                    case DataControlRowType.DataRow:
                    {
                        GroupRadioButton button = e.Row.FindControl("radButton") as GroupRadioButton;
                        string gateway = (string) DataBinder.Eval(e.Row.DataItem, "Gateway");
                        // Case is ignored, so a row gateway "alipay" matches an order gateway
                        // "Alipay" and that row's radio is checked.
                        if (string.Compare(gateway, this.OrderValue.PaymentGateway, true, CultureInfo.InvariantCulture) == 0)
                        {
                            button.Checked = true;
                        }
                        return;
                    }
                }
            }
        }

        private void btnReturn_Click(object sender, EventArgs e)
        {
            if (base.Page.Request.QueryString["orderId"] != null)
            {
                string orderId = base.Page.Request.QueryString["orderId"].ToString();
                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_OrderDetails", new object[] { orderId }));
            }
        }

        /// <summary>
        /// Not cached: each read queries the order store. Null when orderId is absent; otherwise
        /// whatever GetOrderInfo returns, which may also be null.
        /// </summary>
        public OrderInfo OrderValue
        {
            get
            {
                if (base.Page.Request.QueryString["orderId"] != null)
                {
                    string orderId = base.Page.Request.QueryString["orderId"].ToString();
                    return Lanvoza.Common.Order.GetOrderInfo(orderId);
                }
                return null;
            }
        }

        private void btnEditPayment_Click(object sender, EventArgs e)
        {
            // Nothing happens when the order or the checked payment mode is missing, or when the
            // status does not allow MODIFY_PAYMENT.
            OrderInfo orderValue = this.OrderValue;
            PaymentModeInfo selectPayment = this.SelectPayment;
            if ((orderValue != null) && (selectPayment != null))
            {
                if (StatusToActionMapper.IsAllowBuyerAction((OrderStatus) Enum.Parse(typeof(OrderStatus), orderValue.StatusCode), OrderActions.MODIFY_PAYMENT))
                {
                    // Choosing the current gateway again shows the same update message but saves
                    // nothing.
                    if (string.Compare(selectPayment.Gateway, orderValue.PaymentGateway, true, CultureInfo.InvariantCulture) == 0)
                    {
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("MondifyPayment", "IDS_Message_Update"), true);
                    }
                    else
                    {
                        orderValue.PaymentGateway = selectPayment.Gateway;
                        orderValue.PaymentType = selectPayment.Name;
                        // The new pay charge is worked out by the selected mode from the order's
                        // total.
                        orderValue.AdjustedPayCharge = selectPayment.CalcPayCharge(orderValue.GetTotal());
                        if (UserControlPanel.UpdateOrderPayment(orderValue))
                        {
                            // Rebinding re-checks the radio for the newly saved gateway.
                            this.BindPayment();
                            this.ShowMessage((string) HttpContext.GetGlobalResourceObject("MondifyPayment", "IDS_Message_Update"), true);
                        }
                    }
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // The skin named on the control wins; otherwise the default user skin file is loaded.
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "User/Skin-MondifyPayment.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        private void BindPayment()
        {
            this.grdPayment.DataSource = UserControlPanel.GetPayments();
            this.grdPayment.DataBind();
        }

        /// <summary>
        /// Walks the rows in grid order and returns the mode of the first checked row, or null when
        /// none is checked. The row's data key is cast to int, so the grid's key must hold an int.
        /// </summary>
        public PaymentModeInfo SelectPayment
        {
            get
            {
                PaymentModeInfo paymentMode = null;
                GroupRadioButton button = new GroupRadioButton();
                foreach (GridViewRow row in this.grdPayment.Rows)
                {
                    button = (GroupRadioButton) row.FindControl("radButton");
                    if (button.Checked)
                    {
                        paymentMode = Lanvoza.Common.Order.GetPaymentMode((int) this.grdPayment.DataKeys[row.RowIndex].Value);
                        break;
                    }
                }
                return paymentMode;
            }
        }
    }
}
