/*
 * Confirms a balance top-up and passes the user on to a payment gateway. The amount (query key
 * "blance") and the payment mode id (query key "modeId") are read again from the query string
 * every time they are used. On first load they fill the confirmation display. On the click they
 * drive the rest: the payment mode's Gateway name selects a provider from PayConfiguration, an
 * inpour record is saved through UserControlPanel.AddInpourBalance, and only a positive returned
 * id leads to a PaymentRequest being built from the mode's payee data, the return URL and the
 * saved trade, and then sent.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.API.Payment;
    using Lanvoza.Common;
    using Lanvoza.SystemServices.Configuration;
    using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;

    [ParseChildren(true)]
    public class RechargeConfirm : UserTemplatedWebControl
    {
        private Common_Advance_InpourAmontShow lblBlance;
        private Common_Advance_InpourPayMentModeName lblPaymentName;
        private Common_Advance_InpourUserName litUserName;
        private Common_Advance_InpourPayMentModeIamge imgPayment;
        private IButton btnConfirm;

        protected override void AttachChildControls()
        {
            this.litUserName = (Common_Advance_InpourUserName) this.FindControl("lit_Common_Advance_InpourUserName");
            this.lblPaymentName = (Common_Advance_InpourPayMentModeName) this.FindControl("img_Common_Advance_InpourPayMentModeName");
            this.imgPayment = (Common_Advance_InpourPayMentModeIamge) this.FindControl("img_Common_Advance_InpourPayMentModeIamge");
            this.lblBlance = (Common_Advance_InpourAmontShow) this.FindControl("lit_Common_Advance_InpourAmontShow");
            this.btnConfirm = ButtonManager.Create(this.FindControl("btn_Common_Advance_InpourConfirmButton"));
            PageTitle.AddSiteNameTitle(HttpContext.GetGlobalResourceObject("RechargeConfirm", "IDS_PageTitle") as string, HiContext.Current.Context);
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            if (!base.Page.IsPostBack)
            {
                // Both properties fall back to 0, so a missing or unparseable modeId or blance
                // sends the user back to the top-up request page. For example,
                // "?modeId=3&blance=100" is displayed, while "?modeId=3" is redirected.
                if ((this.PaymentModeId == 0) || (this.GetBalance == 0M))
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_InpourRequest"));
                }
                else
                {
                    PaymentModeInfo paymentMode = Order.GetPaymentMode(this.PaymentModeId);
                    if (this.litUserName != null)
                    {
                        this.litUserName.Text = HiContext.Current.User.Username;
                    }
                    // An unknown payment mode leaves the logo, the name and the amount all empty,
                    // because the amount is set inside this block too.
                    if (paymentMode != null)
                    {
                        if (this.imgPayment != null)
                        {
                            this.imgPayment.ImageUrl = paymentMode.Logo;
                        }
                        if (this.lblPaymentName != null)
                        {
                            this.lblPaymentName.Text = paymentMode.Name;
                        }
                        if (this.lblBlance != null)
                        {
                            this.lblBlance.Balance = this.GetBalance;
                        }
                    }
                }
            }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            PayConfiguration config = PayConfiguration.GetConfig();
            PaymentModeInfo paymentMode = Order.GetPaymentMode(this.PaymentModeId);
            // The provider is looked up by the mode's Gateway name. If the entry is not a
            // GatewayProvider, the click does nothing.
            GatewayProvider provider = config.Providers[paymentMode.Gateway] as GatewayProvider;
            if (provider != null)
            {
                InpourRequestInfo inpourRequest = new InpourRequestInfo();
                // This is UTC time, and GetTrade reuses it as the trade date sent to the gateway.
                inpourRequest.TradeDate = DateTime.UtcNow;
                inpourRequest.InpourBlance = this.GetBalance;
                inpourRequest.UserId = HiContext.Current.User.UserId;
                inpourRequest.PaymentGateway = paymentMode.Gateway;
                // The amount is formatted with the invariant culture before hashing, so 100.5
                // always becomes "100.5" whatever the server culture, and the hash input stays the
                // same.
                inpourRequest.VerifyCode = Cryptographer.CreateHash(this.GetBalance.ToString(CultureInfo.InvariantCulture));
                // The store returns the new record's id. Zero or less counts as failure, and no
                // gateway request is sent.
                inpourRequest.InpourId = UserControlPanel.AddInpourBalance(inpourRequest);
                if (inpourRequest.InpourId > 0L)
                {
                    // provider.RequestType chooses which concrete request PaymentRequest.Instance
                    // builds; Gateway supplies the absolute return URL.
                    PaymentRequest request = PaymentRequest.Instance(provider.RequestType, this.GePayee(paymentMode), this.Gateway, this.GetTrade(inpourRequest));
                    request.SendRequest();
                }
            }
        }

        private PayeeInfo GePayee(PaymentModeInfo paymentMode)
        {
            // Copies the merchant credentials of the payment mode one-to-one into the payee the
            // gateway request needs.
            PayeeInfo info = new PayeeInfo();
            info.EmailAddress = paymentMode.EmailAddress;
            info.Partner = paymentMode.Partner;
            info.Password = paymentMode.Password;
            info.PrimaryKey = paymentMode.SecretKey;
            info.SecondKey = paymentMode.SecondKey;
            info.SellerAccount = paymentMode.MerchantCode;
            return info;
        }

        private TradeInfo GetTrade(InpourRequestInfo inpourRequest)
        {
            // Builds the trade from the saved inpour record. Its id, as invariant text (57 gives
            // "57"), is used as the order id, subject and body, and the amount becomes TotalMoney.
            TradeInfo info = new TradeInfo();
            info.BuyerEmailAddress = HiContext.Current.User.Email;
            info.Date = inpourRequest.TradeDate;
            info.OrderId = inpourRequest.InpourId.ToString(CultureInfo.InvariantCulture);
            info.Showurl = Globals.FullPath(Globals.GetSiteUrls().Home);
            info.Subject = info.OrderId;
            info.Body = info.OrderId;
            info.TotalMoney = inpourRequest.InpourBlance;
            return info;
        }

        protected override void OnInit(EventArgs e)
        {
            // The default skin is used unless SkinName is set; it must be chosen before
            // base.OnInit.
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "User/Skin-RechargeConfirm.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        private GatewayInfo Gateway
        {
            get
            {
                // A new instance is built on each access, holding the absolute URL of the
                // InpourReturn_url route.
                return new GatewayInfo { Returnurl = Globals.FullPath(Globals.GetSiteUrls().UrlData.FormatUrl("InpourReturn_url")) };
            }
        }

        private decimal GetBalance
        {
            get
            {
                // Read from the query string on every access. A value such as "abc" gives the 0
                // default.
                return Globals.SafeDecimal(base.Page.Request.QueryString["blance"], 0M);
            }
        }

        private int PaymentModeId
        {
            get
            {
                // Read from the query string on every access; 0 when absent or not a number.
                return Globals.SafeInt(base.Page.Request.QueryString["modeId"], 0);
            }
        }
    }
}
