/*
 * Edits an existing discount promotion chosen by the activityId query parameter. The id is read
 * into a field on every request so the click handler can use it. On a first load the promotion is
 * fetched, its type is checked to be Discount, and the same object fills both the discount view
 * and the shared promotion view. On save the promotion view is validated first and then the
 * discount view. A DiscountInfo is rebuilt under the same id and sent to
 * SalesManager.UpdatePromote, and the form is never cleared.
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
    public class EditDiscount : AdminFramedTemplatedWebControl
    {
        private PromoteView editpromoteSales;
        private DiscountView editDiscount;
        private Lanvoza.Web.Controls.IButton btnSaveDiscount;
        private int activityId;
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-EditDiscount.ascx";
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
            this.editDiscount = (DiscountView)this.FindControl("editDiscount");
            this.btnSaveDiscount = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnSaveDiscount"));
            this.btnSaveDiscount.Click += new EventHandler(this.btnSaveDiscount_Click);
            // Read on every request, postbacks included, because the save handler builds the
            // record from this field; a missing parameter gives 0.
            activityId = Globals.SafeInt(base.Page.Request.QueryString["activityId"], 0);
            if (!base.Page.IsPostBack)
            {
                Lanvoza.Promotions.Components.PromoteSalesInfo promote = null;
                // With no activityId nothing is loaded and no exception is thrown; the views keep
                // whatever their skins render.
                if (base.Page.Request.QueryString["activityId"] != null)
                {
                    activityId = Globals.SafeInt(base.Page.Request.QueryString["activityId"], 0);
                    promote = Lanvoza.Common.Sales.GetPromote(activityId);
                    // The type check guards the cast below, so a promotion of another type is
                    // reported as not found instead of throwing InvalidCastException.
                    if ((promote == null) || (promote.PromoteType != Lanvoza.Promotions.Components.PromoteType.Discount))
                    {
                        throw new ResourceNotFoundException();
                    }
                    Lanvoza.Common.DiscountInfo item = (Lanvoza.Common.DiscountInfo)promote;
                    this.editDiscount.Item = item;
                    this.editpromoteSales.Item = promote;
                }
            }
        }
        private void btnSaveDiscount_Click(object sender, EventArgs e)
        {
            if (!base.Page.IsValid)
            {
                return;
            }
            // The promotion view is checked first; on failure the discount view is not read.
            Lanvoza.Promotions.Components.PromoteSalesInfo promote = this.editpromoteSales.Item;
            if (!this.editpromoteSales.IsValid)
            {
                base.ShowMsg(this.editpromoteSales.CurrentErrors, false);
            }
            else
            {
                // The discount view returns null when invalid, so its IsValid must be tested
                // before item's members are used.
                Lanvoza.Common.DiscountInfo item = this.editDiscount.Item;
                if (!this.editDiscount.IsValid)
                {
                    base.ShowMsg(this.editDiscount.CurrentErrors, false);
                }
                else
                {
                    // The id from this request is kept and the type fixed to Discount. Both
                    // times are converted to UTC before saving.
                    Lanvoza.Promotions.Components.PromoteSalesInfo discount = new Lanvoza.Common.DiscountInfo(activityId, promote.Name, Lanvoza.Promotions.Components.PromoteType.Discount, promote.Description, promote.StartTime.ToUniversalTime(), promote.ClosingTime.ToUniversalTime(), item.Amount, item.DiscountValue, item.ValueType);
                    // The status maps to one of three messages; no branch resets the views.
                    PromoteActionStatus status = SalesManager.UpdatePromote(discount);
                    if (status == PromoteActionStatus.Success)
                    {
                        base.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditDiscount", "IDS_Message_Success"), true);
                    }
                    else if (status == PromoteActionStatus.DuplicateName)
                    {
                        // Only the duplicate-name message passes the third ShowMsg argument.
                        base.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditDiscount", "IDS_Message_DuplicateName"), false, true);
                    }
                    else
                    {
                        base.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditDiscount", "IDS_ErrorMessage_Error"), false);
                    }
                }
            }
        }
    }
}
