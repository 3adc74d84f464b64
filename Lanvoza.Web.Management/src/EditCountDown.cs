/*
 * Page for editing an existing countdown, named by the CountDownId query value. On the first
 * request it loads the stored record into the shared CountDownView. On save it reloads the record,
 * lets the view overwrite the form fields, checks validity and the product rules, and updates it
 * through Promotion.UpdateCountDown.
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
	[PrivilegeCheck(Privilege.EditPromotion), ParseChildren(true)]
	public class EditCountDown : AdminTemplatedWebControl
	{
		private CountDownView countDownView;
		private IButton btnUpdateCountDown;
		private ProductCategoriesDropDownList dropCategories;
		private int id;

		protected override void AttachChildControls()
		{
			this.countDownView = (CountDownView)this.FindControl("countDownView");
			this.btnUpdateCountDown = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("btnUpdateCountDown"));
			this.dropCategories = (Lanvoza.Web.Controls.ProductCategoriesDropDownList)this.FindControl("dropCategories");
			this.dropCategories.DataBind();
			this.btnUpdateCountDown.Click += new EventHandler(this.btnUpdateCountDown_Click);
			// A missing or non-numeric CountDownId becomes 0, passing 0 as the fallback to
			// SafeInt.
			this.id = Globals.SafeInt(base.Page.Request.QueryString["CountDownId"], 0);
			if (!base.Page.IsPostBack)
			{
				this.LoadCountDown();
			}
		}

		private void btnUpdateCountDown_Click(object sender, EventArgs e)
		{
			if (!base.Page.IsValid)
			{
				return;
			}
			// The stored record is fetched again so that fields the form does not show keep their
			// saved values.
			Lanvoza.Promotions.Components.CountDownInfo countDownInfo = Lanvoza.Promotions.Components.Promotion.GetCountDownInfo(this.id);
			// The product is saved before FillCountDown overwrites it, so that the duplicate check
			// below can tell whether it changed.
			int productId = countDownInfo.ProductId;
			this.countDownView.FillCountDown(countDownInfo);
			// The duplicate check runs only when a real product was chosen and it differs from the
			// saved one, so keeping the same product does not clash with this countdown itself.
			if (countDownInfo.ProductId > 0 && productId != countDownInfo.ProductId && Lanvoza.Promotions.Components.Promotion.ProductCountDownExist(countDownInfo.ProductId))
			{
				this.ShowMsg("已经存在此商品的限时抢购活动，并且活动正在进行中", false);
				return;
			}
			if (!this.countDownView.IsValid)
			{
				this.ShowMsg(this.countDownView.CurrentErrors, false);
				return;
			}
			if (Lanvoza.Promotions.Components.Promotion.UpdateCountDown(countDownInfo))
			{
				this.ShowMsg("添加限时抢购活动成功", true);
				return;
			}
			this.ShowMsg("添加限时抢购活动失败", false);
		}

		private void LoadCountDown()
		{
			// Forces the view's child controls to exist before LoadCountDown writes to them.
			this.countDownView.EnsureControls();
			int countDownId = Globals.SafeInt(base.Page.Request.QueryString["CountDownId"], 0);
			Lanvoza.Promotions.Components.CountDownInfo countDownInfo = Lanvoza.Promotions.Components.Promotion.GetCountDownInfo(countDownId);
			if (countDownInfo == null)
			{
				// Response.Redirect with only a URL ends the response, so a missing record never
				// reaches LoadCountDown.
				base.Page.Response.Redirect(Globals.ApplicationPath + "/Admin/ResourceNotFound.aspx");
			}
			this.countDownView.LoadCountDown(countDownInfo);
		}
	}
}
