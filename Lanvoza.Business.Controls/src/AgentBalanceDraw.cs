/*
 * Lets a logged-in agent request a withdrawal from their usable balance. The first load shows the
 * user name and usable balance. The next-button handler then checks the merchant code, checks the
 * amount against the site minimum and the shown balance, and finally checks the trade password.
 * When all checks pass, it hands the built request to BalanceDrawRequestCookie and redirects to
 * the confirm page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;

using System.Globalization;

namespace Lanvoza.Business.Controls
{
   [ParseChildren(true)]
    public class AgentBalanceDraw : AgentTemplatedWebControl
    {
        /// <summary>
        /// Skin controls found by ID in AttachChildControls; lblBanlance also carries the usable
        /// balance that the click handler compares the amount against.
        /// </summary>
        private Common_Advance_AddRequestUserName litUserName;
        private Common_Advance_AddRequestAmount lblBanlance;
        private Common_Advance_AddRequestCode txtMerchantCodeHead;
        private Common_Advance_AddRequestDrawAmount txtDrawBanlance;
        private Common_Advance_AddRequestTradePassword txtPassWord;
        private Common_Advance_AddRequestRemark txtRemark;
        private IButton btnDrawNext;

        protected override void OnInit(EventArgs e)
        {
            // A skin named on the control overrides the default agent skin path, and the choice is
            // made before base.OnInit runs.
            if (base.SkinName == null)
                this.ExternalSkinFileName = "Agent/Skin-AgentBalanceDraw.ascx";
            else
                this.ExternalSkinFileName = this.SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Each cast assumes the skin holds a control of exactly that type under that ID. A
            // control of another type makes the cast throw, and a missing one leaves the field
            // null.
            this.litUserName = (Common_Advance_AddRequestUserName)this.FindControl("lit_Common_Advance_AddRequestUserName");
            this.lblBanlance = (Common_Advance_AddRequestAmount)this.FindControl("lit_Common_Advance_AddRequestAmount");
            this.txtMerchantCodeHead = (Common_Advance_AddRequestCode)this.FindControl("txt_Common_Advance_AddRequestCode");
            this.txtDrawBanlance = (Common_Advance_AddRequestDrawAmount)this.FindControl("txt_Common_Advance_AddRequestDrawAmount");
            this.txtPassWord = (Common_Advance_AddRequestTradePassword)this.FindControl("txt_Common_Advance_AddRequestTradePassword");
            this.txtRemark = (Common_Advance_AddRequestRemark)this.FindControl("txt_Common_Advance_AddRequestRemark");
            this.btnDrawNext = ButtonManager.Create(this.FindControl("btn_Common_Advance_AddRequestNextButton"));
            // The handler is attached on every request, postbacks included, so the click raised by
            // the button's postback reaches btnDrawNext_Click.
            this.btnDrawNext.Click += new EventHandler(this.btnDrawNext_Click);
            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_PageTitle"), HiContext.Current.Context);
            // Name and balance are filled only on the first load. On postback the click handler
            // compares against whatever Balance the amount control holds, since it is not reloaded
            // here.
            if (!Page.IsPostBack)
            {
                this.litUserName.Text = HiContext.Current.User.Username;
                AccountSummaryInfo info = UserControlPanel.GetAccountSummary(HiContext.Current.User.UserId);
                this.lblBanlance.Balance = info.UseableBalance;
            }
        }

        private void btnDrawNext_Click(object sender, EventArgs e)
        {
            Lanvoza.SystemServices.User user = HiContext.Current.User;
            BalanceDrawRequestInfo balanceDrawRequests = new BalanceDrawRequestInfo();
            // 0M is passed as the fallback for unparsable text, so "abc" becomes 0 and, with a
            // MinDrawMoney of 100, fails the minimum check below.
            decimal drawAmount = Globals.SafeDecimal(this.txtDrawBanlance.Text.Trim(), 0M);
            if (string.IsNullOrEmpty(this.txtMerchantCodeHead.Text.Trim()))
            {
                base.ShowMessage((string)HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_ErrorMessage_MerchantCodeHead_Fail"), false);
            }
            else if (drawAmount < HiContext.Current.SiteSettings.MinDrawMoney)
            {
                // The minimum is put into the resource text through string.Format, so the message
                // shows it only if the text has a {0} placeholder.
                base.ShowMessage(string.Format((string)HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_ErrorMessage_Balance_Fail"), HiContext.Current.SiteSettings.MinDrawMoney), false);
            }
            else if (drawAmount > this.lblBanlance.Balance)
            {
                base.ShowMessage((string)HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_ErrorMessage_BalanceRequest_Fail"), false);
            }
            else if (drawAmount <= 0M)
            {
                // Reached only when MinDrawMoney is 0 or below, because otherwise any amount of 0
                // or less already fails the minimum check.
                base.ShowMessage(string.Format((string)HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_ErrorMessage_Balance_No"), HiContext.Current.SiteSettings.MinDrawMoney), false);
            }
            else
            {
                balanceDrawRequests.Amount = Globals.SafeDecimal(this.txtDrawBanlance.Text.Trim(), 0M);
                balanceDrawRequests.Applicant = user.UserId;
                // Merchant code and remark are HTML-encoded before they are stored on the request.
                balanceDrawRequests.MerchantCode = Globals.HtmlEncode(this.txtMerchantCodeHead.Text.Trim());
                balanceDrawRequests.RequestStatus = BalanceDrawRequestStatus.WaitAudit;
                balanceDrawRequests.RequestTime = DateTime.UtcNow;
                balanceDrawRequests.Remark = Globals.HtmlEncode(this.txtRemark.Text.Trim());
                // The amount is written with the invariant culture, so 150.50 gives "150.50"
                // whatever the server culture. Decimal keeps the typed scale, so "150" and
                // "150.00" hash differently.
                balanceDrawRequests.VerifyCode = Cryptographer.CreateHash(balanceDrawRequests.Amount.ToString(CultureInfo.InvariantCulture));
                if (string.IsNullOrEmpty(this.txtPassWord.Text))
                {
                    base.ShowMessage((string)HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_ErrorMessage_PassWord_NotNull"), false);
                }
                else
                {
                    // The typed password is set on the current user object so that
                    // Users.ValidTradePassword can check it for that user.
                    user.TradePassword = this.txtPassWord.Text;
                    if (Users.ValidTradePassword(user))
                    {
                        BalanceDrawRequestCookie.SetBalanceDrawRequest(balanceDrawRequests);
                        // Response.Redirect with only a URL ends the response, so on success the
                        // password-clearing line below is not reached.
                        HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentBalanceDrawConfirm"));
                    }
                    else
                    {
                        base.ShowMessage((string)HttpContext.GetGlobalResourceObject("RequestBalanceDraw", "IDS_ErrorMessage_PassWord_Fail"), false);
                    }
                    // After a failed password check the box is emptied, so the password must be
                    // typed again.
                    this.txtPassWord.Text = string.Empty;
                }
            }
        }
    }
}
