/*
 * Page for creating a flash-sale countdown record. AttachChildControls finds the shared
 * CountDownView, binds the category list and wires the add button. On click, the view copies its
 * fields into a new CountDownInfo, and Promotion then checks for a running countdown on that
 * product and saves. The outcome is shown through ShowMsg.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
	[PrivilegeCheck(Privilege.AddCountDown), ParseChildren(true)]
	public class AddCountDown : AdminFramedTemplatedWebControl
	{
		private CountDownView countDownView;
		private IButton btnAddCountDown;
		private ProductCategoriesDropDownList dropCategories;

		/// <summary>
		/// Runs each request to look up the template controls; the click handler is attached here
		/// so it exists when postback events are raised.
		/// </summary>
		protected override void AttachChildControls()
		{
			this.countDownView = (CountDownView)this.FindControl("countDownView");
			this.btnAddCountDown = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnAddCountDown"));
			this.dropCategories = (Lanvoza.Web.Controls.ProductCategoriesDropDownList)this.FindControl("dropCategories");
			this.dropCategories.DataBind();
			this.btnAddCountDown.Click += new EventHandler(this.btnAddCountDown_Click);
		}

		private void btnAddCountDown_Click(object sender, EventArgs e)
		{
			// Stops when any page validator failed; those validators report their own errors, so
			// no message is shown here.
			if (!base.Page.IsValid)
			{
				return;
			}
			Lanvoza.Promotions.Components.CountDownInfo countDownInfo = new Lanvoza.Promotions.Components.CountDownInfo();
			// FillCountDown copies what it can even when fields are missing, and records those
			// problems on the view rather than throwing.
			this.countDownView.FillCountDown(countDownInfo);
			// The duplicate-product check runs before the view's validity is read, so its message
			// wins over missing-field errors. If no product was chosen, ProductId keeps whatever
			// default CountDownInfo gives it.
			if (Lanvoza.Promotions.Components.Promotion.ProductCountDownExist(countDownInfo.ProductId))
			{
				this.ShowMsg("已经存在此商品的限时抢购活动，并且活动正在进行中", false);
				return;
			}
			// Reads the flag and error text that FillCountDown just set; checking before
			// FillCountDown would always pass.
			if (!this.countDownView.IsValid)
			{
				this.ShowMsg(this.countDownView.CurrentErrors, false);
				return;
			}
			if (Lanvoza.Promotions.Components.Promotion.AddCountDown(countDownInfo))
			{
				this.ShowMsg("添加限时抢购活动成功", true);
				return;
			}
			this.ShowMsg("添加限时抢购活动失败", false);
		}
	}
}
