/*
 * Admin control that lists, searches, pages, adds, renames and deletes the customer lookup lists
 * of one product category, the category coming from the CategoryId query string.
 * AttachChildControls finds the skin's child controls by ID and subscribes the handlers. On the
 * first request it also checks the category and binds the grid. Paging, searching, edit-state
 * changes and successful adds or deletes all end in BindCustomerLookupLists. That method rebuilds
 * the query from the page-size drop-down, pager index, grid sort and search box, so the grid
 * follows the current filter. Names are HTML-encoded before validation, storage or searching.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using System.Globalization;
namespace Lanvoza.Backstage.Controls
{
	/// <summary>
	/// ParseChildren(true) makes nested markup inside the control's tag map to properties rather
	/// than to child controls.
	/// </summary>
	[ParseChildren(true), PrivilegeCheck(Resource.SalesCategory)]
	public class CustomerLookupList : AdminFramedTemplatedWebControl
	{
		#region 控件变量定义
		/// <summary>
		/// These fields stay null until AttachChildControls looks them up by ID in the skin file,
		/// so the handlers below depend on it having run.
		/// </summary>
		private Literal lblProductTemplet;
		private CustomGridView grdCustomerLookupList;
		private CurrentPage currentPage;
		private Pager pager;
		private DefaultButtonTextBox txtAddLookupListName;
		private IButton btnAddCustomerLookupList;
		private LinkButton lkbDeleteCheck;
		private DefaultButtonTextBox txtLookupListName;
		private PageSizeDropDownList dropPageSize;
		private IButton btnQueryCustomerLookupList;
		#endregion

		protected override void OnInit(EventArgs e)
		{
			// With no SkinName set, the default product-catalog skin is loaded.
			if (SkinName == null)
			{
				ExternalSkinFileName = "Admin/ProductCatalog/Skin-CustomerLookupList.ascx";
			}
			else
			{
				ExternalSkinFileName = SkinName;
			}
			base.OnInit(e);
		}

		protected override void AttachChildControls()
		{
			this.lblProductTemplet = (Literal)this.FindControl("lblProductTemplet");
			this.grdCustomerLookupList = (CustomGridView)this.FindControl("grdCustomerLookupList");
			this.currentPage = (CurrentPage)this.FindControl("currentPage");
			this.pager = (Pager)this.FindControl("pager");
			this.txtAddLookupListName = (DefaultButtonTextBox)this.FindControl("txtAddLookupListName");
			this.btnAddCustomerLookupList = ButtonManager.Create(this.FindControl("btnAddCustomerLookupList"));
			this.lkbDeleteCheck = (LinkButton)this.FindControl("lkbDeleteCheck");
			this.txtLookupListName = (DefaultButtonTextBox)this.FindControl("txtLookupListName");
			this.dropPageSize = (PageSizeDropDownList)this.FindControl("dropPageSize");
			this.btnQueryCustomerLookupList = ButtonManager.Create(this.FindControl("btnQueryCustomerLookupList"));
			// Handlers are attached on every request, postbacks included, because the grid, pager
			// and button events are raised during postback processing.
			this.grdCustomerLookupList.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdCustomerLookupList_ReBindData);
			this.grdCustomerLookupList.RowEditing += new GridViewEditEventHandler(this.grdCustomerLookupList_RowEditing);
			this.grdCustomerLookupList.RowUpdating += new GridViewUpdateEventHandler(this.grdCustomerLookupList_RowUpdating);
			this.grdCustomerLookupList.RowCancelingEdit += new GridViewCancelEditEventHandler(this.grdCustomerLookupList_RowCancelingEdit);
			this.grdCustomerLookupList.RowDeleting += new GridViewDeleteEventHandler(this.grdCustomerLookupList_RowDeleting);
			this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
			this.btnAddCustomerLookupList.Click += new EventHandler(this.btnAddCustomerLookupList_Click);
			this.lkbDeleteCheck.Click += new EventHandler(this.lkbDeleteCheck_Click);
			this.btnQueryCustomerLookupList.Click += new EventHandler(this.btnQueryCustomerLookupList_Click);
			// The grid is bound here only on the first request. On postbacks the handlers rebind
			// it after they change paging, edit state or data.
			if (!Page.IsPostBack)
			{
				// GetCategoryId yields 0 when the query string value is missing or not a number,
				// so such requests are sent back to the top-category page.
				if (this.GetCategoryId == 0)
				{
					HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_TopCategories"));
				}
				else
				{
					CategoryInfo category = ProductCatalog.GetCategory(this.GetCategoryId);
					if (category == null)
					{
						HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_TopCategories"));
					}
					// The resource string is a format string whose {0} receives the category name.
					this.lblProductTemplet.Text = string.Format((string)HttpContext.GetGlobalResourceObject("CustomerLookupList", "IDS_Label_CurrentProductTemplet"), category.Name);
					this.BindCustomerLookupLists();
				}
			}
			// This registration repeats on every request. BindCustomerLookupLists runs it again
			// because rebinding creates new checkbox rows.
			CheckBoxColumn.RegisterClientCheckEvents(this.Page, base.Page.Form.ClientID);
		}

		private void grdCustomerLookupList_ReBindData(object sender)
		{
			this.BindCustomerLookupLists();
		}

		private void btnQueryCustomerLookupList_Click(object sender, EventArgs e)
		{
			// Searching resets to the first page, so a narrower filter does not leave the pager
			// past its last page (e.g. sitting on page 5 when the new result has one page).
			this.pager.PageIndex = 0;
			this.BindCustomerLookupLists();
		}

		private void pager_IndexChanged(object sender, EventArgs e)
		{
			this.BindCustomerLookupLists();
		}

		private void btnAddCustomerLookupList_Click(object sender, EventArgs e)
		{
			// The name is HTML-encoded before validation and storage, so validators see the
			// encoded length: "A&B" becomes "A&amp;B", 7 characters. The search box is encoded the
			// same way, so filters compare against stored text.
			string lookupListName = Globals.HtmlEncode(this.txtAddLookupListName.Text.Trim().ToString());
			CustomerLookupListInfo lookupListInfo = new CustomerLookupListInfo(this.GetCategoryId, 0, lookupListName);
			ValidationResults results = Validation.Validate<CustomerLookupListInfo>(lookupListInfo);
			if (!results.IsValid)
			{
				string msg = string.Empty;
				foreach (ValidationResult result in results)
				{
					msg += Formatter.FormatErrorMessage(result.Message);
				}
				this.ShowMsg(msg, false);
			}
			else
			{
				CustomerLookupListActionStatus status = CustomerLookupListActionStatus.UnknowError;
				// Only Success shows the success message and rebinds. Any other status gets the
				// generic error message.
				status = ProductCatalogManager.AddCustomerLookupList(lookupListInfo);
				if (status == CustomerLookupListActionStatus.Success)
				{
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupList", "IDS_Message_AddCustomerLookupList_Success"), true);
					this.BindCustomerLookupLists();
				}
				else
				{
					this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupList", "IDS_Message_AddCustomerLookupList_UnKnowError"), false);
				}
			}
			// The input box is cleared whatever the outcome, including after a validation failure.
			this.txtAddLookupListName.Text = string.Empty;
		}

		private void grdCustomerLookupList_RowEditing(object sender, GridViewEditEventArgs e)
		{
			this.grdCustomerLookupList.EditIndex = e.NewEditIndex;
			this.BindCustomerLookupLists();
		}

		private void grdCustomerLookupList_RowUpdating(object sender, GridViewUpdateEventArgs e)
		{
			CustomerLookupListInfo lookupListInfo = null;
			CustomerLookupListActionStatus updateStatus = CustomerLookupListActionStatus.UnknowError;
			// The list id comes from the grid's DataKeys for the row, not from displayed cell
			// text.
			int lookListId = Convert.ToInt32(this.grdCustomerLookupList.DataKeys[e.RowIndex].Value, CultureInfo.InvariantCulture);
			// The edit template must contain a TextBox with ID txtEditLookupListName, or the cast
			// on the next line fails.
			TextBox txtLookupListName = (TextBox)this.grdCustomerLookupList.Rows[e.RowIndex].FindControl("txtEditLookupListName");
			string lookupListName = Globals.HtmlEncode(txtLookupListName.Text.Trim().ToString());
			lookupListInfo = new CustomerLookupListInfo(this.GetCategoryId, lookListId, lookupListName);
			ValidationResults results = Validation.Validate<CustomerLookupListInfo>(lookupListInfo);
			if (!results.IsValid)
			{
				string msg = string.Empty;
				foreach (ValidationResult result in results)
				{
					msg += Formatter.FormatErrorMessage(result.Message);
				}
				this.ShowMsg(msg, false);
				// Returning here keeps the row in edit mode so the user can correct the name.
				return;
			}
			updateStatus = ProductCatalogManager.UpdateCustomerLookupList(lookupListInfo);
			// Only UnknowError is reported. Every other status leaves edit mode silently below.
			if (updateStatus == CustomerLookupListActionStatus.UnknowError)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupList", "IDS_Message_EditCustomerLookupList_UnKnowError"), false);
			}
			// EditIndex -1 takes the grid out of edit mode before rebinding.
			this.grdCustomerLookupList.EditIndex = -1;
			this.BindCustomerLookupLists();
		}

		private void grdCustomerLookupList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
		{
			this.grdCustomerLookupList.EditIndex = -1;
			this.BindCustomerLookupLists();
		}

		private void grdCustomerLookupList_RowDeleting(object sender, GridViewDeleteEventArgs e)
		{
			CustomerLookupListActionStatus deleteStatus = CustomerLookupListActionStatus.UnknowError;
			int lookuplistId = 0;
			// A direct cast, so the DataKeys value must already be a boxed int.
			lookuplistId = (int)this.grdCustomerLookupList.DataKeys[e.RowIndex].Value;
			deleteStatus = ProductCatalogManager.DeleteCustomerLookupList(this.GetCategoryId, lookuplistId);
			if (deleteStatus == CustomerLookupListActionStatus.Success)
			{
				// Images are removed only after the list deletion itself reports Success.
				ProductCatalogManager.DeleteImagesfromCustomerLookupLists(lookuplistId);
				this.BindCustomerLookupLists();
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupList", "IDS_Message_DeleteCustomerLookupList_Success"), true);
				return;
			}
			// A list still in use is not deleted, and the grid is not rebound.
			if (deleteStatus == CustomerLookupListActionStatus.CustomerLookupListInUse)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupList", "IDS_Message_DeleteCustomerLookupList_ProductOptionsListInUse"), false, true);
				return;
			}
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupList", "IDS_ErrrorMessage_DeleteCustomerLookupList_UnKnowError"), false);
		}

		private void lkbDeleteCheck_Click(object sender, EventArgs e)
		{
			CheckBox chkCol;
			IList<int> itemToDel = new List<int>();
			// Only rows on the current grid page are checked. Selections on other pages are not
			// seen.
			foreach (GridViewRow row in this.grdCustomerLookupList.Rows)
			{
				chkCol = (CheckBox)row.FindControl("checkboxCol");
				if (chkCol.Checked)
				{
					itemToDel.Add((int)this.grdCustomerLookupList.DataKeys[row.RowIndex].Value);
				}
			}
			if (itemToDel.Count == 0)
			{
				this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupList", "IDS_ErrorMessage_No_Check"), false, true);
				return;
			}
			int count = ProductCatalogManager.DeleteCustomerLookupLists(this.GetCategoryId, itemToDel);
			// Image cleanup runs only when the reported count equals the number selected. For
			// example, if 3 are checked and 2 are deleted, no images are removed, yet the success
			// message below is still shown.
			if (count == itemToDel.Count)
			{
				ProductCatalogManager.DeleteImagesfromCustomerLookupLists(itemToDel);
			}
			itemToDel.Clear();
			this.BindCustomerLookupLists();
			this.ShowMsg((string)HttpContext.GetGlobalResourceObject("CustomerLookupList", "IDS_Message_DeleteCheck_Success"), true);
		}

		/// <summary>
		/// Builds a Pagination from the UI state and fetches one page of lists for the category. It
		/// then refreshes the grid, pager and CurrentPage display from the returned totals.
		/// </summary>
		public void BindCustomerLookupLists()
		{
			Pagination page = new Pagination();
			RecordSet<int, CustomerLookupListInfo> supplierList = new RecordSet<int, CustomerLookupListInfo>();
			page.PageSize = this.dropPageSize.SelectedValue;
			// The pager gets the same page size as the query, so its page count matches the
			// records returned.
			this.pager.PageSize = this.dropPageSize.SelectedValue;
			page.PageIndex = this.pager.PageIndex;
			page.SortBy = this.grdCustomerLookupList.SortOrderBy;
			page.SortOrder = this.grdCustomerLookupList.SortOrder;
			// The search text is encoded the same way as stored names, so the filter compares like
			// with like.
			string lookupListName = Globals.HtmlEncode(this.txtLookupListName.Text.Trim().ToString());
			CustomerLookupListQuery query = new CustomerLookupListQuery(this.GetCategoryId, page, lookupListName);
			supplierList = ProductCatalogManager.GetCustomerLookupLists(this.GetCategoryId, query);
			this.grdCustomerLookupList.DataSource = supplierList.Items;
			this.grdCustomerLookupList.DataBind();
			// TotalRecords is set on both the pager and the display before CalculateTotalPages is
			// called.
			this.pager.TotalRecords = this.currentPage.TotalRecords = supplierList.TotalRecords;
			this.currentPage.TotalPages = this.pager.CalculateTotalPages();
			this.currentPage.PageIndex = this.pager.PageIndex;
			CheckBoxColumn.RegisterClientCheckEvents(this.Page, base.Page.Form.ClientID);
		}

		protected int GetCategoryId
		{
			get
			{
				// Falls back to 0 when CategoryId is absent or not an integer.
				return Globals.SafeInt(base.Page.Request.QueryString["CategoryId"], 0);
			}
		}
	}
}
