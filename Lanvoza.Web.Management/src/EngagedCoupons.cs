/*
 * Admin page that lists engaged coupons in a paged, sortable grid. The first load binds the grid,
 * and later page changes or grid rebind requests query the current page again.
 */
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
	[PrivilegeCheck(Privilege.EngagedCoupons), ParseChildren(true)]
    public class EngagedCoupons : AdminFramedTemplatedWebControl
	{

		private CustomGridView grdCoupons;
		private ASPNET.WebControls.Pager pager;

		protected override void AttachChildControls()
		{
			
			grdCoupons = (CustomGridView)FindControl("grdCoupons");
			pager = (ASPNET.WebControls.Pager)FindControl("pager");

			this.grdCoupons.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdCoupons_ReBindData);
			this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
			
			if (!Page.IsPostBack)
			{
				BindCoupons();
			}
		}

		private void grdCoupons_ReBindData(object sender)
		{
			BindCoupons();
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			BindCoupons();
		}

		/// <summary>
		/// The page size comes from CouponsQuery's default and is copied onto the pager. The page
		/// index and sort come from the controls, and the out count becomes the pager's total.
		/// </summary>
		private void BindCoupons()
		{
			CouponsQuery query = new CouponsQuery();
			pager.PageSize = query.Page.PageSize;
			query.Page.PageIndex = pager.PageIndex;
			query.Page.SortBy = this.grdCoupons.SortOrderBy;
			query.Page.SortOrder = this.grdCoupons.SortOrder;
			int count = 0;
			grdCoupons.DataSource = Promotion.GetEngagedCoupons(query, out count);
			grdCoupons.DataBind();

			pager.TotalRecords = count;
			CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
		}
	}
}
