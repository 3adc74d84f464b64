/*
 * Creates a coupon from the CouponView form when the add button is clicked, after page validation
 * and the form's own checks, and shows a message chosen by the returned status.
 */
using System;
using System.Drawing.Design;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
	[ParseChildren(true)]
	[PrivilegeCheck(Privilege.AddCoupon)]
	public class AddCoupon : AdminFramedTemplatedWebControl
	{
		private CouponView addCoupon;
		private IButton btnAddCoupons;
		protected override void AttachChildControls()
		{
			this.addCoupon = (CouponView)this.FindControl("addCoupon");
			this.btnAddCoupons = ButtonManager.Create(this.FindControl("btnAddCoupons"));
			this.btnAddCoupons.Click += new System.EventHandler(this.btnAddCoupons_Click);
		}
		private void btnAddCoupons_Click(object sender, EventArgs e)
		{
			// Stops without a message when page validators fail; the form's own errors are shown
			// as a message below.
			if (!Page.IsValid)
			{
				return;
			}
			CouponInfo item = this.addCoupon.Item;
			if (!this.addCoupon.IsValid)
			{
				this.ShowMsg(this.addCoupon.CurrentErrors, false);
				return;
			}
			// Success and unknown errors clear the form; a duplicate name keeps the input so only
			// the name needs changing.
			CouponActionStatus couponActionStatus = Promotions.Components.Promotion.CreateCoupon(item);
			if (couponActionStatus == CouponActionStatus.Success)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddCoupons", "IDS_Message_AddCouponSuccess"), true);
				this.addCoupon.Reset();
				return;
			}
			if (couponActionStatus == CouponActionStatus.DuplicateName)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddCoupons", "IDS_Message_DuplicateName"), false, true);
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddCoupons", "IDS_Message_UnknowError"), false);
			this.addCoupon.Reset();
		}
	}
}
