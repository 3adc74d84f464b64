/*
 * Shows a bank payment page for the order whose id comes from the OrderId query string. It fills
 * whichever labels the skin provides with the order id, the total and the details of the order's
 * payment mode, and it binds the order's line items. All of this runs only on first load; every
 * control is optional and is skipped when the skin does not contain it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Promotions.Components;
using Lanvoza.Web.Controls;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using System.Web.UI.HtmlControls;

namespace Lanvoza.Web.Components
{
    [ParseChildren(true)]
    public class Bank : TemplatedWebControl
    {
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.SkinName = "Skin-Bank.html";
            }
            base.OnInit(e);
        }

        Label lblOrderId;
        Label lblOrderAmount;
        DataList dlstOrderItems;
        Label lblPaymentName;
        Label lblPaymentType;
        Literal litlPayMentDes;
        protected override void AttachChildControls()
        {

            // FindControl may return null here, and the null checks below let the skin leave out
            // any of these controls.
            this.lblOrderId = (Label)this.FindControl("lblOrderId");
            this.lblOrderAmount = (Label)this.FindControl("lblOrderAmount");
            this.dlstOrderItems = (DataList)this.FindControl("dlstOrderItems");
            this.lblPaymentName = (Label)this.FindControl("lblPaymentName");
            this.lblPaymentType = (Label)this.FindControl("lblPaymentType");
            this.litlPayMentDes = (Literal)this.FindControl("litlPayMentDes");

            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("Bank", "IDS_PageTitle"), HiContext.Current.Context);

            if (!Page.IsPostBack)
            {
                // The payment mode is looked up from the order's PaymentGateway, so the name, type
                // and description shown all belong to the gateway recorded on the order.
                OrderInfo order = Orders.GetOrderInfo(this.Page.Request.QueryString["OrderId"]);
                PaymentModeInfo paymode = Lanvoza.SalesManagement.Components.Sales.GetPaymentMode(order.PaymentGateway);
                if (lblOrderAmount != null)
                {
                    // "F2" formats the total with exactly two decimals, for example 12.5 becomes
                    // "12.50".
                    lblOrderAmount.Text = order.GetTotal().ToString("F2");
                }

                if (lblOrderId != null)
                {
                    lblOrderId.Text = order.OrderId;
                }
                if (lblPaymentName != null)
                {
                    lblPaymentName.Text = paymode.Name;
                }
                if (lblPaymentType != null)
                {
                    // The type text is read from the Resources file under a key made by appending
                    // the gateway value to "IDS_PayInterface_".
                    lblPaymentType.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PayInterface_" + paymode.Gateway);
                }
                if (litlPayMentDes != null)
                {
                    litlPayMentDes.Text = paymode.Description;
                }
                if (dlstOrderItems != null)
                {
                    BindOrderItems(order);
                }
            }

        }
        private void BindOrderItems(OrderInfo order)
        {
            dlstOrderItems.DataSource = order.LineItems;
            dlstOrderItems.DataBind();
        }
    }
}
