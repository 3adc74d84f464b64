/*
 * Lets a signed-in member request a withdrawal from their balance. It validates the request,
 * checks the trade password and passes the pending request to a confirmation page. OnInit chooses
 * the skin file, and AttachChildControls binds the skin's controls by ID, wires the button and, on
 * the first load, sends anonymous or manager users to login and shows the username and usable
 * balance. The click handler checks the merchant code and the amount against the site minimum and
 * the shown balance. It then builds a WaitReview request, stores it through
 * BalanceDrawRequestCookie and redirects to the confirm URL.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;

    [ParseChildren(true)]
    public class RequestBalanceDraw : UserTemplatedWebControl
    {
        private Lanvoza.Web.Controls.IButton btnDrawNext;
        private Common_Advance_AddRequestAmount lblBanlance;
        private Common_Advance_AddRequestUserName litUserName;
        private Common_Advance_AddRequestCode txtMerchantCodeHead;
        private Common_Advance_AddRequestDrawAmount txtDrawBanlance;
        private Common_Advance_AddRequestTradePassword txtPassWord;
        private Common_Advance_AddRequestRemark txtRemark;

        private void btnDrawNext_Click(object sender, EventArgs e)
        {
            Lanvoza.SystemServices.User user = HiContext.Current.User;
            BalanceDrawRequestInfo balanceDrawRequestInfo = new BalanceDrawRequestInfo();
            // Parsed once here for the range checks; the same text is parsed again when the
            // request is filled in.
            decimal drawAmount = Globals.SafeDecimal(this.txtDrawBanlance.Text.Trim(), 0M);
            if (string.IsNullOrEmpty(this.txtMerchantCodeHead.Text.Trim()))
            {
                this.ShowMessage((string) HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_ErrorMessage_MerchantCodeHead_Fail"), false);
            }
            else if (drawAmount < HiContext.Current.SiteSettings.MinDrawMoney)
            {
                this.ShowMessage(string.Format((string) HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_ErrorMessage_Balance_Fail"), HiContext.Current.SiteSettings.MinDrawMoney), false);
            }
            else if (drawAmount > this.lblBanlance.Balance)
            {
                this.ShowMessage((string) HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_ErrorMessage_BalanceRequest_Fail"), false);
            }
            else if (drawAmount <= 0M)
            {
                this.ShowMessage(string.Format((string) HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_ErrorMessage_Balance_No"), HiContext.Current.SiteSettings.MinDrawMoney), false);
            }
            else
            {
                balanceDrawRequestInfo.Amount = Globals.SafeDecimal(this.txtDrawBanlance.Text.Trim(), 0M);
                balanceDrawRequestInfo.Applicant = user.UserId;
                // The merchant code and the remark are HTML-encoded before they are stored in the
                // request.
                balanceDrawRequestInfo.MerchantCode = Globals.HtmlEncode(this.txtMerchantCodeHead.Text.Trim());
                balanceDrawRequestInfo.RequestStatus = BalanceDrawRequestStatus.WaitReview;
                balanceDrawRequestInfo.RequestTime = DateTime.UtcNow;
                balanceDrawRequestInfo.Remark = Globals.HtmlEncode(this.txtRemark.Text.Trim());
                // The hashed text keeps the decimal's scale as typed: an entry of 100.5 hashes
                // "100.5" while 100.50 hashes "100.50". Invariant culture keeps the separator a
                // dot whatever the request culture is.
                balanceDrawRequestInfo.VerifyCode = Lanvoza.SystemServices.Cryptographer.CreateHash(balanceDrawRequestInfo.Amount.ToString(CultureInfo.InvariantCulture));
                // The request object already exists, but nothing is stored unless a password was
                // entered and it validates.
                if (string.IsNullOrEmpty(this.txtPassWord.Text))
                {
                    this.ShowMessage((string) HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_ErrorMessage_PassWord_NotNull"), false);
                }
                else
                {
                    // ValidTradePassword checks the password set on the user object, so it has to
                    // be assigned first.
                    user.TradePassword = this.txtPassWord.Text;
                    if (Users.ValidTradePassword(user))
                    {
                        BalanceDrawRequestCookie.SetBalanceDrawRequest(balanceDrawRequestInfo);
                        // Redirect with no endResponse argument ends the response, so the password
                        // clearing below runs only after a failed check.
                        HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_RequestBalanceDrawConfirm"));
                    }
                    else
                    {
                        this.ShowMessage((string) HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_ErrorMessage_PassWord_Fail"), false);
                    }
                    this.txtPassWord.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// FindControl returns null for an ID that is missing from the skin, and the handlers would
        /// later dereference that field.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.litUserName = (Common_Advance_AddRequestUserName) this.FindControl("lit_Common_Advance_AddRequestUserName");
            this.lblBanlance = (Common_Advance_AddRequestAmount) this.FindControl("lit_Common_Advance_AddRequestAmount");
            this.txtMerchantCodeHead = (Common_Advance_AddRequestCode) this.FindControl("txt_Common_Advance_AddRequestCode");
            this.txtDrawBanlance = (Common_Advance_AddRequestDrawAmount) this.FindControl("txt_Common_Advance_AddRequestDrawAmount");
            this.txtPassWord = (Common_Advance_AddRequestTradePassword) this.FindControl("txt_Common_Advance_AddRequestTradePassword");
            this.txtRemark = (Common_Advance_AddRequestRemark) this.FindControl("txt_Common_Advance_AddRequestRemark");
            this.btnDrawNext = ButtonManager.Create(this.FindControl("btn_Common_Advance_AddRequestNextButton"));
            this.btnDrawNext.Click += new EventHandler(this.btnDrawNext_Click);
            PageTitle.AddSiteNameTitle((string) HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_PageTitle"), HiContext.Current.Context);
            if (!base.Page.IsPostBack)
            {
                // Passing RawUrl lets the login page return here, and endResponse true stops
                // further processing of this page.
                if (HiContext.Current.User.IsAnonymous || HiContext.Current.User.IsManager)
                {
                    HttpResponse response = base.Page.Response;
                    SiteUrlsData data = Globals.GetSiteUrls().UrlData;
                    object[] values = new object[] { base.Page.Request.RawUrl };
                    response.Redirect(data.FormatUrl("login", values), true);
                }
                this.litUserName.Text = HiContext.Current.User.Username;
                AccountSummaryInfo accountSummary = UserControlPanel.GetAccountSummary(HiContext.Current.User.UserId);
                this.lblBanlance.Balance = accountSummary.UseableBalance;
            }
        }

        /// <summary>
        /// A non-null SkinName replaces the default skin path, and it is assigned before
        /// base.OnInit runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "User/Skin-RequestBalanceDraw.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
    }
}
