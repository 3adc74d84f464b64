/*
 * Shows expired promotions in a paged, sortable grid filtered by a PromoteSalesSearch control, and
 * lets an administrator delete them singly or by checked rows. The search control supplies name,
 * type and page size. BindPromoteSales adds the pager's page index and the grid's sort settings,
 * fetches the page and updates the pager total. Each row binding turns the numeric promotion type
 * into a display name and an edit link. Search, paging, rebind and delete events all refresh
 * through BindPromoteSales, which runs directly only on the first request.
 */
namespace Lanvoza.Web.Management
{
	using ASPNET.WebControls;
	using Lanvoza.Promotions.Components;
	using Lanvoza.SystemServices;
	using Lanvoza.Web.Controls;
	using System;
	using System.Data;
	using System.Globalization;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[PrivilegeCheck(Privilege.ClearOverdueActivity), ParseChildren(true)]
	public class OverduePromoteSales : AdminFramedTemplatedWebControl
	{
		private CustomGridView grdPromoteSales;
		private PromoteSalesSearch promoteSalesSearch;
		private Pager pager;
		private LinkButton lbtnDeleteCheck;

		protected override void AttachChildControls()
		{
			this.grdPromoteSales = (CustomGridView) this.FindControl("grdPromoteSales");
			this.promoteSalesSearch = (PromoteSalesSearch) this.FindControl("promoteSalesSearch");
			this.pager = (ASPNET.WebControls.Pager) this.FindControl("pager");
			this.lbtnDeleteCheck = (LinkButton) this.FindControl("lbtnDeleteCheck");
			this.grdPromoteSales.RowDataBound += new GridViewRowEventHandler(this.grdPromoteSales_RowDataBound);
			this.lbtnDeleteCheck.Click += new EventHandler(this.lbtnDeleteCheck_Click);
			this.promoteSalesSearch.ReSearch += new PromoteSalesSearch.ReSearchEventHandler(this.promoteSalesSearch_ReSearch);
			this.grdPromoteSales.RowDeleting += new GridViewDeleteEventHandler(this.grdPromoteSales_RowDeleting);
			this.grdPromoteSales.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdPromoteSales_ReBindData);
			this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
			if (!base.Page.IsPostBack)
			{
				this.BindPromoteSales();
			}
		}

		private void BindPromoteSales()
		{
			// Item builds a fresh query from the search control's current inputs on each bind, so
			// filters entered before a page change still apply.
			PromoteSalesQuery query = this.promoteSalesSearch.Item;
			this.pager.PageSize = query.Page.PageSize;
			query.Page.PageIndex = this.pager.PageIndex;
			query.Page.SortBy = this.grdPromoteSales.SortOrderBy;
			query.Page.SortOrder = this.grdPromoteSales.SortOrder;
			int total = 0;
			this.grdPromoteSales.DataSource = Promotion.GetOverduePromotes(query, out total);
            this.grdPromoteSales.DataBind();
			this.pager.TotalRecords = total;
			CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
		}

		private void grdPromoteSales_ReBindData(object sender)
		{
			this.BindPromoteSales();
		}

		private void grdPromoteSales_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				int promoteId = int.Parse(this.grdPromoteSales.DataKeys[e.Row.RowIndex].Value.ToString(), CultureInfo.InvariantCulture);
				Label control = (Label) e.Row.FindControl("lblPromoteType");
				Label label2 = (Label) e.Row.FindControl("lblPromoteTypeName");
				HyperLink link = (HyperLink) e.Row.FindControl("lnkEdit");
				// Type codes 1 to 5 each pick a resource name and an edit route that takes the
				// promotion ID; for example, code 3 shows the fee text and links to
				// admin_editfeefree with that ID. Any other code leaves the label and link as the
				// template set them. The label text is parsed again for each check, so non-numeric
				// text throws a FormatException.
				if (int.Parse(control.Text, CultureInfo.InvariantCulture) == 2)
				{
					label2.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Discount");
					link.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editdiscount", new object[] { promoteId });
				}
				if (int.Parse(control.Text, CultureInfo.InvariantCulture) == 3)
				{
					label2.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Fee");
					link.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editfeefree", new object[] { promoteId });
				}
				if (int.Parse(control.Text, CultureInfo.InvariantCulture) == 4)
				{
					label2.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Give");
					link.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editbuytosend", new object[] { promoteId });
				}
				if (int.Parse(control.Text, CultureInfo.InvariantCulture) == 1)
				{
					label2.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Present");
					link.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editpresent", new object[] { promoteId });
				}
				if (int.Parse(control.Text, CultureInfo.InvariantCulture) == 5)
				{
					label2.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_QuantityDiscount");
					link.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editquantitydiscount", new object[] { promoteId });
				}
			}
		}

		private void grdPromoteSales_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			// Unboxes the data key directly, so it must be stored as an int.
			int promoteId = (int) this.grdPromoteSales.DataKeys[e.RowIndex].Value;
			if (Promotion.DeletePromote(promoteId))
			{
				this.BindPromoteSales();
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OverduePromoteSales", "IDS_Message_DeletePromote_Success"), true);
			}
			else
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OverduePromoteSales", "IDS_Message_DeletePromote_Error"), false);
			}
		}

		private void lbtnDeleteCheck_Click(object sender, EventArgs e)
		{
			int checkCount = 0;
			int deleteCount = 0;
			// Each checked row is deleted with its own DeletePromote call; checkCount counts
			// checked rows and deleteCount counts the calls that returned true.
			foreach (GridViewRow row in this.grdPromoteSales.Rows)
			{
				if (!(row.FindControl("checkboxCol") as CheckBox).Checked)
				{
					continue;
				}
				checkCount++;
				if (Promotion.DeletePromote(int.Parse(this.grdPromoteSales.DataKeys[row.RowIndex].Value.ToString(), CultureInfo.InvariantCulture)))
				{
					deleteCount++;
				}
			}
			// There are three outcomes. With nothing checked, the unchecked warning is shown. If
			// rows were checked but no delete succeeded, a failure-flagged message is shown
			// without rebinding. If at least one delete succeeded, the grid is rebound and success
			// is reported; for example, three checked rows with two deletions take this last
			// branch.
			if (checkCount == 0)
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OverduePromoteSales", "IDS_Message_UnCheck"), false, true);
			}
			else if (deleteCount == 0)
			{
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("EngagedPromoteSales", "IDS_Message_DeletePromote_Success"), false);
			}
			else
			{
				this.BindPromoteSales();
				this.ShowMsg((string) HttpContext.GetGlobalResourceObject("OverduePromoteSales", "IDS_Message_DeletePromote_Success"), true);
			}
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			this.BindPromoteSales();
		}

		private void promoteSalesSearch_ReSearch(object sender, EventArgs e)
		{
			// Returns to the first page before binding, since the new filter may yield fewer pages
			// than the current index.
			this.pager.PageIndex = 0;
			this.BindPromoteSales();
		}
	}
}
