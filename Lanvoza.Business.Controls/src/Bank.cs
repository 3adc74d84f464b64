/*
 * Shows the bank-payment page for one order. After the skin template is loaded, it finds its
 * display controls by ID. On the first request it reads OrderId from the query string, loads that
 * order and its payment mode, and fills whichever controls the skin provides. A missing OrderId,
 * an unknown order or an unknown payment mode each throw ResourceNotFoundException. Postbacks
 * rebind nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
    public class Bank : TemplatedWebControl
	{
		private Label lblOrderId;
		private Label lblOrderAmount;
		private DataList dlstOrderItems;
		private Label lblPaymentName;
		private Label lblPaymentType;
		private Literal litlPayMentDes;

		protected override void OnInit(EventArgs e)
		{
			// With no SkinName, the default skin file is used; otherwise SkinName itself is the
			// skin file name. This is set before base.OnInit runs.
			if (SkinName == null)
                this.ExternalSkinFileName = "Skin-Bank.ascx";
			else
				this.ExternalSkinFileName = SkinName;

			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
            // A skin may leave out any of these controls, so a field can be null; every later use
            // checks for null first.
            lblOrderId = (Label)FindControl("lblOrderId");
            lblOrderAmount = (Label)FindControl("lblOrderAmount");
            dlstOrderItems = (DataList)FindControl("dlstOrderItems");
            lblPaymentName = (Label)FindControl("lblPaymentName");
            lblPaymentType = (Label)FindControl("lblPaymentType");
            litlPayMentDes = (Literal)FindControl("litlPayMentDes");
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("Bank", "IDS_PageTitle"), HiContext.Current.Context);
			// Binding happens only on the first request, so on postbacks the controls keep
			// whatever state they carry over.
			if (!Page.IsPostBack)
			{
                if (Page.Request.QueryString["OrderId"] == null)
                {
                    throw new Lanvoza.SystemServices.ResourceNotFoundException((string)HttpContext.GetGlobalResourceObject("Bank", "IDS_Order_NotFound"));
                }
                string orderId = Page.Request.QueryString["OrderId"].ToString();
                OrderInfo order = Lanvoza.Common.Order.GetOrderInfo(orderId);
                if (order == null)
                {
                    throw new Lanvoza.SystemServices.ResourceNotFoundException(string.Format((string)HttpContext.GetGlobalResourceObject("Bank", "IDS_Order_NUll"), new object[0]));
                }
                PaymentModeInfo paymentMode = Lanvoza.Common.Order.GetPaymentMode(order.PaymentGateway);
                if (paymentMode == null)
                {
                    throw new Lanvoza.SystemServices.ResourceNotFoundException(string.Format((string)HttpContext.GetGlobalResourceObject("Bank", "IDS_ErrorMessage_NoPayment"), new object[0]));
                }
                if (lblOrderAmount != null)
                {
                    // Formats the total with two decimals, so 12.5 shows as "12.50", using the
                    // current culture's separator.
                    lblOrderAmount.Text = order.GetTotal().ToString("F2");
                }
                if (lblOrderId != null)
                {
                    lblOrderId.Text = orderId;
                }
                if (lblPaymentName != null)
                {
                    lblPaymentName.Text = paymentMode.Name;
                }
                if (lblPaymentType != null)
                {
                    // The label comes from a resource key built from the gateway, so gateway "G"
                    // reads "IDS_PayInterface_G".
                    lblPaymentType.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PayInterface_" + paymentMode.Gateway);
                }
                if (litlPayMentDes != null)
                {
                    litlPayMentDes.Text = paymentMode.Description;
                }
                if (dlstOrderItems != null)
                {
                    BindOrderItems(order);
                }
			}
		}

		/// <summary>
		/// Puts the order's line items into the data list; this is called only when the list was
		/// found.
		/// </summary>
		private void BindOrderItems(OrderInfo order)
		{
			dlstOrderItems.DataSource = order.LineItems;
			dlstOrderItems.DataBind();
		}
	}
}
