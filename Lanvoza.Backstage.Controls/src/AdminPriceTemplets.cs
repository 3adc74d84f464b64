/*
 * Manages price templets in the back office through a paged, sortable grid filtered by name. The
 * grid supports inline edit and delete, a form adds a templet that can be based on another one,
 * and a link deletes all checked rows. Every change goes through SalesManager and then rebinds the
 * grid through BindAdminPriceTemplets, which rebuilds the query from the page-size dropdown, the
 * pager, the grid's sort and the name filter. Names and remarks are HTML-encoded both when saved
 * and when used as a filter, so stored text and searched text match.
 */
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Backstage.Controls
{
	[ParseChildren(true), PrivilegeCheck(Resource.PriceTemplets)]
	public class AdminPriceTemplets : AdminFramedTemplatedWebControl
	{
		/// <summary>
		/// Rows carry the templet id as data key, a "checkboxCol" check box, and the edit-mode
		/// boxes txtEditTempletName and txtEditTempletRemark.
		/// </summary>
		private CustomGridView grdAdminPriceTemplet;

		private CurrentPage currentPage;

		private Pager pager;

		private DefaultButtonTextBox txtAddTempletName;

		private DefaultButtonTextBox txtAddTempletRemark;

		/// <summary>
		/// Lists existing templets; its selected value becomes the ApplyTempletId of a new templet.
		/// </summary>
		private PriceTempletDropDownList dropPriceTemplet;

		private IButton btnAddAdminPriceTemplet;

		private LinkButton lkbDeleteCheck;

		private DefaultButtonTextBox txtTempletName;

		private PageSizeDropDownList dropPageSize;

		private IButton btnQueryAdminPriceTemplet;

		protected override void OnInit(EventArgs e)
		{
			if (base.SkinName == null)
			{
				base.ExternalSkinFileName = "Admin/Sales/Skin-AdminPriceTemplets.ascx";
			}
			else
			{
				base.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}

		/// <summary>
		/// Wires the handlers and rebinds dropPriceTemplet on every request, so the list is
		/// refilled before any click handler runs; the grid is bound only on the first request, and
		/// the check-box client script is registered each time.
		/// </summary>
		protected override void AttachChildControls()
		{
			this.grdAdminPriceTemplet = (this.FindControl("grdAdminPriceTemplet") as CustomGridView);
			this.currentPage = (this.FindControl("currentPage") as CurrentPage);
			this.pager = (this.FindControl("pager") as Pager);
			this.txtAddTempletName = (this.FindControl("txtAddTempletName") as DefaultButtonTextBox);
			this.txtAddTempletRemark = (this.FindControl("txtAddTempletRemark") as DefaultButtonTextBox);
			this.dropPriceTemplet = (this.FindControl("dropPriceTemplet") as PriceTempletDropDownList);
			this.btnAddAdminPriceTemplet = ButtonManager.Create(this.FindControl("btnAddAdminPriceTemplet"));
			this.lkbDeleteCheck = (this.FindControl("lkbDeleteCheck") as LinkButton);
			this.txtTempletName = (this.FindControl("txtTempletName") as DefaultButtonTextBox);
			this.dropPageSize = (this.FindControl("dropPageSize") as PageSizeDropDownList);
			this.btnQueryAdminPriceTemplet = ButtonManager.Create(this.FindControl("btnQueryAdminPriceTemplet"));
			this.grdAdminPriceTemplet.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdAdminPriceTemplet_ReBindData);
			this.grdAdminPriceTemplet.RowEditing += new GridViewEditEventHandler(this.grdAdminPriceTemplet_RowEditing);
			this.grdAdminPriceTemplet.RowUpdating += new GridViewUpdateEventHandler(this.grdAdminPriceTemplet_RowUpdating);
			this.grdAdminPriceTemplet.RowCancelingEdit += new GridViewCancelEditEventHandler(this.grdAdminPriceTemplet_RowCancelingEdit);
			this.grdAdminPriceTemplet.RowDeleting += new GridViewDeleteEventHandler(this.grdAdminPriceTemplet_RowDeleting);
			this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
			this.btnAddAdminPriceTemplet.Click += new EventHandler(this.btnAddAdminPriceTemplet_Click);
			this.lkbDeleteCheck.Click += new EventHandler(this.lkbDeleteCheck_Click);
			this.btnQueryAdminPriceTemplet.Click += new EventHandler(this.btnQueryAdminPriceTemplet_Click);
			this.dropPriceTemplet.DataBind();
			if (!base.Page.IsPostBack)
			{
				this.BindAdminPriceTemplets();
			}
			CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
		}

		private void grdAdminPriceTemplet_ReBindData(object sender)
		{
			this.BindAdminPriceTemplets();
		}

		/// <summary>
		/// Returns to the first page so a new name filter does not leave the pager beyond the end
		/// of a shorter result.
		/// </summary>
		private void btnQueryAdminPriceTemplet_Click(object sender, EventArgs e)
		{
			this.pager.PageIndex = 0;
			this.BindAdminPriceTemplets();
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			this.BindAdminPriceTemplets();
		}

		/// <summary>
		/// Templet id 0 marks a new record; validation applies the Enterprise Library rules for
		/// PriceTempletInfo, and every failure message is joined into one notice.
		/// </summary>
		private void btnAddAdminPriceTemplet_Click(object sender, EventArgs e)
		{
			// Name and remark are HTML-encoded before validation, so length rules apply to the
			// encoded text: "&" counts as the five characters "&amp;".
			string templetName = Globals.HtmlEncode(this.txtAddTempletName.Text.Trim().ToString());
			string remark = Globals.HtmlEncode(this.txtAddTempletRemark.Text.Trim().ToString());
			PriceTempletInfo priceTempletInfo = new PriceTempletInfo(0, templetName, remark);
			// ApplyTempletId is set whenever the dropdown has a selected value, converted with
			// SafeInt and 0 as its second argument.
			if (this.dropPriceTemplet.SelectedValue != null)
			{
				priceTempletInfo.ApplyTempletId = new int?(Globals.SafeInt(this.dropPriceTemplet.SelectedValue.ToString(), 0));
			}
			ValidationResults validationResults = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<PriceTempletInfo>(priceTempletInfo);
			if (!validationResults.IsValid)
			{
				string message = string.Empty;
				foreach (ValidationResult validationResult in validationResults)
				{
					message += Formatter.FormatErrorMessage(validationResult.Message);
				}
				this.ShowMsg(message, false);
			}
			else
			{
				// On success the dropdown is also rebound so the new templet can be picked as a
				// base. The input boxes are cleared after either outcome here, but not when
				// validation fails, so the user can correct the text.
				PriceTempletActionStatus priceTempletActionStatus = PriceTempletActionStatus.UnknowError;
				priceTempletActionStatus = SalesManager.AddPriceTemplet(priceTempletInfo);
				if (priceTempletActionStatus == PriceTempletActionStatus.Success)
				{
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AdminPriceTemplets", "IDS_Message_AddAdminPriceTemplet_Success"), true);
					this.dropPriceTemplet.DataBind();
					this.BindAdminPriceTemplets();
				}
				else
				{
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AdminPriceTemplets", "IDS_ErrorMessage_AddAdminPriceTemplet_UnKnowError"), false);
				}
				this.txtAddTempletName.Text = string.Empty;
				this.txtAddTempletRemark.Text = string.Empty;
			}
		}

		private void grdAdminPriceTemplet_RowEditing(object sender, GridViewEditEventArgs e)
		{
			this.grdAdminPriceTemplet.EditIndex = e.NewEditIndex;
			this.BindAdminPriceTemplets();
		}

		/// <summary>
		/// Reads the row id from DataKeys and the edit boxes by id, then encodes and validates them
		/// as the add form does. If validation fails the row stays in edit mode; otherwise edit
		/// mode ends and the grid rebinds, with a message only for UnknowError.
		/// </summary>
		private void grdAdminPriceTemplet_RowUpdating(object sender, GridViewUpdateEventArgs e)
		{
			PriceTempletInfo priceTempletInfo = null;
			PriceTempletActionStatus priceTempletActionStatus = PriceTempletActionStatus.UnknowError;
			int templeId = Convert.ToInt32(this.grdAdminPriceTemplet.DataKeys[e.RowIndex].Value, CultureInfo.InvariantCulture);
			TextBox nameBox = (TextBox)this.grdAdminPriceTemplet.Rows[e.RowIndex].FindControl("txtEditTempletName");
			TextBox remarkBox = (TextBox)this.grdAdminPriceTemplet.Rows[e.RowIndex].FindControl("txtEditTempletRemark");
			string templetName = Globals.HtmlEncode(nameBox.Text.Trim().ToString());
			string remark = Globals.HtmlEncode(remarkBox.Text.Trim().ToString());
			priceTempletInfo = new PriceTempletInfo(templeId, templetName, remark);
			ValidationResults validationResults = Microsoft.Practices.EnterpriseLibrary.Validation.Validation.Validate<PriceTempletInfo>(priceTempletInfo);
			if (!validationResults.IsValid)
			{
				string message = string.Empty;
				foreach (ValidationResult validationResult in validationResults)
				{
					message += Formatter.FormatErrorMessage(validationResult.Message);
				}
				this.ShowMsg(message, false);
			}
			else
			{
				priceTempletActionStatus = SalesManager.UpdatePriceTemplet(priceTempletInfo);
				if (priceTempletActionStatus == PriceTempletActionStatus.UnknowError)
				{
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AdminPriceTemplets", "IDS_ErrorMessage_EditAdminPriceTemplet_UnKnowError"), false);
				}
				// An edit index of -1 takes every row out of edit mode.
				this.grdAdminPriceTemplet.EditIndex = -1;
				this.BindAdminPriceTemplets();
			}
		}

		private void grdAdminPriceTemplet_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
		{
			this.grdAdminPriceTemplet.EditIndex = -1;
			this.BindAdminPriceTemplets();
		}

		/// <summary>
		/// The data key is cast to int, so the grid key must hold an int; on success the grid is
		/// rebound before the message is shown.
		/// </summary>
		private void grdAdminPriceTemplet_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			PriceTempletActionStatus priceTempletActionStatus = PriceTempletActionStatus.UnknowError;
			int templetId = 0;
			templetId = (int)this.grdAdminPriceTemplet.DataKeys[e.RowIndex].Value;
			priceTempletActionStatus = SalesManager.DeletePriceTemplet(templetId);
			if (priceTempletActionStatus == PriceTempletActionStatus.Success)
			{
				this.BindAdminPriceTemplets();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AdminPriceTemplets", "IDS_Message_DeleteAdminPriceTemplet_Success"), true);
			}
			else
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AdminPriceTemplets", "IDS_ErrrorMessage_DeleteAdminPriceTemplet_UnKnowError"), false);
			}
		}

		/// <summary>
		/// Collects the ids of checked rows on the current page only. With none checked it shows a
		/// message and calls nothing; otherwise all the ids go to a single DeletePriceTemplets
		/// call.
		/// </summary>
		private void lkbDeleteCheck_Click(object sender, EventArgs e)
		{
			PriceTempletActionStatus priceTempletActionStatus = PriceTempletActionStatus.UnknowError;
			int checkedCount = 0;
			IList<int> priceTempletIds = new List<int>();
			foreach (GridViewRow gridViewRow in this.grdAdminPriceTemplet.Rows)
			{
				CheckBox checkBox = (CheckBox)gridViewRow.FindControl("checkboxCol");
				if (checkBox.Checked)
				{
					checkedCount++;
					priceTempletIds.Add((int)this.grdAdminPriceTemplet.DataKeys[gridViewRow.RowIndex].Value);
				}
			}
			if (checkedCount == 0)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AdminPriceTemplets", "IDS_ErrorMessage_No_Check"), false, true);
			}
			else
			{
				priceTempletActionStatus = SalesManager.DeletePriceTemplets(priceTempletIds);
				if (priceTempletActionStatus == PriceTempletActionStatus.Success)
				{
					this.BindAdminPriceTemplets();
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AdminPriceTemplets", "IDS_Message_DeleteCheck_Success"), true);
				}
				else
				{
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("AdminPriceTemplets", "IDS_ErrorMessage_DeleteCheck_UnKnowError"), false);
				}
			}
		}

		/// <summary>
		/// The page size from dropPageSize goes to both the query and the pager, the sort comes
		/// from the grid, and the name filter is HTML-encoded like stored names; TotalRecords is
		/// set on the pager and currentPage before CalculateTotalPages.
		/// </summary>
		public void BindAdminPriceTemplets()
		{
			PriceTempletQuery priceTempletQuery = new PriceTempletQuery();
			new Pagination();
			RecordTable recordTable = new RecordTable();
			priceTempletQuery.Page.PageSize = this.dropPageSize.SelectedValue;
			this.pager.PageSize = this.dropPageSize.SelectedValue;
			priceTempletQuery.Page.PageIndex = this.pager.PageIndex;
			priceTempletQuery.Page.SortBy = this.grdAdminPriceTemplet.SortOrderBy;
			priceTempletQuery.Page.SortOrder = this.grdAdminPriceTemplet.SortOrder;
			priceTempletQuery.TempletName = Globals.HtmlEncode(this.txtTempletName.Text.Trim().ToString());
			recordTable = SalesManager.GetPriceTemplets(priceTempletQuery);
			this.grdAdminPriceTemplet.DataSource = recordTable.Items;
			this.grdAdminPriceTemplet.DataBind();
			this.pager.TotalRecords = (this.currentPage.TotalRecords = recordTable.TotalRecords);
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
			CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
		}
	}
}
