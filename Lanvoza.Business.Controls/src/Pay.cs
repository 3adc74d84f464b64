/*
 * Lets the signed-in buyer pay for the order named by the OrderId query string, after checking the
 * buyer's trade password. On first load, AttachChildControls finds the skin's controls and loads
 * the order. It shows the order's id, its total and the user's usable balance, and hides the pay
 * button when the order's status does not allow payment. On postback, btnRefer_Click reads the id
 * through the OrderId property and checks the status again. It then validates the password and
 * pays through UserControlPanel.PayForOrder, raising the paid event, and for point orders also
 * sends, confirms and finishes the order. It ends with a redirect to a success or failure page.
 */
using System;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Globals = Lanvoza.SystemServices.Globals;

namespace Lanvoza.Business.Controls
{
    [ParseChildren(true)]
    public class Pay : UserTemplatedWebControl
    {
        /// <summary>
        /// Filled from the skin in AttachChildControls; each is null when the skin has no control
        /// with that id, so the display fields are null-checked before use.
        /// </summary>
        Label lblOrderId;
        FormatedMoneyLabel lblOrderAmount;
        Common_Advance_UsableBalance litUseableBalance;
        TextBox txtPassword;
        IButton btnRefer;

        protected override void OnInit(EventArgs e)
        {
            // A SkinName set on the control replaces the default pay skin under User/.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-Pay.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            lblOrderId = (Label)this.FindControl("lblOrderId");
            lblOrderAmount = (FormatedMoneyLabel)this.FindControl("lblOrderAmount");
            txtPassword = (TextBox)this.FindControl("txtPassword");
            btnRefer = ButtonManager.Create(this.FindControl("btnRefer"));
            litUseableBalance = (Common_Advance_UsableBalance)this.FindControl("lit_Common_Advance_UsableBalance");
            PageTitle.AddSiteNameTitle(HttpContext.GetGlobalResourceObject("Pay", "IDS_PageTitle") as string, HiContext.Current.Context);
            // The Click handler is attached on every request, postbacks included, because the
            // event is raised during postback processing and needs the handler in place.
            if (btnRefer != null)
            {
                btnRefer.Click += new EventHandler(btnRefer_Click);
            }
            // The order is loaded and shown only on the first request; on postback the labels keep
            // the values already rendered.
            if (!Page.IsPostBack)
            {
                // A missing OrderId stops the page with ResourceNotFoundException rather than
                // showing an empty form.
                if (Page.Request.QueryString["OrderId"] == null)
                {
                    throw new ResourceNotFoundException(HttpContext.GetGlobalResourceObject("Pay", "IDS_Order_NotFound") as string);
                }
                string orderId = Page.Request.QueryString["OrderId"].ToString();
                OrderInfo order = Order.GetOrderInfo(orderId);
                if (order == null)
                {
                    throw new ResourceNotFoundException(string.Format(HttpContext.GetGlobalResourceObject("Pay", "IDS_Order_NUll") as string, orderId));
                }
                // The status comes back as a string and is parsed by name into OrderStatus, so a
                // string that matches no member makes Enum.Parse throw.
                string statu = Order.GetCurrentOrderStatu(this.OrderId);
                // When payment is not allowed, the order is still displayed, but the message is
                // shown and the pay button is hidden.
                if (!(StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), statu), OrderActions.PAYMENT)))
                {
                    ShowMessage(HttpContext.GetGlobalResourceObject("Pay", "IDS_Massage_OrderStatu_Error") as string, false);
                    btnRefer.Visible = false;
                }
                if (lblOrderAmount != null)
                {
                    lblOrderAmount.Money = order.GetTotal();
                }
                if (lblOrderId != null)
                {
                    lblOrderId.Text = orderId;
                }
                if (litUseableBalance != null)
                {
                    AccountSummaryInfo accountSummary = null;
                    accountSummary = UserControlPanel.GetAccountSummary(HiContext.Current.User.UserId);
                    litUseableBalance.Balance = accountSummary.UseableBalance;
                }
            }
        }

        private void btnRefer_Click(object sender, System.EventArgs e)
        {
            // Status is checked again at click time because the order may have changed after the
            // page was loaded while payment was still allowed.
            string statu = Order.GetCurrentOrderStatu(this.OrderId);
            if (!(StatusToActionMapper.IsAllowBuyerAction((OrderStatus)Enum.Parse(typeof(OrderStatus), statu), OrderActions.PAYMENT)))
            {
                ShowMessage(HttpContext.GetGlobalResourceObject("Pay", "IDS_Massage_OrderStatu_Error") as string, false);
                return;
            }
            OrderInfo order = Order.GetOrderInfo(this.OrderId);
            if (order == null)
            {
                throw new ResourceNotFoundException();
            }
            // The typed password is set on the loaded user object and ValidTradePassword judges
            // that object; a wrong password only shows a message and keeps the user on the page.
            User member = Users.GetUser(HiContext.Current.User.UserId, false);
            member.TradePassword = txtPassword.Text;
            if (Users.ValidTradePassword(member))
            {
                if (UserControlPanel.PayForOrder(order))
                {
                    // OrderPaid is raised only after PayForOrder reports success.
                    HiEvents.OrderPaid(OrderId, order);
                    // Point orders are shipped and confirmed by the buyer's own id right away, so
                    // the whole order finishes in this one request and OrderFinished follows
                    // OrderPaid.
                    if (order.OrderType == OrderType.PointOrder)
                    {
                        UserControlPanel.SendGoods(this.OrderId, member.UserId, member.Username);
                        UserControlPanel.ConfirmGoods(this.OrderId, member.UserId, member.Username);
                        HiEvents.OrderFinished(OrderId, order);

                        btnRefer.Visible = false;
                    }
                    btnRefer.Visible = false;

                    // Redirect with false does not end the response at once; the target page gets
                    // the success text with the order id, a second text and a link to the user's
                    // order list.
                    this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ReferOk", string.Format(HttpContext.GetGlobalResourceObject("Pay", "IDS_Message_Success") as string, order.OrderId)
                        , HttpContext.GetGlobalResourceObject("Pay", "IDS_Message_Success_bak") as string
                        , Globals.GetSiteUrls().UrlData.FormatUrl("user_UserOrders")), false);

                }
                else
                {
                    // On a failed payment the failure page gets the message with the order id and
                    // a second text, but no return link.
                    this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ReferFalse", string.Format(HttpContext.GetGlobalResourceObject("Pay", "IDS_Message_NoSuccess") as string, order.OrderId)
                        , HttpContext.GetGlobalResourceObject("Pay", "IDS_Message_NoSuccess_bak") as string), false);
                }
            }
            else
            {
                ShowMessage(HttpContext.GetGlobalResourceObject("Pay", "IDS_Massage_Password_Error") as string, false);
            }
        }
        /// <summary>
        /// Read from the query string on every access, so it throws ResourceNotFoundException
        /// whenever OrderId is absent, including on postback.
        /// </summary>
        public string OrderId
        {
            get
            {
                if (Page.Request.QueryString["OrderId"] == null)
                {
                    throw new ResourceNotFoundException();
                }
                return this.Page.Request.QueryString["OrderId"].ToString();
            }
        }
    }
}
