/*
 * Second step of the withdrawal flow: reads the pending request from the cookie written by the
 * entry step and shows its username, merchant code, amount and remark. Clicking the Draw button
 * submits the request. Success redirects to the member's request list, and failure shows a
 * localized error.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;
    [ParseChildren(true)]
    public class RequestBalanceDrawConfirm : UserTemplatedWebControl
    {
        private Lanvoza.Web.Controls.IButton btnDraw;
        /// <summary>
        /// The request is loaded from the cookie on every request; both the display and
        /// btnDraw_Click use it.
        /// </summary>
        private BalanceDrawRequestInfo balanceDrawRequests;
        private Common_Advance_AddRequestDrawAmountShow lblDrawBanlance;
        private Common_Advance_AddRequestUserName litUserName;
        private Common_Advance_AddRequestRemarkShow litRemarks;
        private Common_Advance_AddRequestCodeShow litMerchantCodeHeads;

        private void btnDraw_Click(object sender, EventArgs e)
        {
            // The request is submitted exactly as read from the cookie, amount included.
            if (UserControlPanel.BalanceDrawRequest(this.balanceDrawRequests))
            {
                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_MyBalanceDrawRequest"));
            }
            else
            {
                this.ShowMessage((string) HttpContext.GetGlobalResourceObject("RequestBalanceDrawConfirm", "IDS_ErrorMessage_Destined_Fail"), false);
            }
        }

        protected override void AttachChildControls()
        {
            // It is loaded first because the field assignments below dereference it.
            this.balanceDrawRequests = BalanceDrawRequestCookie.LoadFromCookie();
            this.litUserName = (Common_Advance_AddRequestUserName) this.FindControl("lit_Common_Advance_AddRequestUserName");
            this.litMerchantCodeHeads = (Common_Advance_AddRequestCodeShow) this.FindControl("lit_Common_Advance_AddRequestCodeShow");
            this.lblDrawBanlance = (Common_Advance_AddRequestDrawAmountShow) this.FindControl("lit_Common_Advance_AddRequestDrawAmountShow");
            this.litRemarks = (Common_Advance_AddRequestRemarkShow) this.FindControl("lit_Common_Advance_AddRequestRemarkShow");
            this.btnDraw = ButtonManager.Create(this.FindControl("btn_Common_Advance_AddRequestDrawButton"));
            this.litUserName.Text = HiContext.Current.User.Username;
            // HtmlDecode reverses the encoding applied when the entry page stored these values.
            this.litMerchantCodeHeads.Text = Globals.HtmlDecode(this.balanceDrawRequests.MerchantCode);
            this.lblDrawBanlance.Balance = this.balanceDrawRequests.Amount;
            this.litRemarks.Text = Globals.HtmlDecode(this.balanceDrawRequests.Remark);
            PageTitle.AddSiteNameTitle((string) HttpContext.GetGlobalResourceObject("RequestBalanceDrawConfirm", "IDS_PageTitle"), HiContext.Current.Context);
            this.btnDraw.Click += new EventHandler(this.btnDraw_Click);
            // Unlike the entry page, the login check runs after the fields are filled and only on
            // first load; the true flag ends the response for anonymous users and managers.
            if (!base.Page.IsPostBack && (HiContext.Current.User.IsAnonymous || HiContext.Current.User.IsManager))
            {
                HttpResponse response = base.Page.Response;
                SiteUrlsData data = Globals.GetSiteUrls().UrlData;
                object[] values = new object[] { base.Page.Request.RawUrl };
                response.Redirect(data.FormatUrl("login", values), true);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            // A null SkinName selects the default confirmation skin before base initialisation
            // runs.
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "User/Skin-RequestBalanceDrawConfirm.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
    }
}
