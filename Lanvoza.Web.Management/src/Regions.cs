/*
 * Lists regions in a paged grid and edits them through a form on the same page. With no ParentID
 * in the query string it shows top-level regions; otherwise it shows the children of that parent
 * and passes the parent to the navigation control. The grid's SelectedIndex is the shared state
 * that decides the form's mode: -1 means adding, and any other value means editing the region
 * whose id is kept in ViewState. Each handler that changes data calls BindDate afterwards, so the
 * grid always reloads from the store rather than from view state.
 */
using Lanvoza.Plugins;
using Lanvoza.SalesManagement.Components;
using Lanvoza.SystemServices;
using RegionInfo = Lanvoza.SalesManagement.Components.RegionInfo;
using Lanvoza.TransferManager;
using Lanvoza.Web.Controls;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.RegionManage)]
    [ParseChildren(true)]
    public class Regions : AdminFramedTemplatedWebControl
	{
        /// <summary>
        /// Besides listing regions, its SelectedIndex marks the row being edited, and IsCreateNew
        /// and DisplayControl read it.
        /// </summary>
        private GridView grdRegions;
        private ASPNET.WebControls.Pager pager = null;
        private IButton btnDelete;
        private HtmlTableRow tblrAreas;
        private AreasDropDownList dropAreas;
        private TextBox txtRegionName;
        private DropDownList dropRegions;
        private TextBox txtDisplaySequence;
        private IButton btnSubmitRegions;
        private IButton btnCancel;
        private Literal lblRegionsTitle;
        private IButton lkbtnDeleteCheck;
        private RegionsNavigation regionNavigation;

        /// <summary>
        /// Finds the template controls and hooks up the handlers. Data is bound only on the first
        /// request; on postbacks the controls keep their state and each handler rebinds as needed.
        /// </summary>
        protected override void AttachChildControls()
        {
            tblrAreas = (HtmlTableRow)this.FindControl("tblrAreas");
            this.dropAreas = (AreasDropDownList)this.FindControl("dropAreas");

            this.grdRegions = (GridView)this.FindControl("grdRegions");
            this.pager = (ASPNET.WebControls.Pager)this.FindControl("pager");
            this.btnDelete = ButtonManager.Create(this.FindControl("btnDelete"));

            this.txtRegionName = (TextBox)this.FindControl("txtRegionName");
            this.dropRegions = (DropDownList)this.FindControl("dropRegions");
            this.txtDisplaySequence = (TextBox)this.FindControl("txtDisplaySequence");
            this.btnSubmitRegions = ButtonManager.Create(FindControl("btnSubmitRegions"));
            this.btnCancel = ButtonManager.Create(FindControl("btnCancel"));

            this.lkbtnDeleteCheck = ButtonManager.Create(FindControl("lkbtnDeleteCheck"));
            this.lblRegionsTitle = (Literal)this.FindControl("lblRegionsTitle");
            this.regionNavigation = (RegionsNavigation)FindControl("regionNavigation");

            // Registers the checkbox column's client-side script against the page form, so the
            // batch delete can read the boxes.
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);

            // Sets the title and button text for the current mode; RowEditing and CanelEdit call
            // it again after they change SelectedIndex.
            this.DisplayControl();
            this.grdRegions.RowCommand += new GridViewCommandEventHandler(grdRegions_RowCommand);
            this.grdRegions.RowEditing += new GridViewEditEventHandler(grdRegions_RowEditing);
            this.grdRegions.RowDeleting += new GridViewDeleteEventHandler(this.grdRegions_RowDeleting);
            this.btnSubmitRegions.Click += new EventHandler(this.btnSubmitRegions_Click);
            this.btnCancel.Click += new EventHandler(btnCancel_Click);
            this.lkbtnDeleteCheck.Click += new EventHandler(lkbtnDeleteCheck_Click);
            this.pager.IndexChanged += new EventHandler(pager_IndexChanged);
            if (!Page.IsPostBack)
            {
                // The areas list must be bound before LoadAreas and RowEditing try to select a
                // value in it.
                this.dropAreas.DataBind();
                LoadAreas();
                BindDate();
            }
        }

        /// <summary>
        /// Shows the area selector only for top-level regions, which have no ParentId in the query
        /// string.
        /// </summary>
        private void LoadAreas()
        {
            this.EnsureChildControls();
            if (tblrAreas != null)
            {
                if (this.Page.Request.QueryString["ParentId"] == null)
                {
                    tblrAreas.Visible = true;
                }
                else
                {
                    tblrAreas.Visible = false;
                }
            }
        }

        /// <summary>
        /// 判断是绑定主地区还是子地区
        /// </summary>
        private void BindDate()
        {
            // SafeInt falls back to 0 when the value is not a number, so "abc" loads sub-regions
            // of parent 0.
            if (this.Page.Request.QueryString["ParentID"] != null)//非主地区
            {
                //绑定地址导航
                RegionInfo _info = Sales.GetRegion(Globals.SafeInt(this.Page.Request.QueryString["ParentID"].ToString(), 0));
                this.regionNavigation.Regions = _info;
                BindSubRegions(Globals.SafeInt(this.Page.Request.QueryString["ParentID"].ToString(), 0));
            }
            else//主地区
            {
                BindMainRegions();
            }
        }

        /// <summary>
        /// 绑定一级地区列表
        /// </summary>
        private void BindMainRegions()
        {
            // The site's page size goes to both the pager and the query, and the page index comes
            // from the pager, so the grid and the pager stay on the same page. The total count
            // from the query is then handed back to the pager.
            Pagination pagination = new Pagination();
            DbQueryResult _result = new DbQueryResult();
            this.pager.PageSize = pagination.PageSize = HiContext.Current.SiteSettings.PageSize;
            pagination.PageIndex = this.pager.PageIndex;
            _result = Sales.GetMainRegions(pagination);

            this.grdRegions.DataSource = _result.Data;
            this.grdRegions.DataBind();
            this.pager.TotalRecords = _result.TotalRecords;
        }

        /// <summary>
        /// Same paging steps as BindMainRegions, but limited to the children of parentId.
        /// </summary>
        private void BindSubRegions(int parentId)
        {
            Pagination pagination = new Pagination();
            DbQueryResult _result = new DbQueryResult();
            this.pager.PageSize = pagination.PageSize = HiContext.Current.SiteSettings.PageSize;
            pagination.PageIndex = this.pager.PageIndex;
            _result = Sales.GetSubRegions(parentId, pagination);

            this.grdRegions.DataSource = _result.Data;
            this.grdRegions.DataBind();
            this.pager.TotalRecords = _result.TotalRecords;
        }

        /// <summary>
        /// Reloads whichever list, main or sub, the query string selects, using the pager's new
        /// index.
        /// </summary>
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindDate();
        }

        /// <summary>
        /// 更新前升后降序
        /// </summary>
        private void grdRegions_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The clicked button's naming container is its grid row, and that row's index picks
            // the region id out of DataKeys.
            GridViewRow row = (GridViewRow)((Control)e.CommandSource).NamingContainer;
            int rowIndex = row.RowIndex;
            int regionId = (int)grdRegions.DataKeys[rowIndex].Value;
            // "Fall" and "Rise" move a region down or up in the display order through the store,
            // and the grid is reloaded afterwards to show the new order.
            if (e.CommandName == "Fall")
            {
                if (rowIndex == grdRegions.Rows.Count)
                {
                    return;
                }
                Sales.DESCRegionDisplaySequence(regionId);
                BindDate();
            }
            else if (e.CommandName == "Rise")
            {
                // The first row has no row above it, so "Rise" does nothing there.
                if (rowIndex == 0)
                {
                    return;
                }
                Sales.ASCRegionsDisplaySequence(regionId);
                BindDate();
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        private void grdRegions_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Leaves edit mode first so the form does not keep showing a region that is about to
            // be deleted.
            this.CanelEdit();

            IList<int> regionIds = new List<int>();
            // A one-element list lets single and batch delete share the same DeleteRegions call.
            regionIds.Add((int)this.grdRegions.DataKeys[e.RowIndex].Value);

            // Any positive count returned from the store counts as success.
            if (Sales.DeleteRegions(regionIds) > 0)
            {
                this.BindDate();
                this.ShowMsg(System.Web.HttpContext.GetGlobalResourceObject("Regions", "IDS_Message_DeleteSuccess") as string, true);
            }
            else
            {
                this.ShowMsg(System.Web.HttpContext.GetGlobalResourceObject("Regions", "IDS_ErrorMessage_UnknowError") as string, false);
            }
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            CheckBox cb;
            int checkedCount = 0;
            IList<int> regionIds = new List<int>();
            foreach (GridViewRow row in grdRegions.Rows)
            {
                cb = (CheckBox)row.FindControl("checkboxCol");
                if (cb.Checked)
                {
                    checkedCount = checkedCount + 1;
                    // Any checked row clears the form and leaves edit mode, in case the region
                    // being edited is among those deleted.
                    this.CanelEdit();

                    int regionId = (int)this.grdRegions.DataKeys[row.RowIndex].Value;

                    regionIds.Add(regionId);
                }
            }

            // The result is only looked at when at least one box was checked; with none checked,
            // the NOCheck message is shown instead.
            int result = Sales.DeleteRegions(regionIds);

            if (checkedCount > 0)
            {
                if (result > 0)
                {
                    this.BindDate();
                    this.ShowMsg(System.Web.HttpContext.GetGlobalResourceObject("Regions", "IDS_Message_DeleteSuccess") as string, true);
                }
                else
                {
                    this.ShowMsg(System.Web.HttpContext.GetGlobalResourceObject("Regions", "IDS_ErrorMessage_UnknowError") as string, false);
                }
            }
            else
            {
                this.ShowMsg(System.Web.HttpContext.GetGlobalResourceObject("Regions", "IDS_ErrorMessage_NOCheck") as string, false);
            }
        }

        /// <summary>
        /// 编辑
        /// </summary>
        private void grdRegions_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Rebinds first so DataKeys holds the current page before the key at NewEditIndex is
            // read.
            this.BindDate();
            RegionInfo _info = Sales.GetRegion((int)this.grdRegions.DataKeys[e.NewEditIndex].Value);

            this.dropAreas.SelectedValue = _info.AreaId;
            // The name is stored HTML-encoded by btnSubmitRegions_Click, so it is decoded for
            // editing.
            this.txtRegionName.Text = Globals.HtmlDecode(_info.RegionName);
            this.txtDisplaySequence.Text = _info.DisplaySequence.ToString(CultureInfo.InvariantCulture);

            // Keeps the id for the later submit postback, which reads it back when IsCreateNew is
            // false.
            this.ViewState["RegionId"] = _info.RegionId;
            // Setting SelectedIndex switches the form to edit mode; DisplayControl then updates
            // the title and the buttons.
            this.grdRegions.SelectedIndex = e.NewEditIndex;
            this.DisplayControl();
        }

        /// <summary>
        /// True while no grid row is selected (SelectedIndex -1).
        /// </summary>
        private bool IsCreateNew
        {
            get
            {
                return this.grdRegions.SelectedIndex < 0;
            }
        }

        private void btnSubmitRegions_Click(object sender, EventArgs e)
        {
            // Stays null for top-level regions; for sub-regions a non-numeric ParentId becomes 0.
            int? parentId = null;
            if (this.Page.Request.QueryString["ParentId"] != null)
            {
                parentId = Globals.SafeInt(this.Page.Request.QueryString["ParentId"].ToString(), 0);
            }
            RegionInfo RegionInfo = new RegionInfo();
            RegionInfo.AreaId = this.dropAreas.SelectedValue;
            RegionInfo.RegionName = Globals.HtmlEncode(this.txtRegionName.Text.Trim());
            // A blank or non-numeric display sequence is saved as 0.
            RegionInfo.DisplaySequence = Globals.SafeInt(this.txtDisplaySequence.Text.Trim(), 0);
            RegionInfo.ParentId = parentId;
            if (this.IsCreateNew)
            {
                if (Sales.CreateRegion(RegionInfo))
                {
                    this.BindDate();
                    this.ShowMsg(System.Web.HttpContext.GetGlobalResourceObject("Regions", "IDS_Message_AddSuccess") as string, true);
                }
                else
                {
                    this.ShowMsg(System.Web.HttpContext.GetGlobalResourceObject("Regions", "IDS_ErrorMessage_UnknowError") as string, false);
                }
            }
            else
            {
                // Set by grdRegions_RowEditing for the row being edited.
                RegionInfo.RegionId = (int)this.ViewState["RegionId"];
                if (Sales.UpdateRegion(RegionInfo))
                {
                    // After a successful update the form returns to create mode and is reset.
                    this.CanelEdit();
                    this.BindDate();
                    this.ShowMsg(System.Web.HttpContext.GetGlobalResourceObject("Regions", "IDS_Message_EditSuccess") as string, true);
                }
                else
                {
                    this.ShowMsg(System.Web.HttpContext.GetGlobalResourceObject("Regions", "IDS_ErrorMessage_UnknowError") as string, false);
                }
            }
        }

        /// <summary>
        /// 取消编辑
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.BindDate();
            this.CanelEdit();
        }

        /// <summary>
        /// 取消编辑
        /// </summary>
        private void CanelEdit()
        {
            // -1 makes IsCreateNew true again.
            this.grdRegions.SelectedIndex = -1;
            this.Reset();
            this.DisplayControl();
        }

        /// <summary>
        /// 显示控件
        /// </summary>
        private void DisplayControl()
        {
            // Cancel is only shown in edit mode.
            this.btnCancel.Visible = !this.IsCreateNew;

            if (this.IsCreateNew)
            {
                this.lblRegionsTitle.Text = System.Web.HttpContext.GetGlobalResourceObject("Regions", "IDS_Title_AddRegion") as string;
                this.btnSubmitRegions.Text = System.Web.HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Add") as string;
            }
            else
            {
                this.lblRegionsTitle.Text = System.Web.HttpContext.GetGlobalResourceObject("Regions", "IDS_Title_EditRegion") as string;
                this.btnSubmitRegions.Text = System.Web.HttpContext.GetGlobalResourceObject("Resources", "IDS_Button_Save") as string;
            }
        }

        /// <summary>
        /// 重置
        /// </summary>
        private void Reset()
        {
            // Clears the form to its create-mode defaults, with the display sequence set to "1".
            this.dropAreas.SelectedValue = null;
            this.txtRegionName.Text = string.Empty;
            this.txtDisplaySequence.Text = "1";
        }
    }
}
