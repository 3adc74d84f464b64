/*
 * Edits an existing buy-X-get-Y promotion named by the activityId query parameter. On a first load
 * the promotion is fetched and cast to GiveInfo, and the same object feeds both the quantity view
 * and the shared promotion view. On save the handler reads both views and checks the promotion
 * view's validity. It rebuilds a GiveInfo under that id with the type fixed to Give and sends it
 * to SalesManager.UpdatePromote. The status picks the message, and the form is left as entered in
 * every case.
 */
using Lanvoza.SystemServices;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.UI;
namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true), PrivilegeCheck(Lanvoza.SystemServices.Resource.PromoteSales)]
    public class EditBuyToSend : AdminFramedTemplatedWebControl
    {
        private PromoteView editpromoteSales;
        private BuyToSendView editBuyToSend;
        private Lanvoza.Web.Controls.IButton btnEditBuyToSend;
        private int activityId;
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-EditBuyToSend.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            this.editpromoteSales = (PromoteView)this.FindControl("editpromoteSales");
            this.editBuyToSend = (BuyToSendView)this.FindControl("editBuyToSend");
            this.btnEditBuyToSend = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnEditBuyToSend"));
            this.btnEditBuyToSend.Click += new EventHandler(this.btnEditBuyToSend_Click);
            // Loading happens only on the first request; on postbacks the views keep the user's
            // values and the id is taken again in the click handler.
            if (!base.Page.IsPostBack)
            {
                // A missing activityId is reported as a missing resource rather than loading
                // record 0.
                if (base.Page.Request.QueryString["activityId"] == null)
                {
                    throw new Lanvoza.SystemServices.ResourceNotFoundException();
                }
                // Non-numeric text falls back to 0 through SafeInt's default.
                activityId = Lanvoza.SystemServices.Globals.SafeInt(base.Page.Request.QueryString["activityId"], 0);
                Lanvoza.Promotions.Components.PromoteSalesInfo item = Lanvoza.Common.Sales.GetPromote(activityId);
                // The explicit cast needs the loaded promotion to be a GiveInfo at runtime; any
                // other type throws InvalidCastException.
                Lanvoza.Common.GiveInfo give = (Lanvoza.Common.GiveInfo)item;
                // Both views get their values here, before they render, and copy them into their
                // fields only on this first load.
                this.editBuyToSend.Item = give;
                this.editpromoteSales.Item = item;
            }
        }
        private void btnEditBuyToSend_Click(object sender, EventArgs e)
        {
            if (!base.Page.IsValid)
            {
                return;
            }
            // Reading this view's Item parses its text boxes, so a blank or non-numeric box throws
            // FormatException before any message is shown.
            Lanvoza.Common.GiveInfo item = this.editBuyToSend.Item;
            Lanvoza.Promotions.Components.PromoteSalesInfo info2 = this.editpromoteSales.Item;
            if (!this.editpromoteSales.IsValid)
            {
                base.ShowMsg(this.editpromoteSales.CurrentErrors, false);
                return;
            }
            // The id is read again from the request and the type fixed to Give, so this updates
            // the loaded promotion. Times are converted to UTC before saving.
            activityId = Lanvoza.SystemServices.Globals.SafeInt(base.Page.Request.QueryString["activityId"], 0);
            Lanvoza.Promotions.Components.PromoteSalesInfo info3 = new Lanvoza.Common.GiveInfo(activityId, info2.Name, Lanvoza.Promotions.Components.PromoteType.Give, info2.Description, info2.StartTime.ToUniversalTime(), info2.ClosingTime.ToUniversalTime(), item.BuyQuantity, item.GiveQuantity);
            // Unlike the Add controls, no branch clears the form, so after a save the edited
            // values stay on screen.
            PromoteActionStatus status = SalesManager.UpdatePromote(info3);
            if (status == PromoteActionStatus.Success)
            {
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditBuyToSend", "IDS_Message_Success"), true);
            }
            else if (status == PromoteActionStatus.DuplicateName)
            {
                // A duplicate name is the only status that passes the third ShowMsg argument.
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditBuyToSend", "IDS_Message_DuplicateName"), false, true);
            }
            else
            {
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditBuyToSend", "IDS_ErrorMessage_Error"), false);
            }
        }
    }
}
