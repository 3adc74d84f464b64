/*
 * Runs the first step of an agent's balance recharge request. AttachChildControls finds the skin's
 * user-name, payment-mode, amount and button controls and binds the payment modes on every
 * request. On the first request it sends anonymous users and managers to login. Other users see
 * their name with their agent rank name. The button click validates the form and, if it passes,
 * redirects to the recharge confirmation page with the chosen mode and amount.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 充值申请
    /// </summary>
    public class AgentReCharge : AgentTemplatedWebControl
    {

        private Common_Advance_InpourUserName litUserName;

        private Common_Advance_InpourPayMentMode rlPayMode;

        private Common_Advance_InpourAmont txtReChargeBalance;

        private IButton btnReCharge;


        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                // With no skin name set, the bundled agent skin is loaded; otherwise the named
                // skin replaces it.
                ExternalSkinFileName = "Agent/Skin-AgentReCharge.ascx";
            }
            else
            {
                ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }



        protected override void AttachChildControls()
        {
            this.litUserName = (Common_Advance_InpourUserName)FindControl("lit_Common_Advance_InpourUserName");

            this.rlPayMode = (Common_Advance_InpourPayMentMode)FindControl("radio_Common_Advance_InpourPayMentMode");

            this.txtReChargeBalance = (Common_Advance_InpourAmont)FindControl("txt_Common_Advance_InpourAmont");

            this.btnReCharge = ButtonManager.Create(FindControl("btn_Common_Advance_InpourButton"));

            // Bound on every request, postbacks included, so the click handler can count the
            // available payment modes.
            rlPayMode.DataBind();

            PageTitle.AddSiteNameTitle(HttpContext.GetGlobalResourceObject("RechargeRequest", "IDS_PageTitle") as string, HiContext.Current.Context);

            this.btnReCharge.Click += new EventHandler(this.btnReCharge_Click);

            if (!Page.IsPostBack)
            {
                // Passing true ends the response, so nothing below runs for these users; the
                // current raw URL is formatted into the login link.
                if (HiContext.Current.User.IsAnonymous || HiContext.Current.User.IsManager)
                {
                    Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl
                        ("login", new object[] {Page.Request.RawUrl}), true);
                }
                UserAgent userAgent = Users.GetUserAgent(HiContext.Current.User.UserId, false);
               AgentialRankInfo agentialRank = Member.GetAgentialRank(Globals.SafeInt(userAgent.AgentRank.ToString(),0));
               // Shown as the user name followed by the rank name in parentheses, e.g.
               // "agent01(Gold)".
               this.litUserName.Text =HiContext.Current.User.Username+"(" + agentialRank.Name.ToString() + ")";
            }
        }

        #region 事件
        private void btnReCharge_Click(object sender, EventArgs e)
        {
            // Checks run in order and stop at the first failure: no modes available, none chosen,
            // then a non-positive amount.
            if (rlPayMode.Items.Count == 0)
            {
                ShowMessage(HttpContext.GetGlobalResourceObject("RechargeRequest", "IDS_ErrorMessage_NoPayMode") as string, false);
                return;
            }
            if (rlPayMode.SelectedValue == null)
            {
                ShowMessage(HttpContext.GetGlobalResourceObject("RechargeRequest", "IDS_ErrorMessage_PayMode") as string, false);
                return;
            }
            // Amount text that SafeDecimal turns into 0 or less, such as "0" or "-5", is rejected.
            if (Globals.SafeDecimal(txtReChargeBalance.Text, 0) <= 0)
            {
                ShowMessage(HttpContext.GetGlobalResourceObject("RechargeRequest", "IDS_ErrorMessage_Balance") as string, false);
                return;
            }


            // The amount text as typed, not the parsed number, is URL-encoded into the
            // confirmation URL along with the mode.
            HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl
                 ("user_AgentRechargeConfirm", HttpContext.Current.Server.UrlEncode(this.rlPayMode.SelectedValue), HttpContext.Current.Server.UrlEncode(this.txtReChargeBalance.Text)));

        }
        #endregion

    }
}
