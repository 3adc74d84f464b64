/*
 * Lists expired promotions that match the search control's filters in a paged, sortable grid, with
 * per-row and checked-row deletion. AttachChildControls wires the grid, pager, search and delete
 * events, and binds only on a fresh request. Each later event ends in BindPromoteSales. That
 * method takes its query from promoteSalesSearch.Item and then applies the pager's index and the
 * grid's sort. While rows bind, grdPromoteSales_RowDataBound turns each row's numeric promotion
 * type into a display name and an edit link for that type.
 */
namespace Lanvoza.Backstage.Controls
{
	using Lanvoza.Common;
	using Lanvoza.Web.Controls;
	using Lanvoza.SystemServices;
	using Lanvoza.SystemServices;
	using Lanvoza.SystemServices;
	using System;
	using System.Globalization;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	[ParseChildren(true), PrivilegeCheck(Resource.PromoteSales)]
	public class OverduePromoteSales : AdminFramedTemplatedWebControl
	{
		private CustomGridView grdPromoteSales;
		private PromoteSalesSearch promoteSalesSearch;
		private CurrentPage currentPage;
		private Pager pager;
		private LinkButton lbtnDeleteCheck;

		protected override void AttachChildControls()
		{
			this.grdPromoteSales = (CustomGridView) this.FindControl("grdPromoteSales");
			this.promoteSalesSearch = (PromoteSalesSearch) this.FindControl("promoteSalesSearch");
			this.currentPage = (CurrentPage) this.FindControl("currentPage");
			this.pager = (Pager) this.FindControl("pager");
			this.lbtnDeleteCheck = (LinkButton) this.FindControl("lbtnDeleteCheck");
			// The row handler is attached on every request so that rows bound on postback also get
			// their type name and edit link.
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
			// The query comes from the search control, so its filters apply to every rebind,
			// including page changes and deletes, not only to a new search.
			PromoteSalesQuery query = this.promoteSalesSearch.Item;
			this.pager.PageSize = query.Page.PageSize;
			query.Page.PageIndex = this.pager.PageIndex;
			query.Page.SortBy = this.grdPromoteSales.SortOrderBy;
			query.Page.SortOrder = this.grdPromoteSales.SortOrder;
			int totalRecords = 0;
			// totalRecords counts every match across all pages, and both the pager and the counter
			// use it.
			this.grdPromoteSales.DataSource = SalesManager.GetOverduePromotes(query, out totalRecords);
			this.grdPromoteSales.DataBind();
			this.pager.TotalRecords = totalRecords;
			this.currentPage.TotalRecords = totalRecords;
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
			// This runs after each bind so that the checkbox column's client script covers the
			// freshly rendered rows.
			CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
		}

		private void grdPromoteSales_ReBindData(object sender)
		{
			this.BindPromoteSales();
		}

