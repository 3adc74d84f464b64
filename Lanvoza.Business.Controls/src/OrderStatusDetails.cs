/*
 * Lets a visitor look up an order by order number and email address, shows its status, number,
 * total and date in a table row, and offers a pay button only while the order awaits the buyer's
 * payment. AttachChildControls finds the skin controls, wires both buttons on every request, and
 * hides the result row and pay button on first load. btnRefer_Click checks the inputs, looks the
 * order up and fills the row, while reset clears it after a failed lookup. btnPayment_Click takes
 * the order number from litOrderId, so it depends on a prior successful lookup that filled that
 * field.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;



    [ParseChildren(true)]
    public class OrderStatusDetails : TemplatedWebControl
    {
        // Fields
        private HtmlTableRow tablerOrderStatus;

        /// <summary>
        /// The fields below are skin controls found by ID in AttachChildControls; the code uses
        /// them without null checks, so the skin must supply every one.
        /// </summary>
        private Common_QueryOrder_Number txtOrderId;
        private Common_QueryOrder_Email txtEmail;
        private IButton btnRefer;
        private Common_QueryOrder_OrderStatus litstatus;
        private Common_QueryOrder_OrderId litOrderId;
        private Common_QueryOrder_OrderAmont litAmount;
        private Common_QueryOrder_OrderDate litDate;
        private IButton btnPayment;
        // Methods

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-OrderStatusDetails.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }


        protected override void AttachChildControls()
        {
            this.txtOrderId = (Common_QueryOrder_Number)this.FindControl("txt_Common_QueryOrder_Number");
            this.txtEmail = (Common_QueryOrder_Email)this.FindControl("txt_Common_QueryOrder_Email");
            this.tablerOrderStatus = (HtmlTableRow)this.FindControl("tablerOrderStatus");
            // ButtonManager.Create wraps the found control as an IButton, giving the search and
            // pay buttons the same Click interface.
            this.btnRefer = ButtonManager.Create((Control)this.FindControl("btn_Common_QueryOrder_Button"));
            this.litstatus = (Common_QueryOrder_OrderStatus)this.FindControl("txt_Common_QueryOrder_OrderStatus");
            this.litOrderId = (Common_QueryOrder_OrderId)this.FindControl("txt_Common_QueryOrder_OrderId");
            this.litAmount = (Common_QueryOrder_OrderAmont)this.FindControl("txt_Common_QueryOrder_OrderAmont");
            this.litDate = (Common_QueryOrder_OrderDate)this.FindControl("txt_Common_QueryOrder_OrderDate");
            this.btnPayment = ButtonManager.Create((Control)this.FindControl("btn_Common_QueryOrder_PayButton"));
            Lanvoza.Web.Controls.PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("OrderStatusDetails", "IDS_PageTitle"), Lanvoza.SystemServices.HiContext.Current.Context);
            //检索
            this.btnRefer.Click += new EventHandler(this.btnRefer_Click);
            //结算
            this.btnPayment.Click += new EventHandler(this.btnPayment_Click);
            // Only the first request hides the row and pay button; on postbacks the click handlers
            // set their visibility.
            if (!this.Page.IsPostBack)
            {
                this.tablerOrderStatus.Visible = false;
                this.btnPayment.Visible = false;
            }
        }

        private void btnRefer_Click(object sender, EventArgs e)
        {
            // The order number is checked before the email, so only the first missing field is
            // reported.
            if (string.IsNullOrEmpty(this.txtOrderId.Text))
            {
                //请输入订单编号！“
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("OrderStatusDetails", "IDS_ErrorMessage_NoOrderId"), false);
            }
            else if (string.IsNullOrEmpty(this.txtEmail.Text))
            {
                //请输入邮箱！
                this.ShowMessage((string)HttpContext.GetGlobalResourceObject("OrderStatusDetails", "IDS_ErrorMessage_NoEmail"), false);
            }
            else
            {
                // The pay button is hidden before the lookup so that a failed or non-payable
                // result never leaves it showing from an earlier search.
                this.btnPayment.Visible = false;
                // The order number is HTML-encoded before lookup, while the email is compared
                // unchanged with an ordinal, case-sensitive string comparison.
                Lanvoza.Common.OrderInfo orderInfo = Lanvoza.Common.Order.GetOrderInfo(Lanvoza.SystemServices.HiContext.Current.Context.Server.HtmlEncode(this.txtOrderId.Text));
                // A missing order and a wrong email give the same message, so the reply does not
                // say which input was wrong.
                if (orderInfo == null || orderInfo.EmailAddress != this.txtEmail.Text)
                {
                    this.reset();
                    //您输入的订单编号和邮箱有误！
                    this.ShowMessage((string)HttpContext.GetGlobalResourceObject("OrderStatusDetails", "IDS_ErrorMessage_NoOrder"), false);
                }
                else
                {
                    // The status string is parsed into the OrderStatus enum by name or numeric
                    // value; Enum.Parse throws ArgumentException if the string matches neither.
                    Lanvoza.Common.OrderStatus status = (Lanvoza.Common.OrderStatus)Enum.Parse(typeof(Lanvoza.Common.OrderStatus), Lanvoza.Common.Order.GetCurrentOrderStatu(Lanvoza.SystemServices.HiContext.Current.Context.Server.HtmlEncode(this.txtOrderId.Text)));
                    // The raw status code is shown by default; the one case below replaces it with
                    // resource text.
                    this.litstatus.StatusCode = orderInfo.StatusCode;
                    if(status == OrderStatus.WAIT_SELLER_CONFIRM_TRADE)
                    {
                        // For WAIT_SELLER_CONFIRM_TRADE the status code is cleared so that only
                        // the "waiting for seller" text appears.
                        this.litstatus.StatusCode = string.Empty;
                         //"等待卖家确认"
                        this.litstatus.Text =(string)HttpContext.GetGlobalResourceObject("OrderStatusDetails", "IDS_MessagePay_WaitConfirmGoods");
                    }
                    // litOrderId keeps the entered number, which btnPayment_Click later reads to
                    // build the payment URL.
                    this.litOrderId.Text = this.txtOrderId.Text;
                    this.litAmount.Money = orderInfo.GetTotal();
                    this.litDate.Time = orderInfo.OrderDate;
                    this.tablerOrderStatus.Visible = true;
                    //只有在未付款状态下才显示付款按钮
                    if (status == OrderStatus.WAIT_BUYER_PAY)
                    {
                        this.btnPayment.Visible = true;
                    }
                }
            }
        }
        private void btnPayment_Click(object sender, EventArgs e)
        {
            // The order number shown in litOrderId becomes the single argument of the
            // "sendPayment" URL.
            this.Page.Response.Redirect(Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("sendPayment", new object[] { this.litOrderId.Text }));
        }

        /// <summary>
        /// Returns the result area to its first-load state: fields empty, row and pay button
        /// hidden.
        /// </summary>
        private void reset()
        {
            this.litstatus.Text = string.Empty;
            this.litOrderId.Text = string.Empty;
            // The amount is cleared through Text, though a lookup fills it through Money, and the
            // date is cleared by setting Time to null.
            this.litAmount.Text = string.Empty;
            this.litDate.Time = null;
            this.tablerOrderStatus.Visible = false;
            this.btnPayment.Visible = false;
        }
    }
}
