/*
 * Lists overdue coupons in a paged, sortable grid and lets an administrator delete them one row at
 * a time or by checked rows. AttachChildControls looks up the template's grid, pager and delete
 * button and wires their events. Every event path ends in BindCoupons, which rebuilds the query
 * from the pager's page index and the grid's sort settings and refills both grid and pager. The
 * first bind happens only on the initial request, so postbacks rely on these events to refresh the
 * data.
 */
namespace Lanvoza.Web.Management
{
	using ASPNET.WebControls;
	using Lanvoza.Promotions.Components;
	using Lanvoza.SystemServices;
	using Lanvoza.Web.Controls;
	using System;
	using System.Text;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[PrivilegeCheck(Privilege.ClearOverdueCoupon), ParseChildren(true)]
	public class OverdueCoupons : AdminFramedTemplatedWebControl
	{
		private CustomGridView grdCoupons;
		private LinkButton lbtnDeleteCheck;
		private Pager pager;

		protected override void AttachChildControls()
		{
			this.grdCoupons = (CustomGridView) this.FindControl("grdCoupons");
			this.lbtnDeleteCheck = (LinkButton) this.FindControl("lbtnDeleteCheck");
			this.pager = (ASPNET.WebControls.Pager) this.FindControl("pager");
			this.lbtnDeleteCheck.Click += new EventHandler(this.lbtnDeleteCheck_Click);
			this.grdCoupons.RowDeleting += new GridViewDeleteEventHandler(this.grdCoupons_RowDeleting);
			this.grdCoupons.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdCoupons_ReBindData);
			this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
			if (!base.Page.IsPostBack)
			{
				this.BindCoupons();
			}
		}

		private void BindCoupons()
		{
			CouponsQuery query = new CouponsQuery();
			// Page size flows from the query's default into the pager, while the page index flows
			// the other way, so the pager's size matches the query on every bind.
			this.pager.PageSize = query.Page.PageSize;
			query.Page.PageIndex = this.pager.PageIndex;
			query.Page.SortBy = this.grdCoupons.SortOrderBy;
			query.Page.SortOrder = this.grdCoupons.SortOrder;
			int total = 0;
			this.grdCoupons.DataSource = Promotion.GetOverdueCoupons(query, out total);
            this.grdCoupons.DataBind();
			// TotalRecords comes from the out parameter filled by GetOverdueCoupons, which lets
			// the pager work out its page count.
			this.pager.TotalRecords = total;
			CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
		}

		private void grdCoupons_ReBindData(object sender)
		{
			this.BindCoupons();
		}

		private void grdCoupons_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			// The data key is unboxed straight to int, so the grid's key must hold an int value.
			int userId = (int) this.grdCoupons.DataKeys[e.RowIndex].Value;
			if (Promotion.DeleteCoupon(userId))
			{
				this.BindCoupons();
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OverdueCoupons", "IDS_Message_DeleteCoupons_Success"), true);
			}
			else
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OverdueCoupons", "IDS_Message_DeleteCoupons_Wrong"), false);
			}
		}

		private void lbtnDeleteCheck_Click(object sender, EventArgs e)
		{
			StringBuilder couponIds = new StringBuilder();
			int checkCount = 0;
			foreach (GridViewRow row in this.grdCoupons.Rows)
			{
				if (!(row.FindControl("checkboxCol") as CheckBox).Checked)
				{
					continue;
				}
				// Builds a comma-separated list of checked keys, with a comma prepended from the
				// second ID on; for example, rows keyed 5 and 9 give "5,9".
				if (checkCount == 0)
				{
					couponIds.Append(this.grdCoupons.DataKeys[row.RowIndex].Value.ToString());
				}
				else
				{
					couponIds.Append("," + this.grdCoupons.DataKeys[row.RowIndex].Value.ToString());
				}
				checkCount++;
			}
			if (couponIds.Length == 0)
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OverdueCoupons", "IDS_Message_UnCheck"), false, true);
			}
			else
			{
				Promotion.DeleteCoupons(couponIds.ToString());
				this.BindCoupons();
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OverdueCoupons", "IDS_Message_DeleteCoupons_Success"), true);
			}
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			this.BindCoupons();
		}
	}
}
