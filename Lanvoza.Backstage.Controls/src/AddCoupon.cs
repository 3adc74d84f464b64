/*
 * Back-office control that creates a coupon. The CouponView's CouponInfo is passed unchanged to
 * SalesManager.CreateCoupon, but only after both the page validators and the view's own check
 * pass. The returned status picks the resource message to show: success and unknown failures reset
 * the view, while a duplicate name leaves the entries in place.
 */
namespace Lanvoza.Backstage.Controls
{
    using System;
    using System.Web;
    using System.Web.UI;
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;

	/// <summary>
	/// 添加礼券活动自定义控件
	/// </summary>
	[ParseChildren(true)]
    [PrivilegeCheck(Resource.Coupon)]
	public class AddCoupon : AdminFramedTemplatedWebControl
	{
		#region 控件声明

        private CouponView addCoupon;
		private IButton btnAddCoupons;
        #endregion


        #region 重载方法
        /// <summary>
        /// 加载皮肤
        /// </summary>
        /// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			// A null SkinName selects the default coupon skin; otherwise SkinName is used as the
			// skin path as given.
			if (SkinName == null)
			{
				ExternalSkinFileName = "Admin/Promote/Skin-AddCoupon.ascx";
			}
			else
			{
				ExternalSkinFileName = SkinName;
			}
			base.OnInit(e);
		}

        /// <summary>
        /// 绑定数据到控件
        /// </summary>
		protected override void AttachChildControls()
		{
            this.addCoupon = (CouponView)this.FindControl("addCoupon");
            this.btnAddCoupons = ButtonManager.Create(FindControl("btnAddCoupons"));

			this.btnAddCoupons.Click +=new EventHandler(this.btnAddCoupons_Click);
        }

        #endregion
		#region 事件处理

        /// <summary>
        /// 创建礼券活动按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnAddCoupons_Click(object sender, EventArgs e)
		{
			if (!Page.IsValid)
			{
				return;
            }
            CouponInfo coupon = this.addCoupon.Item;
            // Item is taken before the view's IsValid is checked; when the view reports errors
            // they are shown and no coupon is created.
            if (!this.addCoupon.IsValid)
            {
                this.ShowMsg(this.addCoupon.CurrentErrors, false);
                return;
            }
            CouponActionStatus status = SalesManager.CreateCoupon(coupon); 
            if (status == CouponActionStatus.Success)
			{
                // Messages come from the AddCoupons resource class, not one named after this
                // control.
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddCoupons", "IDS_Message_AddCouponSuccess"), true);
                this.addCoupon.Reset();
			}
			else if (status == CouponActionStatus.DuplicateName)
			{
                // A duplicate name keeps the form filled so the name can be edited and
                // resubmitted.
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddCoupons", "IDS_Message_DuplicateName"), false, true);
			}
            else
            {
                // Unlike success, this path shows the message before resetting, but both end with
                // an empty form.
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddCoupons", "IDS_Message_UnknowError"), false);
                this.addCoupon.Reset();
			}
		}
        #endregion
	}

}
