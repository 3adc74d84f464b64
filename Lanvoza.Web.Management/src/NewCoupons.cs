/*
 * Admin page that lists new coupons in a paged, sortable grid. Coupons can be deleted one row at a
 * time or by checking several rows. The first load binds the grid, and paging, rebind requests and
 * successful deletions all requery through BindCoupons.
 */
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
	[PrivilegeCheck(Privilege.NewCoupons), ParseChildren(true)]
    public class NewCoupons : AdminFramedTemplatedWebControl
	{
		private CustomGridView grdCoupons;
		private LinkButton lbtnDeleteCheck;
		private ASPNET.WebControls.Pager pager;

		protected override void AttachChildControls()
		{
			this.grdCoupons = (CustomGridView)FindControl("grdCoupons");
			this.lbtnDeleteCheck = (LinkButton)FindControl("lbtnDeleteCheck");
			this.pager = (ASPNET.WebControls.Pager)FindControl("pager");

			this.lbtnDeleteCheck.Click += new EventHandler(this.lbtnDeleteCheck_Click);
			this.grdCoupons.RowDeleting += new GridViewDeleteEventHandler(this.grdCoupons_RowDeleting);
			this.grdCoupons.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdCoupons_ReBindData);
			this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
			if (!Page.IsPostBack)
			{
				BindCoupons();
			}
		}

		/// <summary>
		/// Deletes the coupon of the clicked row; the grid is rebound only when Promotion reports
		/// success.
		/// </summary>
		private void grdCoupons_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			int couponId = (int)grdCoupons.DataKeys[e.RowIndex].Value;
			bool isSuccess = Promotion.DeleteCoupon(couponId);

			if (isSuccess)
			{
				this.BindCoupons();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("NewCoupons", "IDS_Message_DeleteCoupons_Success"), true);
			}
			else
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("NewCoupons", "IDS_Message_DeleteCoupons_Wrong"), false);
			}
		

		}
		private void grdCoupons_ReBindData(object sender)
		{
			BindCoupons();
		}

		/// <summary>
		/// Joins the ids of the checked rows on the current page into one comma-separated string
		/// for a single DeleteCoupons call. For example, checked rows with keys 4 and 9 give "4,9".
		/// Nothing checked leaves the builder empty, and a warning is shown instead.
		/// </summary>
		private void lbtnDeleteCheck_Click(object sender, EventArgs e)
		{
			CheckBox ck;
			StringBuilder sb = new StringBuilder();
			int j = 0;
			foreach (GridViewRow row in grdCoupons.Rows)
			{
				ck = (CheckBox)row.FindControl("checkboxCol");
				if (ck.Checked)
				{
					// j counts the ids already added, so only the first id is written without a
					// leading comma.
					if (j == 0)
					{
						sb.Append(grdCoupons.DataKeys[row.RowIndex].Value.ToString());
					}
					else
					{
						sb.Append("," + grdCoupons.DataKeys[row.RowIndex].Value.ToString());
					}
					j++;

				}
			}
			if (sb.Length == 0)
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("NewCoupons", "IDS_Message_UnCheck"), false, true);
			}
			else
			{
				Promotion.DeleteCoupons(sb.ToString());
				this.BindCoupons();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("NewCoupons", "IDS_Message_DeleteCoupons_Success"), true);
			}

		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			BindCoupons();
		}

		/// <summary>
		/// Copies the page size from CouponsQuery's default onto the pager. It then queries the
		/// pager's page with the grid's sort and sets the pager total from the out count.
		/// </summary>
		private void BindCoupons()
		{
			CouponsQuery query = new CouponsQuery();
			pager.PageSize = query.Page.PageSize;
			query.Page.PageIndex = pager.PageIndex;
			query.Page.SortBy = this.grdCoupons.SortOrderBy;
			query.Page.SortOrder = this.grdCoupons.SortOrder;
			int count = 0;
			grdCoupons.DataSource = Promotion.GetNewCoupons(query, out count);
			grdCoupons.DataBind();

			pager.TotalRecords = count;
			CheckBoxColumn.RegisterClientCheckEvents(Page,Page.Form.ClientID);
		}
	} 
}
