/*
 * Second step of the agent withdrawal. It reads the request that the first step stored with
 * BalanceDrawRequestCookie and shows its merchant code, amount and remark on first load. The draw
 * button submits that request through UserControlPanel.BalanceDrawRequest, then redirects to the
 * request list on success or shows an error.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Lanvoza.Web.Controls; using Lanvoza.Web.Components;
using Lanvoza.SystemServices;
using Lanvoza.Common;

namespace Lanvoza.Business.Controls
{
   [ParseChildren(true)]
    public class AgentBalanceDrawConfirm : AgentTemplatedWebControl
    {
        private BalanceDrawRequestInfo balanceDrawRequests;
        private Common_Advance_AddRequestUserName litUserName;

        private Common_Advance_AddRequestCodeShow litMerchantCodeHeads;
        private Common_Advance_AddRequestDrawAmountShow lblDrawBanlance;
        private Common_Advance_AddRequestRemarkShow litRemarks;
        private IButton btnDraw;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
                ExternalSkinFileName = "Agent/Skin-AgentBalanceDrawConfirm.ascx";
            else
                ExternalSkinFileName = SkinName;

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Loaded on every request, postbacks included, because btnDraw_Click submits this
            // field rather than anything read from the page.
            balanceDrawRequests = BalanceDrawRequestCookie.LoadFromCookie();

            litUserName = (Common_Advance_AddRequestUserName)FindControl("lit_Common_Advance_AddRequestUserName");
            litMerchantCodeHeads = (Common_Advance_AddRequestCodeShow)FindControl("lit_Common_Advance_AddRequestCodeShow");
            lblDrawBanlance = (Common_Advance_AddRequestDrawAmountShow)FindControl("lit_Common_Advance_AddRequestDrawAmountShow");
            litRemarks = (Common_Advance_AddRequestRemarkShow)FindControl("lit_Common_Advance_AddRequestRemarkShow");
            btnDraw = ButtonManager.Create(FindControl("btn_Common_Advance_AddRequestDrawButton"));

            PageTitle.AddSiteNameTitle((string)HttpContext.GetGlobalResourceObject("RequestBalanceDrawConfirm", "IDS_PageTitle"), HiContext.Current.Context);
            btnDraw.Click += new EventHandler(btnDraw_Click);
            if (!Page.IsPostBack)
            {
                // Each display control is looked up by ID and filled only if the skin contains it.
                if (litUserName != null)
                {
                    litUserName.Text = HiContext.Current.User.Username;
                }

                if (litMerchantCodeHeads != null)
                {

                    // The first step HTML-encoded these values, so they are decoded back for
                    // display.
                    litMerchantCodeHeads.Text = Globals.HtmlDecode(balanceDrawRequests.MerchantCode);
                }

                if (lblDrawBanlance != null)
                {
                    // The amount is shown as stored; it was checked against the minimum and the
                    // usable balance when the first step built it.
                    lblDrawBanlance.Balance = balanceDrawRequests.Amount;
                }

                if (litRemarks != null)
                {
                    litRemarks.Text = Globals.HtmlDecode(balanceDrawRequests.Remark);
                }
            }
        }

        private void btnDraw_Click(object sender, EventArgs e)
        {
            // The amount, merchant code and remark sent are those stored by the first step, not
            // values posted from this page.
            if (UserControlPanel.BalanceDrawRequest(this.balanceDrawRequests))
            {
                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("user_AgentBalanceDrawRequest"));
            }
            else
            {
                base.ShowMessage((string)HttpContext.GetGlobalResourceObject("RequestBalanceDrawConfirm", "IDS_ErrorMessage_Destined_Fail"), false);
            }
        }
    }
}