		private void grdPromoteSales_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			// Header, footer and pager rows are skipped; only data rows carry a key and the type
			// labels.
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				// The key is parsed from its text form, so any key whose string is an
				// invariant-culture integer works here.
				int activityId = int.Parse(this.grdPromoteSales.DataKeys[e.Row.RowIndex].Value.ToString(), CultureInfo.InvariantCulture);
				Label typeLabel = (Label) e.Row.FindControl("lblPromoteType");
				Label typeNameLabel = (Label) e.Row.FindControl("lblPromoteTypeName");
				HyperLink link = (HyperLink) e.Row.FindControl("lnkEdit");
				// The type label's text is parsed again for each comparison, and text that is not
				// an integer throws FormatException. A type that matches none of the five leaves
				// the name label and link as the skin rendered them. For example, a label holding
				// the value of PromoteType.Fee gets the IDS_PromoteTypeCheckBox_Fee text and an
				// admin_editfeefree link.
				if (int.Parse(typeLabel.Text, CultureInfo.InvariantCulture) == (int)PromoteType.Discount)
				{
					typeNameLabel.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Discount");
					// The activity id is passed as the only argument to the named site URL entry,
					// so the edit page opens on this promotion.
					link.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editdiscount", new object[] { activityId });
				}
				if (int.Parse(typeLabel.Text, CultureInfo.InvariantCulture) == (int)PromoteType.Fee)
				{
					typeNameLabel.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Fee");
					link.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editfeefree", new object[] { activityId });
				}
				if (int.Parse(typeLabel.Text, CultureInfo.InvariantCulture) == (int)PromoteType.Give)
				{
					typeNameLabel.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Give");
					link.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editbuytosend", new object[] { activityId });
				}
				if (int.Parse(typeLabel.Text, CultureInfo.InvariantCulture) == (int)PromoteType.Present)
				{
					typeNameLabel.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_Present");
					link.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editpresent", new object[] { activityId });
				}
				if (int.Parse(typeLabel.Text, CultureInfo.InvariantCulture) == (int)PromoteType.QuantityDiscount)
				{
					typeNameLabel.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_PromoteTypeCheckBox_QuantityDiscount");
					link.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_editquantitydiscount", new object[] { activityId });
				}
			}
		}

		private void grdPromoteSales_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			// The key is cast straight to int here, unlike the parse in the row-binding handler,
			// so it must hold an int.
			int activityId = (int)this.grdPromoteSales.DataKeys[e.RowIndex].Value;
			if (SalesManager.DeletePromote(activityId))
			{
				// Only a successful delete rebinds. A failed one keeps the current rows and shows
				// the error text.
				this.BindPromoteSales();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OverduePromoteSales", "IDS_Message_DeletePromote_Success"), true);
			}
			else
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OverduePromoteSales", "IDS_Message_DeletePromote_Error"), false);
			}
		}

		/// <summary>
		/// Deletes the checked promotions one call at a time. checkedCount counts checked rows and
		/// deletedCount counts successful deletes. If nothing is checked, a warning shows. If nothing was
		/// deleted, the error shows and the grid is not rebound. A partial result counts as
		/// success: with 3 checked and 1 deleted, the grid rebinds and the success message shows.
		/// </summary>
		private void lbtnDeleteCheck_Click(object sender, EventArgs e)
		{
			int checkedCount = 0;
			int deletedCount = 0;
			foreach (GridViewRow row in this.grdPromoteSales.Rows)
			{
				CheckBox box = (CheckBox) row.FindControl("checkboxCol");
				if (box.Checked)
				{
					checkedCount++;
					// Each checked row is deleted by its own call, so one failed delete does not
					// stop the rows after it.
					if (SalesManager.DeletePromote(int.Parse(this.grdPromoteSales.DataKeys[row.RowIndex].Value.ToString(), CultureInfo.InvariantCulture)))
					{
						deletedCount++;
					}
				}
			}
			// The checks run in order: nothing checked, then nothing deleted, then success.
			if (checkedCount == 0)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OverduePromoteSales", "IDS_Message_UnCheck"), false, true);
			}
			else if (deletedCount == 0)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OverduePromoteSales", "IDS_Message_DeletePromote_Error"), false);
			}
			else
			{
				this.BindPromoteSales();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("OverduePromoteSales", "IDS_Message_DeletePromote_Success"), true);
			}
		}

		protected override void OnInit(EventArgs e)
		{
			// A SkinName set on the control replaces the default skin path. It is chosen before
			// base.OnInit runs.
			if (base.SkinName == null)
			{
				this.ExternalSkinFileName = "Admin/Promote/Skin-OverduePromoteSales.ascx";
			}
			else
			{
				this.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			// The pager already holds the requested index, and BindPromoteSales copies it into the
			// query.
			this.BindPromoteSales();
		}

		/// <summary>
		/// A new search returns the pager to the first page before BindPromoteSales reads its
		/// PageIndex.
		/// </summary>
		private void promoteSalesSearch_ReSearch(object sender, EventArgs e)
		{
			this.pager.PageIndex = 0;
			this.BindPromoteSales();
		}
	}
}
