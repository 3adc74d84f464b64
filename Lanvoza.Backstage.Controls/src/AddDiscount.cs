/*
 * Back-office control that creates a direct-discount promotion. A click first checks the page
 * validators, then the DiscountView, then the PromoteView. It then builds a DiscountInfo from the
 * promotion's shared fields plus the discount amount, value and value type, and stores it through
 * SalesManager.CreatePromote. Success and unexpected statuses both clear the two views, while a
 * duplicate name keeps them for editing.
 */
namespace Lanvoza.Backstage.Controls
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Lanvoza.Common;
	using Lanvoza.SystemServices;
	using Lanvoza.SystemServices;
	using Lanvoza.Web.Controls;
	using Lanvoza.SystemServices;

	/// <summary>
	/// 添加直接折扣活动自定义控件
	/// </summary>
	[ParseChildren(true)]
    [PrivilegeCheck(Resource.Discount)]
	public class AddDiscount : AdminFramedTemplatedWebControl
	{
		#region 控件声明

        private PromoteView addpromoteSales;
        private DiscountView addDiscount;
		private IButton btnAddDiscount;
		#endregion


		#region 重载方法
		/// <summary>
		/// 加载皮肤
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			// A null SkinName selects the default discount skin; any other value is taken as the
			// skin path.
			if (SkinName == null)
			{
				ExternalSkinFileName = "Admin/Promote/Skin-AddDiscount.ascx";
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
            this.addpromoteSales = (PromoteView)this.FindControl("addpromoteSales");
            this.addDiscount = (DiscountView)this.FindControl("addDiscount");
			btnAddDiscount = ButtonManager.Create(FindControl("btnAddDiscount"));
			// Wired each time the child controls are built so the postback click is routed to
			// btnAddDiscount_Click.
			btnAddDiscount.Click +=new EventHandler(btnAddDiscount_Click);
		}

		#endregion

		#region 事件处理

		/// <summary>
        /// 创建直接折扣活动按钮事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAddDiscount_Click(object sender, EventArgs e)
		{
			if (!Page.IsValid)
			{
				return;
			}

            DiscountInfo discount = this.addDiscount.Item;
            // Discount errors are reported before promotion errors; when both views are invalid,
            // only the discount errors appear on this postback.
            if (!this.addDiscount.IsValid)
            {
                this.ShowMsg(this.addDiscount.CurrentErrors, false);
                return;
            }

            PromoteSalesInfo promote = this.addpromoteSales.Item;
            // Reached only when the discount view is valid, so the promotion's errors are shown on
            // their own.
            if (!this.addpromoteSales.IsValid)
            {
                this.ShowMsg(this.addpromoteSales.CurrentErrors, false);
                return;
            }

            // The id 0 and PromoteType.Discount are fixed. The start and closing times are
            // converted to UTC through the server's zone, so 20:00 local on a UTC+8 server becomes
            // 12:00 UTC.
            PromoteSalesInfo newpromote = new DiscountInfo(
                0,
                promote.Name,
				PromoteType.Discount,
                promote.Description,
                promote.StartTime.ToUniversalTime(),
                promote.ClosingTime.ToUniversalTime(),
                discount.Amount,
                discount.DiscountValue,
                discount.ValueType);
			var status = SalesManager.CreatePromote(newpromote);

			if (status == PromoteActionStatus.Success)
			{
                // Both views are reset on success so the next discount starts from an empty form.
                this.addDiscount.Reset();
                this.addpromoteSales.Reset();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddDiscount", "IDS_Message_Success"), true);
			}
			else if (status == PromoteActionStatus.DuplicateName)
			{
                // A duplicate name keeps all entries so only the name needs changing before
                // resubmitting.
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddDiscount", "IDS_Message_DuplicateName"), false,true);
			}
			else
			{
                // Other statuses clear the form like success does, but show the general error
                // message.
                this.addDiscount.Reset();
                this.addpromoteSales.Reset();
                ShowMsg((string)HttpContext.GetGlobalResourceObject("AddDiscount", "IDS_ErrorMessage_Error"), false);
            }
        }
        #endregion
	}
}
