/*
 * Confirms an agent's account top-up and hands it to a payment gateway. The payment mode id and
 * the amount are read from the modeId and blance query values on every use, and they default to 0
 * when missing or unparseable. On first load the page sends the user back to the top-up page when
 * either value is 0. Otherwise it shows the mode's logo and name, the amount, and the user name
 * with the agent rank. Confirming records a top-up request. Only when that request gets a positive
 * id does the page build a payment request from the mode's payee data, the return URL and the
 * trade data, and send it.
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
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class AgentRechargeConfirm : AgentTemplatedWebControl
    {
        private Common_Advance_InpourUserName litUserName;
        private Common_Advance_InpourPayMentModeIamge imgPayment;
        private Common_Advance_InpourAmontShow lblBlance;
        private Common_Advance_InpourPayMentModeName lblPaymentName;
        private IButton btnConfirm;

        protected override void OnInit(EventArgs e)
        {
            // A SkinName given on the control replaces the default agent top-up skin. It has to be
            // in place before base.OnInit runs.
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Agent/Skin-AgentRechargeConfirm.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.litUserName = (Common_Advance_InpourUserName)this.FindControl("lit_Common_Advance_InpourUserName");
            this.imgPayment = (Common_Advance_InpourPayMentModeIamge)this.FindControl("img_Common_Advance_InpourPayMentModeIamge");
            this.lblPaymentName = (Common_Advance_InpourPayMentModeName)this.FindControl("img_Common_Advance_InpourPayMentModeName");
            this.lblBlance = (Common_Advance_InpourAmontShow)this.FindControl("lit_Common_Advance_InpourAmontShow");
            this.btnConfirm = ButtonManager.Create(this.FindControl("btn_Common_Advance_InpourConfirmButton"));
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("RechargeConfirm", "IDS_PageTitle"), HiContext.Current.Context);
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            if (!base.Page.IsPostBack)
            {
                // A mode id of 0 or an amount of 0 sends the user back to the top-up page. For
                // example, ?modeId=3&blance=abc parses the amount to 0. Redirect with one argument
                // ends the response, so nothing later in this request runs.
                if ((this.PaymentModeId == 0) || (this.GetBalance == 0M))
                {
                    HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentReCharge"));
                }
                else
                {
                    PaymentModeInfo paymentMode = Lanvoza.Common.Order.GetPaymentMode(this.PaymentModeId);
                    if (paymentMode != null)
                    {
                        // Each display control is optional in the skin and is filled only when
                        // present. An unknown mode leaves all three controls empty.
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
                    UserAgent userAgent = Users.GetUserAgent(HiContext.Current.User.UserId, false);
                    // The agent's rank is turned into a string and back into an int through
                    // SafeInt, which yields 0 when the text doesn't parse. The rank's display name
                    // is then looked up.
                    AgentialRankInfo agentialRank = Lanvoza.Common.Member.GetAgentialRank(Globals.SafeInt(userAgent.AgentRank.ToString(), 0));
                    this.litUserName.Text = HiContext.Current.User.Username + "(" + agentialRank.Name.ToString() + ")";
                }
            }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            PayConfiguration config = PayConfiguration.GetConfig();
            PaymentModeInfo paymentMode = Lanvoza.Common.Order.GetPaymentMode(this.PaymentModeId);
            // The provider is looked up by the mode's gateway name. If it is missing or not a
            // GatewayProvider, the click does nothing and no message is shown.
            GatewayProvider provider = config.Providers[paymentMode.Gateway] as GatewayProvider;
            if (provider != null)
            {
                InpourRequestInfo inpourRequest = new InpourRequestInfo();
                // The trade time is stored in UTC and reused as the trade's date in GetTrade.
                inpourRequest.TradeDate = DateTime.UtcNow;
                inpourRequest.InpourBlance = this.GetBalance;
                inpourRequest.UserId = HiContext.Current.User.UserId;
                inpourRequest.PaymentGateway = paymentMode.Gateway;
                // The verify code is a hash of the amount written with the invariant culture. An
                // amount of 100.5 is therefore always hashed as the text 100.5, whatever the
                // server's culture.
                inpourRequest.VerifyCode = Cryptographer.CreateHash(this.GetBalance.ToString(CultureInfo.InvariantCulture));
                // AddInpourBalance returns the new request's id. An id of 0 or less sends nothing
                // to the gateway.
                inpourRequest.InpourId = UserControlPanel.AddInpourBalance(inpourRequest);
                if (inpourRequest.InpourId > 0L)
                {
                    PaymentRequest paymentRequest = PaymentRequest.Instance(provider.RequestType, this.GetPayee(paymentMode), this.Gateway, this.GetTrade(inpourRequest));
                    paymentRequest.SendRequest();
                }
            }
        }

        private PayeeInfo GetPayee(PaymentModeInfo paymentMode)
        {
            PayeeInfo info = new PayeeInfo();
            // Copies the payment mode's account and key fields onto the payee, one to one.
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
            // The top-up id serves as order id, subject and body, so id 42 becomes "42" in all
            // three. The buyer email is the signed-in user's email.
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

        private GatewayInfo Gateway
        {
            get
            {
                // A new GatewayInfo is built on each read, holding only the full return URL.
                GatewayInfo info = new GatewayInfo();
                info.Returnurl = Globals.FullPath(Globals.GetSiteUrls().UrlData.FormatUrl("InpourReturn_url"));
                return info;
            }
        }

        private int PaymentModeId
        {
            get
            {
                // Read anew from the query string on each use. A missing or non-numeric value
                // gives 0.
                return Globals.SafeInt(base.Page.Request.QueryString["modeId"], 0);
            }
        }

        private decimal GetBalance
        {
            get
            {
                // Read anew from the query string on each use. A missing or unparseable value
                // gives 0, which the first load treats as no amount.
                return Globals.SafeDecimal(base.Page.Request.QueryString["blance"], 0M);
            }
        }
    }
}
