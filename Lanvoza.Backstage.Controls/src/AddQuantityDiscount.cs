/*
 * Creates a new quantity-discount promotion from the shared promotion view and a view holding a
 * quantity and a discount value. AttachChildControls finds both views and hooks the button. The
 * click handler then validates them in order: the promotion view first, then the quantity-discount
 * view. Each Item is read before its IsValid is tested, and the first failure shows that view's
 * errors and stops. Passing both builds one QuantityDiscountInfo with id 0 and UTC times for
 * SalesManager.CreatePromote, whose status picks the message and whether the form is cleared.
 */
using Lanvoza.SystemServices;
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
namespace Lanvoza.Backstage.Controls
{
    [PrivilegeCheck(Lanvoza.SystemServices.Resource.PromoteSales), ParseChildren(true)]
    public class AddQuantityDiscount : AdminFramedTemplatedWebControl
    {
        private PromoteView addpromoteSales;
        private QuantityDiscountView addQuantityDiscount;
        private Lanvoza.Web.Controls.IButton btnAddQuantityDiscount;
        protected override void OnInit(EventArgs e)
        {
            // The default skin path applies only when no SkinName was set on the control.
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-AddQuantityDiscount.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            this.addpromoteSales = (PromoteView)this.FindControl("addpromoteSales");
            this.addQuantityDiscount = (QuantityDiscountView)this.FindControl("addQuantityDiscount");
            this.btnAddQuantityDiscount = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnAddQuantityDiscount"));
            this.btnAddQuantityDiscount.Click += new EventHandler(this.btnAddQuantityDiscount_Click);
        }
        private void btnAddQuantityDiscount_Click(object sender, EventArgs e)
        {
            if (!base.Page.IsValid)
            {
                return;
            }
            // The promotion view is checked before the quantity view is read, so its errors are
            // shown first and the second view is not read at all when the first fails.
            Lanvoza.Promotions.Components.PromoteSalesInfo item = this.addpromoteSales.Item;
            if (!this.addpromoteSales.IsValid)
            {
                base.ShowMsg(this.addpromoteSales.CurrentErrors, false);
                return;
            }
            // Item is read before IsValid, as in the other views, since reading Item is what
            // produces the validity state in the shown views.
            Lanvoza.Common.QuantityDiscountInfo info2 = this.addQuantityDiscount.Item;
            if (!this.addQuantityDiscount.IsValid)
            {
                base.ShowMsg(this.addQuantityDiscount.CurrentErrors, false);
                return;
            }
            // The name, description and window come from the promotion view; the quantity and
            // discount value come from the second view. Times are converted to UTC before saving.
            Lanvoza.Promotions.Components.PromoteSalesInfo info3 = new Lanvoza.Common.QuantityDiscountInfo(0, item.Name, Lanvoza.Promotions.Components.PromoteType.QuantityDiscount, item.Description, item.StartTime.ToUniversalTime(), item.ClosingTime.ToUniversalTime(), info2.Quantity, info2.DiscountValue);
            PromoteActionStatus status = SalesManager.CreatePromote(info3);
            // Only success and non-duplicate failures clear the form; a duplicate name keeps the
            // input for correction.
            if (status == PromoteActionStatus.Success)
            {
                this.addQuantityDiscount.Reset();
                this.addpromoteSales.Reset();
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddQuantityDiscount", "IDS_Message_Success"), true);
            }
            else if (status == PromoteActionStatus.DuplicateName)
            {
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddQuantityDiscount", "IDS_Message_DuplicateName"), false, true);
            }
            else
            {
                this.addQuantityDiscount.Reset();
                this.addpromoteSales.Reset();
                base.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddQuantityDiscount", "IDS_ErrorMessage_Error"), false);
            }
        }
    }
}
