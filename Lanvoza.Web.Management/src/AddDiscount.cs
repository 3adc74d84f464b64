/*
 * Creates a discount promotion from two forms: DiscountView supplies amount, value and value type,
 * and PromoteView supplies name, description and time span. The button handler checks page
 * validity and then each form in turn. It builds a DiscountInfo with id 0 and passes it to
 * Promotion.CreatePromote. The returned status chooses the message and whether the forms are
 * reset.
 */
using System;
using System.ComponentModel;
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
	[PrivilegeCheck(Privilege.AddDiscount)]
	public class AddDiscount : AdminFramedTemplatedWebControl
	{
		private PromoteView addpromoteSales;
		private DiscountView addDiscount;
		private IButton btnAddDiscount;
		protected override void AttachChildControls()
		{
			this.addpromoteSales = (PromoteView)this.FindControl("addpromoteSales");
			this.addDiscount = (DiscountView)this.FindControl("addDiscount");
			this.btnAddDiscount = ButtonManager.Create(this.FindControl("btnAddDiscount"));
			this.btnAddDiscount.Click += new System.EventHandler(this.btnAddDiscount_Click);
		}
		/// <summary>
		/// Each check returns early, so only the errors of the first failing form are shown.
		/// </summary>
		private void btnAddDiscount_Click(object sender, EventArgs e)
		{
			if (!Page.IsValid)
			{
				return;
			}
			DiscountInfo item = this.addDiscount.Item;
			if (!this.addDiscount.IsValid)
			{
				this.ShowMsg(this.addDiscount.CurrentErrors, false);
				return;
			}
			PromoteSalesInfo promoteSales = this.addpromoteSales.Item;
			if (!this.addpromoteSales.IsValid)
			{
				this.ShowMsg(this.addpromoteSales.CurrentErrors, false);
				return;
			}
			DiscountInfo discountInfo = new DiscountInfo(0, promoteSales.Name, PromoteType.Discount, promoteSales.Description, promoteSales.StartTime, promoteSales.ClosingTime, item.Amount, item.DiscountValue, item.ValueType);
			PromoteActionStatus promoteActionStatus = Promotions.Components.Promotion.CreatePromote(discountInfo);
			if (promoteActionStatus == PromoteActionStatus.Success)
			{
				this.addDiscount.Reset();
				this.addpromoteSales.Reset();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddDiscount", "IDS_Message_Success"), true);
				return;
			}
			// A duplicate name or a repeated condition keeps both forms filled for correction;
			// success and any other status reset them.
			if (promoteActionStatus == PromoteActionStatus.DuplicateName)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddDiscount", "IDS_Message_DuplicateName"), false, true);
				return;
			}
			if (promoteActionStatus == PromoteActionStatus.TheSameCondition)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("PromoteSales", "IDS_ErrorMessage_TheSameCondition"), false);
				return;
			}
			this.addDiscount.Reset();
			this.addpromoteSales.Reset();
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AddDiscount", "IDS_ErrorMessage_Error"), false);
		}
	}
}
