/*
 * Admin list page for countdowns. It supports paging, sorting, moving a row up or down, and
 * deleting rows one at a time or by checkbox. BindData builds the query from the search control
 * and pager state, fetches one page through Promotion.SearchCountDowns, and feeds the grid and
 * pager. Every handler that changes the data or the filter ends by calling BindData. The first
 * bind happens only on the initial request; postbacks rebuild the grid from view state until a
 * handler rebinds.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Promotions.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using ASPNET.WebControls;
using System.Globalization;

namespace Lanvoza.Web.Management
{
    [ParseChildren(true), PrivilegeCheck(Privilege.CountDown)]
	public class CountDowns : AdminFramedTemplatedWebControl
	{
		private CustomGridView grdCountDowns;
		private CountDownsSearch countDownSearch;
		private Pager pager;
		private IButton lkbDelectCheck;

		protected override void AttachChildControls()
		{
			this.grdCountDowns = (CustomGridView)this.FindControl("grdCountDowns");
			this.pager = (Pager)this.FindControl("pager");
			this.countDownSearch = (CountDownsSearch)this.FindControl("countDownSearch");
			this.lkbDelectCheck = Lanvoza.Web.Controls.ButtonManager.Create(this.FindControl("lkbDelectCheck"));
			this.lkbDelectCheck.Click += new EventHandler(this.lkbDelectCheck_Click);
			this.countDownSearch.ReSearch += new CountDownsSearch.ReSearchEventHandler(this.grdCountDownsSearch_ReSearch);
			this.grdCountDowns.RowDeleting += new GridViewDeleteEventHandler(this.grdCountDowns_RowDeleting);
			this.grdCountDowns.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdCountDowns_ReBindData);
			this.grdCountDowns.RowCommand += new GridViewCommandEventHandler(this.grdCountDowns_RowCommand);
			this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
			// Binding on a postback here would replace the grid rows before their row events are
			// raised.
			if (!base.Page.IsPostBack)
			{
				this.BindData();
			}
			// Registered on every request, and again after each rebind in BindData, so the client
			// script for the checkbox column is always present.
			CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			this.BindData();
		}

		private void grdCountDowns_RowCommand(object sender, GridViewCommandEventArgs e)
		{
			if (e.CommandName != "Sort")
			{
				// The command source's naming container is its GridViewRow, so this finds which
				// row was clicked.
				int rowIndex = ((GridViewRow)((WebControl)e.CommandSource).NamingContainer).RowIndex;
				// DataKeys is indexed in step with the rows on the current page, so neighbours can
				// only be found within this page.
				int countDownId = (int)this.grdCountDowns.DataKeys[rowIndex].Value;
				int neighbourId = 0;
				// Fall swaps with the next row and Rise with the previous one; at the last or
				// first row neighbourId stays 0 and nothing is swapped.
				if (e.CommandName == "Fall")
				{
					if (rowIndex < this.grdCountDowns.Rows.Count - 1)
					{
						neighbourId = (int)this.grdCountDowns.DataKeys[rowIndex + 1].Value;
					}
				}
				else if (e.CommandName == "Rise" && rowIndex > 0)
				{
					neighbourId = (int)this.grdCountDowns.DataKeys[rowIndex - 1].Value;
				}
				// Clicking Rise on row 2 swaps the sequence of DataKeys[2] with DataKeys[1]; a 0
				// here means there was no neighbour.
				if (neighbourId > 0)
				{
					Lanvoza.Promotions.Components.Promotion.SwapCountDownSequence(countDownId, neighbourId);
					this.BindData();
				}
			}
		}

		private void grdCountDowns_ReBindData(object sender)
		{
			this.BindData();
		}

		private void grdCountDowns_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			// Uses the row's data key, not its position, to choose the record.
			int id = (int)this.grdCountDowns.DataKeys[e.RowIndex].Value;
			if (Lanvoza.Promotions.Components.Promotion.DeleteCountDown(id))
			{
				this.ShowMsg("删除成功", true);
				this.BindData();
				return;
			}
			this.ShowMsg("删除失败", false);
		}

		/// <summary>
		/// Reads each row's "checkboxCol" checkbox after postback; the rows come from the grid's
		/// view state.
		/// </summary>
		private void lkbDelectCheck_Click(object sender, EventArgs e)
		{
			int deletedCount = 0;
			// Each checked row is deleted one by one; deletedCount counts only those that succeeded, so a
			// partial failure still reports success.
			foreach (GridViewRow row in this.grdCountDowns.Rows)
			{
				CheckBox checkBox = (CheckBox)row.FindControl("checkboxCol");
				if (checkBox.Checked && Lanvoza.Promotions.Components.Promotion.DeleteCountDown(Convert.ToInt32(this.grdCountDowns.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture)))
				{
					deletedCount++;
				}
			}
			if (deletedCount > 0)
			{
				this.ShowMsg("删除成功", true);
				this.BindData();
				return;
			}
			this.ShowMsg("删除失败", false, true);
		}

		private void grdCountDownsSearch_ReSearch(object sender, EventArgs e)
		{
            // Goes back to page 0 so a narrower filter does not ask for a page past the new end.
            this.pager.PageIndex = 0;
            this.BindData();
		}

        private void BindData()
		{
			// Item builds a new query object on each read, so the pager and sort values set below
			// apply to this call only.
			GroupBuyQuery item = this.countDownSearch.Item;
            // The page size chosen in the search control also drives the pager, keeping the two in
            // step.
            this.pager.PageSize = item.Page.PageSize;
            item.Page.PageIndex = this.pager.PageIndex;
            // Asks for a total count so the pager can work out how many pages there are.
            item.Page.IsCount = true;
			item.Page.SortBy = this.grdCountDowns.SortOrderBy;
			item.Page.SortOrder = this.grdCountDowns.SortOrder;
            DbQueryResult result = Lanvoza.Promotions.Components.Promotion.SearchCountDowns(item);
            this.grdCountDowns.DataSource = result.Data;
            this.grdCountDowns.DataBind();
            this.pager.TotalRecords = result.TotalRecords;
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
        }

        public CountDowns()
        {
        }
	}
}
