/*
 * Handles the return from a payment gateway after a balance top-up. AttachChildControls merges the
 * posted form and query string into one collection, reads the order id from it, and loads the
 * matching top-up request and its payment mode. It copies the stored account settings into a
 * payee, builds a notify object for the gateway provider's notify type, subscribes three handlers
 * and calls VerifyNotify. The handlers record a balance entry on payment, delete the request on
 * cancel, or show a fixed text when verification fails. The order id and parameters are fields so
 * the handlers can reuse them.
 */
using Lanvoza.SystemServices.Configuration;
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Resources;
using System.Web;
using Lanvoza.API.Payment;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Validator;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    [System.Web.UI.ParseChildren(true)]
    public class InpourReturn_url : TemplatedWebControl
    {
        /// <summary>
        /// Set in AttachChildControls from the gateway parameters; the paid and cancel handlers
        /// read it again.
        /// </summary>
        long orderId;
        System.Web.UI.WebControls.Literal litMessage;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-InpourReturn.ascx";

            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            litMessage = (System.Web.UI.WebControls.Literal)this.FindControl("litMessage");

            PayConfiguration cfg = PayConfiguration.GetConfig();

            // Form values are added first, then query values. A key present in both ends up with
            // both values under one entry.
            this.parameters.Add(Page.Request.Form);
            this.parameters.Add(Page.Request.QueryString);
            // long.Parse throws if the id taken from the parameters is not a whole number.
            orderId = long.Parse(Lanvoza.API.Payment.GatewayHelper.GetOrderId(this.parameters), CultureInfo.InvariantCulture);
            Lanvoza.Common.InpourRequestInfo inpour = UserControlPanel.GetInpouRequest(orderId);

            // Each missing lookup sets a resource message and returns before any gateway check is
            // made.
            if (inpour == null)
            {
                litMessage.Text = (string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_GetInpour_Null");
                return;
            }

            PaymentModeInfo payment = Order.GetPaymentMode(inpour.PaymentGateway);
            if (payment == null)
            {
                litMessage.Text = (string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_GetPaymode_Null");
                return;
            }

            // SecretKey is mapped to PrimaryKey and MerchantCode to SellerAccount; the other
            // settings keep their names.
            PayeeInfo payee = new PayeeInfo();
            payee.EmailAddress = payment.EmailAddress;
            payee.Partner = payment.Partner;
            payee.Password = payment.Password;
            payee.PrimaryKey = payment.SecretKey;
            payee.SecondKey = payment.SecondKey;
            payee.SellerAccount = payment.MerchantCode;
            GatewayProvider provider = cfg.Providers[payment.Gateway] as GatewayProvider;

            NotifyQuery notify = NotifyQuery.Instance(provider.NotifyType, payee, this.parameters);
            // Handlers are attached before VerifyNotify is called, so they are in place for any
            // event it raises.
            notify.CancelPay += notify_CancelPay;
            notify.PaidToMerchant += notify_PaidToMerchant;
            notify.NotifyVerifyFaild += notify_NotifyVerifyFaild;

            notify.VerifyNotify(12000);
        }

        private void notify_PaidToMerchant(object sender, NotifyEventArgs e)
        {
            try
            {
                System.DateTime time = System.DateTime.UtcNow;
                TradeTypes tradeType = TradeTypes.InPour;
                
                // Reloads the request by order id instead of reusing the one read in
                // AttachChildControls. If InpourBlance has no value, the decimal cast below
                // throws, and the catch shows the failed message.
                InpourRequestInfo inpour= UserControlPanel.GetInpouRequest(orderId);
                decimal? amount = inpour.InpourBlance;
                AccountSummaryInfo summanyInfo = UserControlPanel.GetAccountSummary(inpour.UserId);
                // The new balance is the current account amount plus the top-up: for example, 100
                // plus 50 gives 150. The remark is a hash of that balance written in invariant
                // culture.
                decimal balance = summanyInfo.AccountAmount+(decimal)amount;
                string remark = Lanvoza.SystemServices.Cryptographer.CreateHash(balance.ToString(CultureInfo.InvariantCulture));
                BalanceDetailsInfo detail = new BalanceDetailsInfo(inpour.InpourId, inpour.UserId, time, tradeType, amount, null, balance, null, null, null, remark);
                // The success text is shown only when the entry is added. It reads the summary
                // again after the insert to show the top-up, the account amount and the usable
                // balance.
                if (UserControlPanel.AddBalanceDetail(detail))
                {
                    AccountSummaryInfo accountSummary = UserControlPanel.GetAccountSummary(inpour.UserId);
                    litMessage.Text = string.Format((string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_Inpour_Success"), Formatter.FormatMoney(CurrencyManager.ScaleMoney(inpour.InpourBlance)), Formatter.FormatMoney(CurrencyManager.ScaleMoney(accountSummary.AccountAmount)), Formatter.FormatMoney(CurrencyManager.ScaleMoney(accountSummary.UseableBalance)));
                }
            }
            catch
            {
                // Any error shows the failed message and is then rethrown to the caller.
                litMessage.Text = (string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_Inpour_Failed");
                throw;
            }
        }

        private void notify_CancelPay(object sender, NotifyEventArgs e)
        {
            // Deletes the pending request for this order. Only a failed delete sets a message.
            if (UserControlPanel.DeleteInpourBalance(orderId))
            {
                Lanvoza.SystemServices.User currentUser = Lanvoza.SystemServices.HiContext.Current.User;
                Member.GetAccountSummary(currentUser.UserId);
            }
            else
                litMessage.Text = (string)HttpContext.GetGlobalResourceObject("PaymentReturn", "IDS_Inpour_Failed");
        }

        private void notify_NotifyVerifyFaild(object sender, NotifyEventArgs e)
        {
            // Sets a fixed literal text rather than a resource string.
            litMessage.Text = "支付接口返回数据验证失败，操作已经终止";
        }

        /// <summary>
        /// Created along with the control, so AttachChildControls can add both collections to it.
        /// </summary>
        NameValueCollection parameters = new NameValueCollection();
    }
}
