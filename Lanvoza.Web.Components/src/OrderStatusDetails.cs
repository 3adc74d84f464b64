/*
 * Lets a visitor look up an order by its number and email address. The query button loads the
 * order and, when the email matches, fills the four status labels, amount and date in the status
 * row, makes the row visible, and reveals a pay button for unpaid orders. The pay button redirects
 * to the payment page for the order number last shown. The status row and pay button start hidden
 * on the first request, and reset hides them again after a failed lookup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.Commodities.Components;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Web.Tags;

namespace Lanvoza.Web.Components
{
    [ParseChildren(true)]
    public class OrderStatusDetails : TemplatedWebControl
    {
        private HtmlTableRow tablerOrderStatus;
        private Common_QueryOrder_Number txtOrderId;
        private Common_QueryOrder_Email txtEmail;
        private IButton btnRefer;
        private ActivityStatusLabel lblOrderActivityStatus;
        private PaymentStatusLabel lblOrderPaymentStatus;
        private ShippingStatusLabel lblOrderShippingStatus;
        private RefundStatusLabel lblOrderRefundStatus;

        private Common_QueryOrder_OrderId litOrderId;
        private Common_QueryOrder_OrderAmont litAmount;
        private Common_QueryOrder_OrderDate litDate;

        private IButton btnPayment;
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.SkinName = "Skin-OrderStatusDetails.html";
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Every control found here is used without a null check, so the skin must provide each of
        /// these ids.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.txtOrderId = (Common_QueryOrder_Number)FindControl("txt_Common_QueryOrder_Number");
            this.txtEmail = (Common_QueryOrder_Email)FindControl("txt_Common_QueryOrder_Email");
            this.tablerOrderStatus = (HtmlTableRow)FindControl("tablerOrderStatus");
            this.btnRefer = ButtonManager.Create(FindControl("btn_Common_QueryOrder_Button"));
            this.lblOrderActivityStatus = (ActivityStatusLabel)FindControl("lblOrderActivityStatus");
            this.lblOrderPaymentStatus = (PaymentStatusLabel)FindControl("lblOrderPaymentStatus");
            this.lblOrderShippingStatus = (ShippingStatusLabel)FindControl("lblOrderShippingStatus");
            this.lblOrderRefundStatus = (RefundStatusLabel)FindControl("lblOrderRefundStatus");

            this.litOrderId = (Common_QueryOrder_OrderId)FindControl("txt_Common_QueryOrder_OrderId");
            this.litAmount = (Common_QueryOrder_OrderAmont)FindControl("txt_Common_QueryOrder_OrderAmont");
            this.litDate = (Common_QueryOrder_OrderDate)FindControl("txt_Common_QueryOrder_OrderDate");

            this.btnPayment = ButtonManager.Create(FindControl("btn_Common_QueryOrder_PayButton"));

            PageTitle.AddSiteNameTitle(HttpContext.GetGlobalResourceObject("Resources", "IDS_OrderStatusDetails_PageTitle") as string, HiContext.Current.Context);


            this.btnRefer.Click += new EventHandler(this.btnRefer_Click);

            this.btnPayment.Click += new EventHandler(this.btnPayment_Click);

            // They are hidden only on the first load. After that, their visibility is whatever the
            // last query or reset set.
            if (!Page.IsPostBack)
            {
                this.tablerOrderStatus.Visible = false;
                this.btnPayment.Visible = false;
            }
        }

        /// <summary>
        /// Checks the order number first and then the email, so each empty field gets its own
        /// message before any lookup runs.
        /// </summary>
        private void btnRefer_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(txtOrderId.Text))
            {
                this.ShowMessage(HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_NoOrderId") as string, false);
            }
            else if (String.IsNullOrEmpty(txtEmail.Text))
            {
                this.ShowMessage(HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_NoEmail") as string, false);
            }
            else
            {
                // The typed number is HTML-encoded before the lookup, so the encoded form is the
                // key passed to GetOrderInfo.
                OrderInfo order = Orders.GetOrderInfo(Globals.HtmlEncode(txtOrderId.Text));
                if (order != null && order.EmailAddress == txtEmail.Text)
                {

                    this.lblOrderActivityStatus.StatusCode = order.ActivityStatus;
                    this.lblOrderPaymentStatus.StatusCode = order.PaymentStatus;
                    this.lblOrderShippingStatus.StatusCode = order.ShippingStatus;
                    this.lblOrderRefundStatus.StatusCode = order.RefundStatus;

                    this.litOrderId.Text = txtOrderId.Text;
                    this.litAmount.Money = order.GetTotal();
                    this.litDate.Time = order.OrderDate;
                    this.tablerOrderStatus.Visible = true;
                    // Only NotPaid reveals the pay button; this branch never hides it.
                    if (order.PaymentStatus == PaymentStatus.NotPaid)
                    {
                        this.btnPayment.Visible = true;
                    }
                }
                else
                {
                    this.reset();
                    this.ShowMessage(HttpContext.GetGlobalResourceObject("Resources", "IDS_ErrorMessage_NoOrder") as string, false);
                }
            }
        }

        private void btnPayment_Click(object sender, EventArgs e)
        {
            // The order number is taken from litOrderId, which holds the number from the last
            // successful query, not from the text box.
            this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("sendPayment", new object[] { litOrderId.Text }));
        }

        /// <summary>
        /// Hides the status row and pay button and clears the shown values, so a failed query does
        /// not leave the previous order on screen.
        /// </summary>
        private void reset()
        {
            this.litOrderId.Text = string.Empty;
            this.litAmount.Text = string.Empty;
            this.litDate.Time = null;
            this.tablerOrderStatus.Visible = false;
            this.btnPayment.Visible = false;
        }
    }
}
