/*
 * Edits an existing fee-free promotion named by the activityId query parameter. Whenever that
 * parameter is present, the id is kept in a field for the save handler. On a first load the
 * promotion is fetched, checked to be of type FeeFree, and handed to both the fee-free view and
 * the shared promotion view. On save the fee-free view is validated first and then the promotion
 * view. A FeeFreeInfo is rebuilt under the same id with UTC times and sent to
 * SalesManager.UpdatePromote, and the entered values are kept afterwards.
 */
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true), PrivilegeCheck(Lanvoza.SystemServices.Resource.PromoteSales)]
    public class EditFeeFree : AdminFramedTemplatedWebControl
    {
        private PromoteView editpromoteSales;
        private FeeFreeView editFeeFree;
        private Lanvoza.Web.Controls.IButton btnEditFeeFree;
        private int activityId;
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-EditFeeFree.ascx";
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
            this.editFeeFree = (FeeFreeView)this.FindControl("editFeeFree");
            this.btnEditFeeFree = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnEditFeeFree"));
            this.btnEditFeeFree.Click += new EventHandler(this.btnEditFeeFree_Click);
            // Set on every request that carries the parameter, postbacks included; without it
            // activityId keeps its default of 0.
            if (base.Page.Request.QueryString["activityId"] != null)
            {
                activityId = Globals.SafeInt(base.Page.Request.QueryString["activityId"], 0);
            }
            if (!base.Page.IsPostBack)
            {
                Lanvoza.Promotions.Components.PromoteSalesInfo promote = null;
                if (base.Page.Request.QueryString["activityId"] != null)
                {
                    activityId = Globals.SafeInt(base.Page.Request.QueryString["activityId"], 0);
                    promote = Lanvoza.Common.Sales.GetPromote(activityId);
                    // A missing record or one of another type raises ResourceNotFoundException,
                    // which also keeps the cast below from failing.
                    if ((promote == null) || (promote.PromoteType != Lanvoza.Promotions.Components.PromoteType.FeeFree))
                    {
                        throw new ResourceNotFoundException();
                    }
                    Lanvoza.Common.FeeFreeInfo item = (Lanvoza.Common.FeeFreeInfo)promote;
                    // Both views receive values before rendering and copy them into their fields
                    // only on this first load.
                    this.editFeeFree.Item = item;
                    this.editpromoteSales.Item = promote;
                }
            }
        }
        private void btnEditFeeFree_Click(object sender, EventArgs e)
        {
            if (!base.Page.IsValid)
            {
                return;
            }
            // The fee-free view is checked before the promotion view, so its errors appear first
            // and the promotion view is not read when it fails.
            Lanvoza.Common.FeeFreeInfo item = this.editFeeFree.Item;
            if (!this.editFeeFree.IsValid)
            {
                base.ShowMsg(this.editFeeFree.CurrentErrors, false);
                return;
            }
            Lanvoza.Promotions.Components.PromoteSalesInfo info2 = this.editpromoteSales.Item;
            if (!this.editpromoteSales.IsValid)
            {
                base.ShowMsg(this.editpromoteSales.CurrentErrors, false);
                return;
            }
            // The id comes from the query string and the type is fixed to FeeFree, so the loaded
            // record is updated in place; both times are converted to UTC.
            Lanvoza.Promotions.Components.PromoteSalesInfo feeFree = new Lanvoza.Common.FeeFreeInfo(activityId, info2.Name, Lanvoza.Promotions.Components.PromoteType.FeeFree, info2.Description, info2.StartTime.ToUniversalTime(), info2.ClosingTime.ToUniversalTime(), item.Amount, item.ShipChargeFree, item.PackingChargeFree, item.ServiceChargeFree);
            PromoteActionStatus status = SalesManager.UpdatePromote(feeFree);
            // The status picks one of three messages; unlike the Add controls, no branch resets
            // the views.
            if (status == PromoteActionStatus.Success)
            {
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditFeeFree", "IDS_Message_Success"), true);
            }
            else if (status == PromoteActionStatus.DuplicateName)
            {
                // Only the duplicate-name message passes the third ShowMsg argument.
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditFeeFree", "IDS_Message_DuplicateName"), false, true);
            }
            else
            {
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditFeeFree", "IDS_ErrorMessage_Error"), false);
            }
        }
    }
}
