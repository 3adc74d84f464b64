/*
 * Lets an admin edit an existing coupon. On the first request it loads the coupon named by the
 * couponId query value into the CouponView. When the save button is clicked, it reads the edited
 * coupon back from the view, checks page and view validation, and passes it to
 * Message.UpdateCoupon. The returned status decides which resource message is shown.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.SystemServices;

using Message = Lanvoza.Promotions.Components.Promotion;
using Lanvoza.Promotions.Components;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// 编辑优惠券
    /// </summary>
    [PrivilegeCheck(Privilege.EditPromotion)]
    [ParseChildren(true)]
    public class EditCoupon : AdminFramedTemplatedWebControl
    {
        private CouponView editCoupon;
        private IButton btnEditCoupons;

        protected override void AttachChildControls()
        {
            // The view and button are looked up on every request, so the click handler is attached
            // before postback events fire.
            editCoupon = (CouponView)FindControl("editCoupon");
            btnEditCoupons = Lanvoza.Web.Controls.ButtonManager.Create(FindControl("btnEditCoupons"));
            btnEditCoupons.Click += new EventHandler(btnEditCoupons_Click);
            // Loading only on the first request keeps a save round trip from overwriting the
            // user's edits with stored values.
            if (!Page.IsPostBack)
            {
                // A missing or non-numeric couponId becomes 0, which is still passed to
                // GetCouponDetails.
                int couponId = Globals.SafeInt(Page.Request.QueryString["couponId"], 0);
                editCoupon.Item = Message.GetCouponDetails(couponId);
            }
        }

        private void btnEditCoupons_Click(object sender, EventArgs e)
        {
            if (!Page.IsValid)
            {
                return;
            }

            CouponInfo coupon = editCoupon.Item;
            if (!editCoupon.IsValid)
            {
                this.ShowMsg(editCoupon.CurrentErrors, false);
                return;
            }
            CouponActionStatus status = Message.UpdateCoupon(coupon);
            if (status == CouponActionStatus.Success)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditCoupons", "IDS_Message_EditCouponSuccess"),true);
            }
            else if (status == CouponActionStatus.DuplicateName)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditCoupons", "IDS_Message_DuplicateName"), false,true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("EditCoupons", "IDS_Message_UnknowError"), false);
                // Only this branch resets the view; a duplicate name leaves the entered values in
                // place.
                editCoupon.Reset();
            }
        }
    }
}
