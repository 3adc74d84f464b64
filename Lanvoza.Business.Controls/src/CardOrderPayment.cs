/*
 * Handles the payment step of the order named by the orderId query value. That value is read into
 * a field on every request, so both button handlers, which run on postback, can use it. The
 * next-step button stores the chosen gateway on the order, saves it, and moves on to the card
 * order submission page. The previous-step button returns to the shopping cart edit page for the
 * same order id.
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
    public class CardOrderPayment : TemplatedWebControl
    {
        private Panel pnlOptions;
        private Common_ShoppingCart_ConsigneeList radlAddress;
        private RegionsSelectWithDropDownList dropRegions;
        private IButton btnProStep;
        private IButton btnNextStep;
        private Common_ShoppingCart_PaymentTable payment;
        private HiContext hiContext = HiContext.Current;
        private string orderId;

        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
                this.ExternalSkinFileName = "Shop/Skin-CardOrderPayment.ascx";
            else
                this.ExternalSkinFileName = SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            orderId = Page.Request.QueryString["orderId"];
            this.pnlOptions = (Panel)this.FindControl("pnlOptions");
            this.radlAddress = (Common_ShoppingCart_ConsigneeList)this.FindControl("radl_Common_ShoppingCart_ConsigneeList");
            this.dropRegions = (RegionsSelectWithDropDownList)this.FindControl("dropRegions");
            this.btnProStep = ButtonManager.Create(this.FindControl("btnProStep"));
            this.btnNextStep = ButtonManager.Create(this.FindControl("btnNextStep"));
            this.payment = (Common_ShoppingCart_PaymentTable)this.FindControl("grd_Common_ShoppingCart_PaymentTable");

            btnProStep.Click += new EventHandler(btnProStep_Click);

            btnNextStep.Click += new EventHandler(btnNextStep_Click);
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("ShippingAddress", "IDS_PageTitle"), HiContext.Current.Context);
        }

        private void btnNextStep_Click(object sender, EventArgs e)
        {
            // Without a chosen gateway, the user is prompted to pick a payment method and the
            // order is left untouched.
            if (string.IsNullOrEmpty(payment.Gateway))
            {
                ShowMessage("请选支付方式", false);
                return;
            }
            var order = Lanvoza.Common.Order.GetOrderInfo(orderId);
            order.PaymentGateway = payment.Gateway;
            var paymentMode = Lanvoza.Common.Order.GetPaymentMode(order.PaymentGateway);
            // PaymentType is copied only when the gateway maps to a payment mode; otherwise the
            // order keeps its existing type value.
            if (paymentMode != null)
            {
                order.PaymentType = paymentMode.Name;
            }
            // Shipping info is saved before payment info. The redirect then carries the loaded
            // order's own OrderId rather than the raw query value.
            PlaceOrderProcessor.SaveShippingInfo(order);
            PlaceOrderProcessor.SavePaymentInfo(order);
            HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("submitCardOrder" , new object[] { order.OrderId    }));
        }

       

        private void btnProStep_Click(object sender, EventArgs e)
        {
            HiContext.Current.Context.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("editShoppingCart", new object[] { orderId }));
        }
    }
}
