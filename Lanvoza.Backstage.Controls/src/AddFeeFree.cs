/*
 * Creates a new fee-free promotion from two child views: a shared promotion view holding name,
 * description and time window, and a fee-free view holding the amount and which charges are
 * waived. OnInit picks the skin, and AttachChildControls finds both views and hooks the save
 * button. The click handler reads each view's Item and then checks that view's IsValid, fee-free
 * view first. It merges both into one FeeFreeInfo for SalesManager.CreatePromote. The returned
 * status picks the resource message shown and decides whether the form is cleared.
 */
using Lanvoza.SystemServices;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
namespace Lanvoza.Backstage.Controls
{
    [PrivilegeCheck(Lanvoza.SystemServices.Resource.PromoteSales), ParseChildren(true)]
    public class AddFeeFree : AdminFramedTemplatedWebControl
    {
        private PromoteView addpromoteSales;
        private FeeFreeView addFeeFree;
        private Lanvoza.Web.Controls.IButton btnAddFeeFree;
        protected override void OnInit(EventArgs e)
        {
            // A skin name set on the control wins; only when none is set is the default skin under
            // Admin/Promote used.
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-AddFeeFree.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            // The casts need the skin to contain controls with these exact IDs and types; a wrong
            // type throws InvalidCastException here.
            this.addpromoteSales = (PromoteView)this.FindControl("addpromoteSales");
            this.addFeeFree = (FeeFreeView)this.FindControl("addFeeFree");
            this.btnAddFeeFree = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnAddFeeFree"));
            this.btnAddFeeFree.Click += new EventHandler(this.btnAddFeeFree_Click);
        }
        private void btnAddFeeFree_Click(object sender, EventArgs e)
        {
            if (!base.Page.IsValid)
            {
                return;
            }
            // Item is read before IsValid is tested. In the shown CouponView and DiscountView,
            // reading Item is what sets IsValid and fills CurrentErrors.
            Lanvoza.Common.FeeFreeInfo item = this.addFeeFree.Item;
            if (!this.addFeeFree.IsValid)
            {
                base.ShowMsg(this.addFeeFree.CurrentErrors, false);
                return;
            }
            Lanvoza.Promotions.Components.PromoteSalesInfo info2 = this.addpromoteSales.Item;
            if (!this.addpromoteSales.IsValid)
            {
                base.ShowMsg(this.addpromoteSales.CurrentErrors, false);
                return;
            }
            // An id of 0 is passed here, while the edit controls pass the activityId from the
            // query string. Both times go through ToUniversalTime, so on a server at UTC+8 a start
            // entered as 10:00 is stored as 02:00.
            Lanvoza.Promotions.Components.PromoteSalesInfo info3 = new Lanvoza.Common.FeeFreeInfo(0, info2.Name, Lanvoza.Promotions.Components.PromoteType.FeeFree, info2.Description, info2.StartTime.ToUniversalTime(), info2.ClosingTime.ToUniversalTime(), item.Amount, item.ShipChargeFree, item.PackingChargeFree, item.ServiceChargeFree);
            PromoteActionStatus status = SalesManager.CreatePromote(info3);
            if (status == PromoteActionStatus.Success)
            {
                // On success both views are cleared so another promotion can be entered.
                this.addFeeFree.Reset();
                this.addpromoteSales.Reset();
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddFeeFree", "IDS_Message_AddFeeFree_Success"), true);
            }
            else if (status == PromoteActionStatus.DuplicateName)
            {
                // A duplicate name leaves the entered values in place so only the name needs
                // changing; this is the only branch that passes the third ShowMsg argument.
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddFeeFree", "IDS_Message_AddFeeFree_DuplicateName"), false, true);
            }
            else
            {
                // Any other status also clears both views before showing the generic error text.
                this.addFeeFree.Reset();
                this.addpromoteSales.Reset();
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddFeeFree", "IDS_ErrorMessage_AddFeeFree_Error"), false);
            }
        }
    }
}
