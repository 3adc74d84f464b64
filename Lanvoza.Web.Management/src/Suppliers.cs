/*
 * Lists suppliers ten per page and uses one form both to add a supplier and to edit the selected
 * one. The grid's SelectedIndex decides the mode: below zero means adding. Otherwise the id of the
 * row chosen for editing is kept in view state, and the submit saves to that id. Form text is
 * trimmed and HTML-encoded before saving, and decoded when loaded back for editing. Deleting,
 * cancelling or a successful edit clears the selection and the form, so the page returns to add
 * mode.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Web.Management
{
	[ParseChildren(true), PrivilegeCheck(Privilege.SupplierManager)]
	public class Suppliers : AdminFramedTemplatedWebControl
	{
		private GridView grdSuppliers;
		private ASPNET.WebControls.Pager pager;
		private IButton lkbtnDeleteCheck;
		private TextBox txtSupplierName;
		private TextBox txtContace;
		private TextBox txtTellPhone;
		private TextBox txtCellPhone;
		private TextBox txtaddress;
		private TextBox txtRemark;
		private IButton btnSubmitSuppliers;
		private IButton btnCancel;
		private Literal lblSupplierTitle;
		protected override void AttachChildControls()
		{
			grdSuppliers = (GridView)FindControl("grdSuppliers");
			pager = (ASPNET.WebControls.Pager)FindControl("pager");
			lkbtnDeleteCheck = ButtonManager.Create(FindControl("lkbtnDeleteCheck"));
			txtSupplierName = (TextBox)FindControl("txtSupplierName");
			txtContace = (TextBox)FindControl("txtContace");
			txtTellPhone = (TextBox)FindControl("txtTellPhone");
			txtCellPhone = (TextBox)FindControl("txtCellPhone");
			txtaddress = (TextBox)FindControl("txtaddress");
			txtRemark = (TextBox)FindControl("txtRemark");
			btnSubmitSuppliers = ButtonManager.Create(FindControl("btnSubmitSuppliers"));
			btnCancel = ButtonManager.Create(FindControl("btnCancel"));
			lblSupplierTitle = (Literal)FindControl("lblSupplierTitle");
			// Runs on every request so that the title, submit text and cancel button match the
			// current selection.
			DisplayControl();
			grdSuppliers.RowDeleting += new GridViewDeleteEventHandler(grdSuppliers_RowDeleting);
			grdSuppliers.RowEditing += new GridViewEditEventHandler(grdSuppliers_RowEditing);
			pager.IndexChanged += new System.EventHandler(pager_IndexChanged);
			btnCancel.Click += new System.EventHandler(btnCancel_Click);
			btnSubmitSuppliers.Click += new System.EventHandler(btnSubmitSuppliers_Click);
			lkbtnDeleteCheck.Click += new System.EventHandler(lkbtnDeleteCheck_Click);
			if (!Page.IsPostBack)
			{
				this.BindSupplier();
			}
			// Client checkbox events are registered on every request, not only on the first load.
			CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
		}
		/// <summary>
		/// Deletes each checked supplier on the current page, leaving edit mode first. With no rows
		/// checked, only a warning is shown and the grid is not rebound.
		/// </summary>
		private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
		{
			int checkedCount = 0;
			foreach (GridViewRow gridViewRow in this.grdSuppliers.Rows)
			{
				CheckBox checkBox = (CheckBox)gridViewRow.FindControl("checkboxCol");
				if (checkBox.Checked)
				{
					this.CanelEdit();
					checkedCount++;
					int rowIndex = gridViewRow.RowIndex;
					int supplierId = (int)this.grdSuppliers.DataKeys[rowIndex].Value;
					ProductCatalog.DeleteSupplier(supplierId);
				}
			}
			if (checkedCount == 0)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Suppliers", "IDS_ErrorMessage_Delete_NoValue"), false, true);
				return;
			}
			this.BindSupplier();
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Suppliers", "IDS_Message_Delete_Success"), true);
		}
		/// <summary>
		/// Builds the supplier from trimmed, HTML-encoded form fields. In add mode the supplier is
		/// created; otherwise the id saved by grdSuppliers_RowEditing is attached and the record
		/// updated.
		/// </summary>
		private void btnSubmitSuppliers_Click(object sender, EventArgs e)
		{
			if (this.IsCreateNew)
			{
				SupplierInfo supplierInfo = new SupplierInfo();
				supplierInfo.Name = Globals.HtmlEncode(this.txtSupplierName.Text.Trim());
				supplierInfo.TelPhone = Globals.HtmlEncode(this.txtTellPhone.Text.Trim());
				supplierInfo.CellPhone = Globals.HtmlEncode(this.txtCellPhone.Text.Trim());
				supplierInfo.Address = Globals.HtmlEncode(this.txtaddress.Text.Trim());
				supplierInfo.Remark = Globals.HtmlEncode(this.txtRemark.Text.Trim());
				supplierInfo.Contact = Globals.HtmlEncode(this.txtContace.Text.Trim());
				this.AddSupplier(supplierInfo);
				return;
			}
			SupplierInfo editedSupplier = new SupplierInfo();
			editedSupplier.SupplierId = (int)this.ViewState["supplierId"];
			editedSupplier.Name = Globals.HtmlEncode(this.txtSupplierName.Text.Trim());
			editedSupplier.TelPhone = Globals.HtmlEncode(this.txtTellPhone.Text.Trim());
			editedSupplier.CellPhone = Globals.HtmlEncode(this.txtCellPhone.Text.Trim());
			editedSupplier.Address = Globals.HtmlEncode(this.txtaddress.Text.Trim());
			editedSupplier.Remark = Globals.HtmlEncode(this.txtRemark.Text.Trim());
			editedSupplier.Contact = Globals.HtmlEncode(this.txtContace.Text.Trim());
			this.UpdateSupplier(editedSupplier);
		}
		/// <summary>
		/// On success the grid is rebound and the fields cleared for the next entry; on failure the
		/// input stays.
		/// </summary>
		private void AddSupplier(SupplierInfo supplier)
		{
			if (ProductCatalog.CreateSupplier(supplier))
			{
				this.BindSupplier();
				this.Reset();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Suppliers", "IDS_Message_AddSupplierSuccess"), true);
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Suppliers", "IDS_ErrorMessage_UnknowError"), false);
		}
		/// <summary>
		/// A successful update returns to add mode and rebinds without a message; a failure keeps
		/// edit mode and the input.
		/// </summary>
		private void UpdateSupplier(SupplierInfo supplier)
		{
			if (ProductCatalog.UpdateSupplier(supplier))
			{
				this.CanelEdit();
				this.BindSupplier();
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Suppliers", "IDS_ErrorMessage_UnknowError"), false);
		}
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.CanelEdit();
		}
		/// <summary>
		/// Loads the row's supplier into the form with HTML decoded, stores its id for the later
		/// save, and selects the row so that IsCreateNew turns false; the grid's edit index itself
		/// is not set. If the supplier is not found, nothing changes.
		/// </summary>
		private void grdSuppliers_RowEditing(object sender, GridViewEditEventArgs e)
		{
			int id = (int)this.grdSuppliers.DataKeys[e.NewEditIndex].Value;
			SupplierInfo supplier = ProductCatalog.GetSupplier(id);
			if (supplier != null)
			{
				this.ViewState["supplierId"] = supplier.SupplierId;
				this.txtSupplierName.Text = Globals.HtmlDecode(supplier.Name);
				this.txtContace.Text = Globals.HtmlDecode(supplier.Contact);
				this.txtTellPhone.Text = Globals.HtmlDecode(supplier.TelPhone);
				this.txtCellPhone.Text = Globals.HtmlDecode(supplier.CellPhone);
				this.txtaddress.Text = Globals.HtmlDecode(supplier.Address);
				this.txtRemark.Text = Globals.HtmlDecode(supplier.Remark);
				this.grdSuppliers.SelectedIndex = e.NewEditIndex;
				this.DisplayControl();
			}
		}
		private void grdSuppliers_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			// Leaves edit mode before deleting, so the form is cleared whichever row is removed.
			this.CanelEdit();
			if (ProductCatalog.DeleteSupplier((int)this.grdSuppliers.DataKeys[e.RowIndex].Value))
			{
				this.BindSupplier();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Suppliers", "IDS_Message_Delete_Success"), true);
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Suppliers", "IDS_ErrorMessage_UnknowError"), false);
		}
		/// <summary>
		/// The selection is cleared before DisplayControl runs, because DisplayControl reads
		/// IsCreateNew from it to show the add-mode labels.
		/// </summary>
		private void CanelEdit()
		{
			this.grdSuppliers.SelectedIndex = -1;
			this.Reset();
			this.DisplayControl();
		}
		private void Reset()
		{
			this.txtSupplierName.Text = string.Empty;
			this.txtContace.Text = string.Empty;
			this.txtTellPhone.Text = string.Empty;
			this.txtCellPhone.Text = string.Empty;
			this.txtaddress.Text = string.Empty;
			this.txtRemark.Text = string.Empty;
		}
		/// <summary>
		/// True when no grid row is selected; this one value switches the form between adding and
		/// editing.
		/// </summary>
		private bool IsCreateNew
		{
			get
			{
				return this.grdSuppliers.SelectedIndex < 0;
			}
		}
		/// <summary>
		/// Add mode hides the cancel button and uses the add title and Add button text; edit mode
		/// shows cancel and uses the edit title and Save text.
		/// </summary>
		private void DisplayControl()
		{
			this.btnCancel.Visible = !this.IsCreateNew;
			if (this.IsCreateNew)
			{
				this.lblSupplierTitle.Text = (string)HttpContext.GetGlobalResourceObject("Suppliers", "IDS_Title_AddSuppliers");
				this.btnSubmitSuppliers.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add");
				return;
			}
			this.lblSupplierTitle.Text = (string)HttpContext.GetGlobalResourceObject("Suppliers", "IDS_Title_EditSuppliers");
			this.btnSubmitSuppliers.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save");
		}
		/// <summary>
		/// Fetches the pager's current page with ten rows per page; the total count comes back
		/// through the out parameter and sizes the pager.
		/// </summary>
		private void BindSupplier()
		{
			int totalRecords = 0;
			IList<SupplierInfo> suppliers = ProductCatalog.GetSuppliers(this.pager.PageIndex, 10, out totalRecords);
			this.grdSuppliers.DataSource = suppliers;
			this.grdSuppliers.DataBind();
			this.pager.TotalRecords = totalRecords;
			this.pager.PageSize = 10;
		}
		private void pager_IndexChanged(object sender, EventArgs e)
		{
			this.BindSupplier();
		}
	}
}
