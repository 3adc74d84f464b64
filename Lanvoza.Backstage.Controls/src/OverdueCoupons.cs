/*
 * Lists overdue coupons in a paged, sortable admin grid and lets the user delete one coupon per
 * row or every checked coupon at once. AttachChildControls finds the skin's controls and wires
 * their events. It binds the first page only on a fresh request. Every later event (page change,
 * grid rebind, row delete, bulk delete) ends in BindCoupons, so the grid, pager and page counter
 * are refilled together from one query.
 */
namespace Lanvoza.Backstage.Controls
{
	using Lanvoza.Backstage.Controls;
	using Lanvoza.Common;
	using Lanvoza.Web.Controls;
	using Lanvoza.SystemServices;
	using Lanvoza.SystemServices;
	using Lanvoza.SystemServices;
	using System;
	using System.Text;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren(true), PrivilegeCheck(Resource.PromoteSales)]
	public class OverdueCoupons : AdminFramedTemplatedWebControl
	{
		private CustomGridView grdCoupons;
		private LinkButton lbtnDeleteCheck;
		private CurrentPage currentPage;
		private Pager pager;

		protected override void AttachChildControls()
		{
			this.grdCoupons = (CustomGridView)this.FindControl("grdCoupons");
			this.lbtnDeleteCheck = (LinkButton)this.FindControl("lbtnDeleteCheck");
			this.currentPage = (CurrentPage)this.FindControl("currentPage");
			this.pager = (Pager)this.FindControl("pager");
			// Handlers are attached on every request, postbacks included, so that a click or page
			// change raised on postback finds its handler.
			this.lbtnDeleteCheck.Click += new EventHandler(this.lbtnDeleteCheck_Click);
			this.grdCoupons.RowDeleting += new GridViewDeleteEventHandler(this.grdCoupons_RowDeleting);
			this.grdCoupons.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdCoupons_ReBindData);
			this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
			// On postback the grid keeps its rows from the previous request, so the checked boxes
			// the user posted are still there for lbtnDeleteCheck_Click to read.
			if (!base.Page.IsPostBack)
			{
				this.BindCoupons();
			}
		}

		private void BindCoupons()
		{
			CouponsQuery query = new CouponsQuery();
			// The page size flows from the query's default into the pager. The page index flows
			// the other way, from the pager into the query.
			this.pager.PageSize = query.Page.PageSize;
			query.Page.PageIndex = this.pager.PageIndex;
			query.Page.SortBy = this.grdCoupons.SortOrderBy;
			query.Page.SortOrder = this.grdCoupons.SortOrder;
			int totalRecords = 0;
			// totalRecords is the count across all pages, not the number of rows returned. The
			// pager and the counter below both need it.
			this.grdCoupons.DataSource = SalesManager.GetOverdueCoupons(query, out totalRecords);
			this.grdCoupons.DataBind();
			this.pager.TotalRecords = totalRecords;
			this.currentPage.TotalRecords = totalRecords;
			// This runs after the pager has both its PageSize and its TotalRecords, which
			// CalculateTotalPages reads.
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
			// This is called after every bind so that the checkbox column's client script is
			// registered for the rows just rendered.
			CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
		}

		private void grdCoupons_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			// The row's data key holds the coupon id, and the cast requires that key to be an int.
			int couponId = (int)this.grdCoupons.DataKeys[e.RowIndex].Value;
			if (SalesManager.DeleteCoupon(couponId))
			{
				// The grid is rebound only when the delete succeeded. On failure the rows are left
				// as they were and only the error text shows.
				this.BindCoupons();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OverdueCoupons", "IDS_Message_DeleteCoupons_Success"), true);
			}
			else
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OverdueCoupons", "IDS_Message_DeleteCoupons_Wrong"), false);
			}
		}

		private void grdCoupons_ReBindData(object sender)
		{
			this.BindCoupons();
		}

		/// <summary>
		/// Joins the checked coupon ids into a comma-separated list such as "3,7,12". checkedCount is used
		/// only to leave out the comma before the first id.
		/// </summary>
		private void lbtnDeleteCheck_Click(object sender, EventArgs e)
		{
			StringBuilder builder = new StringBuilder();
			int checkedCount = 0;
			foreach (GridViewRow row in this.grdCoupons.Rows)
			{
				CheckBox box = (CheckBox)row.FindControl("checkboxCol");
				if (box.Checked)
				{
					if (checkedCount == 0)
					{
						builder.Append(this.grdCoupons.DataKeys[row.RowIndex].Value.ToString());
					}
					else
					{
						builder.Append("," + this.grdCoupons.DataKeys[row.RowIndex].Value.ToString());
					}
					checkedCount++;
				}
			}
			// An empty builder means no box was checked, so nothing is sent for deletion.
			if (builder.Length == 0)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OverdueCoupons", "IDS_Message_UnCheck"), false, true);
			}
			else
			{
				// The result of DeleteCoupons is not read. Whenever at least one id was sent, the
				// grid rebinds and the success message shows.
				SalesManager.DeleteCoupons(builder.ToString());
				this.BindCoupons();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OverdueCoupons", "IDS_Message_DeleteCoupons_Success"), true);
			}
		}

		protected override void OnInit(EventArgs e)
		{
			// A SkinName set on the control wins over the default skin path. Either way it is set
			// before base.OnInit runs.
			if (base.SkinName == null)
			{
				this.ExternalSkinFileName = "Admin/Promote/Skin-OverdueCoupons.ascx";
			}
			else
			{
				this.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			// The pager already holds the new PageIndex, and BindCoupons copies it into the query.
			this.BindCoupons();
		}
	}
}
