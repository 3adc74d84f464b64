/*
 * Edits an existing coupon chosen by the couponId query parameter. Access is guarded by the
 * EditCoupons privilege. On a first load the coupon's details are fetched and handed to the
 * CouponView for display. A coupon that is missing, or one for which SendCouponsCount is above
 * zero, is refused with ResourceNotFoundException. On save the view rebuilds the coupon and runs
 * its checks. A valid result goes to SalesManager.UpdateCoupon, whose status selects the message
 * and whether the form is cleared.
 */
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using System;
using System.Web;
using System.Web.UI;

namespace Lanvoza.Backstage.Controls
{
    [ParseChildren(true), PrivilegeCheck(Lanvoza.SystemServices.Resource.EditCoupons)]
    public class EditCoupon : AdminFramedTemplatedWebControl
    {
        private CouponView editCoupon;
        private Lanvoza.Web.Controls.IButton btnEditCoupons;
        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/Promote/Skin-EditCoupon.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            this.editCoupon = (CouponView)this.FindControl("editCoupon");
            this.btnEditCoupons = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnEditCoupons"));
            this.btnEditCoupons.Click += new EventHandler(this.btnEditCoupons_Click);
            // Loading runs only on the first request so postbacks keep the user's edits.
            if (!base.Page.IsPostBack)
            {
                Lanvoza.Common.CouponInfo info = null;
                // Without a couponId, info stays null and the check below rejects the request.
                if (base.Page.Request.QueryString["couponId"] != null)
                {
                    int couponId = Globals.SafeInt(base.Page.Request.QueryString["couponId"], 0);
                    info = Sales.GetCouponDetails(couponId);
                }
                // The null test comes first, so info.CouponId is never read from a null reference;
                // a coupon with any sent count above zero is treated as not found here.
                if ((info == null) || (Sales.SendCouponsCount(info.CouponId) > 0))
                {
                    throw new ResourceNotFoundException();
                }
                this.editCoupon.Item = info;
            }
        }
        private void btnEditCoupons_Click(object sender, EventArgs e)
        {
            if (!base.Page.IsValid)
            {
                return;
            }
            // Reading Item is what runs the view's checks and fills CurrentErrors, so it has to
            // come before IsValid.
            Lanvoza.Common.CouponInfo item = this.editCoupon.Item;
            if (!this.editCoupon.IsValid)
            {
                base.ShowMsg(this.editCoupon.CurrentErrors, false);
            }
            else
            {
                CouponActionStatus status = SalesManager.UpdateCoupon(item);
                if (status == CouponActionStatus.Success)
                {
                    base.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditCoupons", "IDS_Message_EditCouponSuccess"), true);
                    // Reset also empties the view's id label, so the form no longer holds this
                    // coupon's id after a successful save.
                    editCoupon.Reset();
                }
                else if (status == CouponActionStatus.DuplicateName)
                {
                    // The duplicate-name branch keeps the entered values for correction.
                    base.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditCoupons", "IDS_Message_DuplicateName"), false, true);
                }
                else
                {
                    base.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditCoupons", "IDS_Message_UnknowError"), false);
                    // Any other status shows the generic error and clears the form.
                    editCoupon.Reset();
                }
            }
        }
    }
}
