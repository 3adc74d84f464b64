/*
 * Admin control that lists regions in a paged grid and edits them through one shared form. The
 * grid shows top-level regions, or the child regions of the region given by the ParentId query
 * string. The grid's SelectedIndex also records the form's mode: below zero means add, otherwise
 * the form edits the region whose id RowEditing stored in ViewState["RegionId"]. Paging, create,
 * update, delete and reordering all rebind through BindDate, which reads ParentId again on each
 * call, so the grid always shows the same level. AttachChildControls finds the skin's controls and
 * wires the handlers, and binds data only on the first request.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Lanvoza.Web.Controls;

namespace Lanvoza.Backstage.Controls
{
    [PrivilegeCheck(Resource.MenuRegions)]
    [ParseChildren(true)]
    public class Regions : AdminFramedTemplatedWebControl
    {
        private GridView grdRegions;
        private IButton btnDelete;

        /// <summary>
        /// Table row that holds the area drop-down. LoadAreas makes it visible only at top level.
        /// </summary>
        private HtmlTableRow tblrAreas;
        private AreasDropDownList dropAreas;
        private TextBox txtRegionName;
        private DropDownList dropRegions;
        private TextBox txtDisplaySequence;
        private IButton btnSubmitRegions;
        private IButton btnCancel;

        private Literal lblRegionsTitle;
        private CurrentPage currentPage;
        private Pager pager;
        private RegionsNavigation regionNavigation;
        private IButton lkbtnDeleteCheck;

        /// <summary>
        /// The skin path is set before base.OnInit runs, so the base class sees the chosen path
        /// during its own init. A skin named by the caller overrides the default.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
                this.ExternalSkinFileName = "Admin/Logistics/Skin-Regions.ascx";
            else
                this.ExternalSkinFileName = this.SkinName;

            base.OnInit(e);
        }

        /// <summary>
        /// Each control is looked up by id in the loaded skin. If an id is missing, FindControl
        /// gives null, and the first use of that field throws NullReferenceException. If a control
        /// has the wrong type, the cast throws.
        /// </summary>
        protected override void AttachChildControls()
        {
            tblrAreas = (HtmlTableRow)this.FindControl("tblrAreas");
            dropAreas = (AreasDropDownList)this.FindControl("dropAreas");
            grdRegions = (GridView)this.FindControl("grdRegions");
            currentPage = (CurrentPage)this.FindControl("currentPage");
            pager = (Pager)this.FindControl("pager");
            btnDelete = ButtonManager.Create(FindControl("btnDelete"));

            txtRegionName = (TextBox)this.FindControl("txtRegionName");
            dropRegions = (DropDownList)this.FindControl("dropRegions");
            txtDisplaySequence = (TextBox)this.FindControl("txtDisplaySequence");
            btnSubmitRegions = ButtonManager.Create(this.FindControl("btnSubmitRegions"));
            btnCancel = ButtonManager.Create(this.FindControl("btnCancel"));
            regionNavigation = (RegionsNavigation)this.FindControl("regionNavigation");

            lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
            lblRegionsTitle = (Literal)this.FindControl("lblRegionsTitle");
            // Registers the client-side select-all script for the grid's check-box column against
            // the page form.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, Page.Form.ClientID);
            // Sets the form title, the submit text and the cancel button's visibility from the
            // grid's current SelectedIndex.
            this.DisplayControl();

            this.grdRegions.RowCommand += new GridViewCommandEventHandler(this.grdRegions_RowCommand);
            this.grdRegions.RowEditing += new GridViewEditEventHandler(this.grdRegions_RowEditing);
            this.grdRegions.RowDeleting += new GridViewDeleteEventHandler(this.grdRegions_RowDeleting);
            this.btnSubmitRegions.Click += new EventHandler(this.btnSubmitRegions_Click);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            lkbtnDeleteCheck.Click += new EventHandler(lkbtnDeleteCheck_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            // Binds only on the first request. On a postback the grid keeps its rows and DataKeys
            // from view state, so the handlers can read region ids before they rebind.
            if (!Page.IsPostBack)
            {
                this.dropAreas.DataBind();
                this.LoadAreas();

                this.BindDate();
            }
        }

        private void LoadAreas()
        {
            this.EnsureChildControls();

            // Only at top level, when there is no ParentId, is the area row switched on. Under a
            // parent it keeps whatever visibility the skin gave it.
            if (this.tblrAreas != null && this.Page.Request.QueryString["ParentId"] == null)
            {
                this.tblrAreas.Visible = true;
            }
        }

        /// <summary>
        /// With ParentId present, the navigation control gets that region's info and the grid shows
        /// its children; otherwise the grid shows top-level regions. SafeInt falls back to 0, so a
        /// value such as ParentId=abc is treated as parent 0.
        /// </summary>
        private void BindDate()
        {
            if (this.Page.Request.QueryString["ParentId"] != null)
            {
                regionNavigation.Regions = Sales.GetRegionsInfo(Globals.SafeInt(this.Page.Request.QueryString["ParentId"].ToString(), 0));
                this.BindSubRegions(Globals.SafeInt(this.Page.Request.QueryString["ParentId"].ToString(), 0));
            }
            else
            {
                this.BindMainRegions();
            }
        }

        /// <summary>
        /// Fetches one page of child regions, using the site-wide page size and the pager's current
        /// index. TotalRecords must be assigned to the pager before CalculateTotalPages is called
        /// on the next line. The same count is also copied into currentPage.
        /// </summary>
        private void BindSubRegions(int parentId)
        {
            Pagination pagin = new Pagination();
            RecordTable table = new RecordTable();
            pagin.PageSize = HiContext.Current.SiteSettings.PageSize;
            pagin.PageIndex = pager.PageIndex;
            table = SalesManager.GetSubRegions(parentId, pagin);

            grdRegions.DataSource = table.Items;
            grdRegions.DataBind();

            pager.TotalRecords = currentPage.TotalRecords = table.TotalRecords;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
        }

        /// <summary>
        /// Same paging steps as BindSubRegions, but it fetches top-level regions and has no parent
        /// filter.
        /// </summary>
        private void BindMainRegions()
        {
            Pagination pagin = new Pagination();
            RecordTable table = new RecordTable();
            pagin.PageSize = HiContext.Current.SiteSettings.PageSize;
            pagin.PageIndex = pager.PageIndex;
            table = SalesManager.GetMainRegions(pagin);

            grdRegions.DataSource = table.Items;
            grdRegions.DataBind();

            pager.TotalRecords = currentPage.TotalRecords = table.TotalRecords;
            currentPage.TotalPages = pager.CalculateTotalPages();
            currentPage.PageIndex = pager.PageIndex;
        }

        /// <summary>
        /// The pager has already updated its PageIndex, so rebinding fetches the newly chosen page.
        /// </summary>
        private void pager_IndexChanged(object sender, EventArgs e)
        {

            BindDate();
        }

        /// <summary>
        /// The clicked button's NamingContainer is its GridViewRow, and that row's index selects
        /// the region id from DataKeys. "Fall" moves the region down the display order through
        /// DESCRegionDisplaySequence, and "Rise" moves it up through ASCRegionsDisplaySequence.
        /// Each move then rebinds the grid.
        /// </summary>
        private void grdRegions_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            GridViewRow currentRow = (GridViewRow)((Control)e.CommandSource).NamingContainer;
            int rowIndex = currentRow.RowIndex;
            int regionId = (int)grdRegions.DataKeys[rowIndex].Value;

            if (e.CommandName == "Fall")
            {
                if (rowIndex == grdRegions.Rows.Count)
                {
                    return;
                }
                SalesManager.DESCRegionDisplaySequence(regionId);
                BindDate();
            }
            else if (e.CommandName == "Rise")
            {
                // The first row on the page cannot rise, so no call is made and the grid is not
                // rebound.
                if (rowIndex == 0)
                {
                    return;
                }
                SalesManager.ASCRegionsDisplaySequence(regionId);
                BindDate();
            }

        }

        /// <summary>
        /// Leaves edit mode first, so the form cannot stay pointed at a region that is about to be
        /// deleted. The grid is rebound only on Success. An UnDelete status shows the forbid
        /// message through the three-argument ShowMsg; any other status shows the generic error.
        /// </summary>
        private void grdRegions_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            this.CanelEdit();
            RegionsActionStatus status = SalesManager.DeleteRegion((int)grdRegions.DataKeys[e.RowIndex].Value);

            if (status == RegionsActionStatus.Success)
            {
                BindDate();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Regions", "IDS_Message_DeleteSuccess"), true);
            }
            else if (status == RegionsActionStatus.UnDelete)
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Regions", "IDS_ErrorMessage_DeleteForbid"), false, true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Regions", "IDS_ErrorMessage_UnknowError"), false);
            }
        }

        /// <summary>
        /// Collects the DataKeys ids of every row whose "checkboxCol" box is ticked and deletes
        /// them in one call. The returned count decides the message. When nothing is ticked, the
        /// list is empty, and a count of 0 shows the "nothing checked" message.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            CheckBox cb;
            IList<int> regions = new List<int>();

            foreach (GridViewRow row in grdRegions.Rows)
            {
                cb = (CheckBox)row.FindControl("checkboxCol");
                if (cb.Checked)
                {
                    // Runs once for each ticked row. Repeating it has the same effect as running
                    // it once: edit mode ends if at least one row is ticked.
                    this.CanelEdit();
                    int regionId = (int)grdRegions.DataKeys[row.RowIndex].Value;
                    regions.Add(regionId);
                }
            }

            int count = SalesManager.DeleteRegions(regions);

            if (count > 0)
            {
                this.BindDate();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Regions", "IDS_Message_DeleteSuccess"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Regions", "IDS_ErrorMessage_NOCheck"), false);
            }
        }

        /// <summary>
        /// Reloads the region by its DataKeys id and copies it into the shared form. The grid's
        /// EditIndex is never set, so the row itself stays in display mode. Setting SelectedIndex
        /// to the row switches IsCreateNew to false, and DisplayControl then shows the edit title,
        /// the Save text and the cancel button.
        /// </summary>
        private void grdRegions_RowEditing(object sender, GridViewEditEventArgs e)
        {
            this.BindDate();
            RegionsInfo region = Sales.GetRegionsInfo((int)grdRegions.DataKeys[e.NewEditIndex].Value);

            dropAreas.SelectedValue = region.AreaId;
            // Names are stored HTML-encoded by the submit handler, so they are decoded for display
            // in the text box.
            txtRegionName.Text = Globals.HtmlDecode(region.RegionName);
            txtDisplaySequence.Text = region.DisplaySequence.ToString(CultureInfo.InvariantCulture);
            // Kept in ViewState so the id is still available on the later postback from the submit
            // button.
            ViewState["RegionId"] = region.RegionId;
            grdRegions.SelectedIndex = e.NewEditIndex;
            this.DisplayControl();
        }

        /// <summary>
        /// parentId stays null at top level; under a parent it is the query value, or 0 if that
        /// value is not numeric. IsCreateNew picks the branch. Both branches validate the
        /// RegionsInfo with Enterprise Library validation, join every formatted error into one
        /// message, and stop without saving if any rule fails.
        /// </summary>
        private void btnSubmitRegions_Click(object sender, EventArgs e)
        {
            int? parentId = null;
            if (this.Page.Request.QueryString["ParentId"] != null)
                parentId = Globals.SafeInt(this.Page.Request.QueryString["ParentId"].ToString(),0);

            if (IsCreateNew)
            {
                RegionsInfo region = new RegionsInfo();
                region.AreaId = this.dropAreas.SelectedValue;
                region.RegionName = Globals.HtmlEncode(txtRegionName.Text.Trim());
                // A display sequence that is not numeric becomes 0; for example, "abc" gives 0.
                region.DisplaySequence = Globals.SafeInt(txtDisplaySequence.Text.Trim(), 0);
                region.ParentId = parentId;

                ValidationResults results = Validation.Validate(region);
                string msg = string.Empty;

                if (!results.IsValid)
                {
                    foreach (ValidationResult result in results)
                    {
                        msg += Formatter.FormatErrorMessage(result.Message);

                    }

                    this.ShowMsg(msg, false);
                    return;
                }
                RegionsActionStatus status = SalesManager.CreateRegion(region);

                // After a successful create the form is not reset, so the typed values stay in the
                // fields.
                if (status == RegionsActionStatus.Success)
                {
                    this.BindDate();
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Regions", "IDS_Message_AddSuccess"), true);
                }
                else
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Regions", "IDS_ErrorMessage_UnknowError"), false);

                }
            }
            else
            {
                // The region id comes from ViewState["RegionId"], set in RowEditing. If it is
                // absent, unboxing null to int throws.
                RegionsInfo region = new RegionsInfo((int)ViewState["RegionId"], Globals.HtmlEncode(txtRegionName.Text.Trim()), Globals.SafeInt(txtDisplaySequence.Text.Trim(), 0), parentId);
                region.AreaId = this.dropAreas.SelectedValue;

                ValidationResults results = Validation.Validate(region);

                string msg = string.Empty;
                if (!results.IsValid)
                {
                    foreach (ValidationResult result in results)
                    {
                        msg += Formatter.FormatErrorMessage(result.Message);

                    }

                    this.ShowMsg(msg, false);
                    return;
                }
                RegionsActionStatus status = SalesManager.UpdateRegion(region);
                // Edit mode ends only on success. After a validation or save failure the form
                // stays in edit mode with the user's input.
                if (status == RegionsActionStatus.Success)
                {
                    this.CanelEdit();
                    this.BindDate();
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Regions", "IDS_Message_EditSuccess"), true);
                }
                else
                {
                    this.ShowMsg((string)HttpContext.GetGlobalResourceObject("Regions", "IDS_ErrorMessage_UnknowError"), false);
                }
            }
        }

        /// <summary>
        /// Rebinds the grid, then clears the selection and the form, which returns to add mode.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.BindDate();
            this.CanelEdit();
        }

        /// <summary>
        /// A GridView's SelectedIndex is -1 until a row is selected, and CanelEdit sets -1 again,
        /// so any negative value means add mode.
        /// </summary>
        private bool IsCreateNew
        {
            get { return this.grdRegions.SelectedIndex < 0; }
        }

        /// <summary>
        /// The selection must be cleared before DisplayControl runs; otherwise DisplayControl would
        /// still see edit mode and show the edit title.
        /// </summary>
        private void CanelEdit()
        {
            this.grdRegions.SelectedIndex = -1;
            this.Reset();
            this.DisplayControl();
        }

        /// <summary>
        /// The cancel button is shown only while editing. The title comes from the Regions resource
        /// set, and the button text from the shared Resources set.
        /// </summary>
        private void DisplayControl()
        {
            btnCancel.Visible = !IsCreateNew;
            if (IsCreateNew)
            {
                lblRegionsTitle.Text = (string)HttpContext.GetGlobalResourceObject("Regions", "IDS_Title_AddRegion");
                this.btnSubmitRegions.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add");
            }
            else
            {
                lblRegionsTitle.Text = (string)HttpContext.GetGlobalResourceObject("Regions", "IDS_Title_EditRegion");
                this.btnSubmitRegions.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save");
            }
        }

        private void Reset()
        {
            this.dropAreas.SelectedValue = null;
            this.txtRegionName.Text = string.Empty;
            // A new region's display sequence starts at "1", while an empty or invalid value on
            // submit becomes 0.
            this.txtDisplaySequence.Text = "1";
        }
    }
}
