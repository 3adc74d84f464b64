/*
 * Takes a payment mode and an amount for topping up the member's advance balance, checks them, and
 * sends both on to the recharge confirmation page. On the first request, anonymous users and
 * managers are redirected to login with the current URL. Other users see their name. Checks happen
 * only when the button is clicked, and the first failing one shows its message.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;

    [ParseChildren(true)]
    public class RechargeRequest : UserTemplatedWebControl
    {
        private IButton btnReCharge;
        private Common_Advance_InpourUserName litUserName;
        private Common_Advance_InpourPayMentMode rlPayMode;
        private Common_Advance_InpourAmont txtReChargeBalance;

        protected override void AttachChildControls()
        {
            this.litUserName = (Common_Advance_InpourUserName) this.FindControl("lit_Common_Advance_InpourUserName");
            this.rlPayMode = (Common_Advance_InpourPayMentMode) this.FindControl("radio_Common_Advance_InpourPayMentMode");
            this.txtReChargeBalance = (Common_Advance_InpourAmont) this.FindControl("txt_Common_Advance_InpourAmont");
            this.btnReCharge = ButtonManager.Create(this.FindControl("btn_Common_Advance_InpourButton"));
            // Bound on every request so that Items and SelectedValue can be read on postback.
            this.rlPayMode.DataBind();
            PageTitle.AddSiteNameTitle((string) HttpContext.GetGlobalResourceObject("RechargeRequest", "IDS_PageTitle"), HiContext.Current.Context);
            this.btnReCharge.Click += new EventHandler(this.btnReCharge_Click);
            if (!base.Page.IsPostBack)
            {
                // This check runs only on the first request.
                if (HiContext.Current.User.IsAnonymous || HiContext.Current.User.IsManager)
                {
                    // The true argument ends the response, so the username line is not reached for
                    // these users.
                    base.Page.Response.Redirect(Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("login", new object[] { base.Page.Request.RawUrl }), true);
                }
                this.litUserName.Text = HiContext.Current.User.Username;
            }
        }

        private void btnReCharge_Click(object sender, EventArgs e)
        {
            if (this.rlPayMode.Items.Count == 0)
            {
                this.ShowMessage((string) HttpContext.GetGlobalResourceObject("RechargeRequest", "IDS_ErrorMessage_NoPayMode"), false);
            }
            else if (this.rlPayMode.SelectedValue == null)
            {
                this.ShowMessage((string) HttpContext.GetGlobalResourceObject("RechargeRequest", "IDS_ErrorMessage_PayMode"), false);
            }
            else if (Globals.SafeDecimal(this.txtReChargeBalance.Text, 0M) <= 0M)
            {
                // SafeDecimal falls back to 0, so "abc" gives 0 and "-5" gives -5, and both are
                // rejected; "12.5" passes.
                this.ShowMessage((string) HttpContext.GetGlobalResourceObject("RechargeRequest", "IDS_ErrorMessage_Balance"), false);
            }
            else
            {
                // The raw amount text is sent rather than the parsed decimal, and both values are
                // URL-encoded before they are formatted into the URL.
                HttpContext.Current.Response.Redirect(Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("user_RechargeConfirm", new object[] { HttpContext.Current.Server.UrlEncode(this.rlPayMode.SelectedValue), HttpContext.Current.Server.UrlEncode(this.txtReChargeBalance.Text) }));
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                // Default skin, used when no SkinName was set.
                base.ExternalSkinFileName = "User/Skin-RechargeRequest.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
    }
}
