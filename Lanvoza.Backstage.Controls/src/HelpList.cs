/*
 * Backstage admin control that lists help articles with filtering, sorting and paging, and deletes
 * them singly or by checked rows. Every display of the grid goes through BindSearch. BindSearch
 * builds an ArticleListQuery from the keyword box, category dropdown and two calendars, takes the
 * page size from a dropdown, the page index from the pager and the sort from the grid, and writes
 * the returned total into both the pager and the current-page display. A new search resets the
 * pager to the first page, while paging, grid rebinding requests and deletes keep the current
 * filters and page.
 */
namespace Lanvoza.Backstage.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using Lanvoza.SystemServices;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [PrivilegeCheck(Resource.HelpList), ParseChildren(true)]
    public class HelpList : AdminFramedTemplatedWebControl
    {
        private TextBox txtKeywords;
        private HelpCategoryDropDownList dropHelpCategory;
        private DropDownList dropPageSize;
        private IButton btnSearch;
        private CustomGridView grdHelpList;
        private Lanvoza.Web.Controls.Calendar calendarStartDataTime;
        private Lanvoza.Web.Controls.Calendar calendarEndDataTime;
        private CurrentPage currentPage;
        private Pager pager;
        private IButton lkbtnDeleteCheck;

        /// <summary>
        /// Filters left empty stay null (dates, category) or empty (title) when passed to
        /// ArticleListQuery.
        /// </summary>
        private void BindSearch()
        {
            string title = string.Empty;
            DateTime? startTime = null;
            DateTime? endTime = null;
            int? categoryId = null;
            if (this.calendarStartDataTime.SelectedDate.HasValue)
            {
                startTime = new DateTime?(this.calendarStartDataTime.SelectedDate.Value);
            }
            if (this.calendarEndDataTime.SelectedDate.HasValue)
            {
                endTime = new DateTime?(this.calendarEndDataTime.SelectedDate.Value);
            }
            if (!string.IsNullOrEmpty(this.txtKeywords.Text.Trim()))
            {
                // The keyword is trimmed and HTML-encoded, the same encoding HelpView applies to
                // the titles it builds.
                title = Globals.HtmlEncode(this.txtKeywords.Text.Trim());
            }
            categoryId = this.dropHelpCategory.SelectedValue;
            ArticleListQuery query = new ArticleListQuery(categoryId, title, startTime, endTime);
            // int.Parse assumes the page-size dropdown holds only integers. The pager gets the
            // same size so its page count agrees with the query.
            query.Page.PageSize = int.Parse(this.dropPageSize.SelectedValue);
            this.pager.PageSize = query.Page.PageSize;
            query.Page.PageIndex = this.pager.PageIndex;
            query.Page.SortBy = this.grdHelpList.SortOrderBy;
            query.Page.SortOrder = this.grdHelpList.SortOrder;
            RecordSet<int, HelpBrowseInfo> helpList = Lanvoza.Common.Article.GetHelpList(query);
            this.grdHelpList.DataSource = helpList.Items;
            this.grdHelpList.DataBind();
            // The total is written to both the pager and the current-page display, and must be set
            // before CalculateTotalPages is called for the page count to match.
            this.pager.TotalRecords = this.currentPage.TotalRecords = helpList.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // A new search starts from the first page, since the old page index may be past the
            // end of the new results.
            this.pager.PageIndex = 0;
            this.BindSearch();
        }

        /// <summary>
        /// Raised by the CustomGridView; rebinds with the current filters, page and the grid's sort
        /// settings.
        /// </summary>
        private void grdHelpList_ReBindData(object sender)
        {
            this.BindSearch();
        }

        /// <summary>
        /// On success, the category dropdown is rebound along with the list.
        /// </summary>
        private void grdHelpList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            if (ArticleManager.DeleteHelp((int)this.grdHelpList.DataKeys[e.RowIndex].Value) == HelpActionStatus.Success)
            {
                this.BindSearch();
                this.dropHelpCategory.DataBind();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpList", "IDS_Message_DeleteSuccess"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpList", "IDS_ErrorMessage_Error"), false);
            }
        }

        /// <summary>
        /// Gathers the keys of ticked rows. The success message shows the count DeleteHelps
        /// returns, formatted with invariant culture. With nothing ticked, nothing is deleted.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            IList<int> ids = new List<int>();
            int result = 0;
            foreach (GridViewRow row in this.grdHelpList.Rows)
            {
                CheckBox box = (CheckBox)row.FindControl("checkboxCol");
                if (box.Checked)
                {
                    result++;
                    int key = Convert.ToInt32(this.grdHelpList.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);
                    ids.Add(key);
                }
            }
            if (result > 0)
            {
                int deletedCount = ArticleManager.DeleteHelps(ids);
                this.BindSearch();
                this.dropHelpCategory.DataBind();
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("HelpList", "IDS_Message_DeleteSuccessNum"), new object[] { deletedCount }), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpList", "IDS_ErrorMessage_NoCheck"), false, true);
            }
        }

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Shop/Skin-HelpList.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindSearch();
        }

        /// <summary>
        /// Finds child controls in the loaded skin and wires the handlers. On the first request,
        /// the category dropdown is bound before BindSearch because BindSearch reads its
        /// SelectedValue.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.txtKeywords = (TextBox)this.FindControl("txtKeywords");
            this.dropHelpCategory = (HelpCategoryDropDownList)this.FindControl("dropHelpCategory");
            this.dropPageSize = (DropDownList)this.FindControl("dropPageSize");
            this.grdHelpList = (CustomGridView)this.FindControl("grdHelpList");
            this.btnSearch = ButtonManager.Create(this.FindControl("btnSearch"));
            this.calendarStartDataTime = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarStartDataTime");
            this.calendarEndDataTime = (Lanvoza.Web.Controls.Calendar)this.FindControl("calendarEndDataTime");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.pager = (Pager)this.FindControl("pager");
            this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.grdHelpList.RowDeleting += new GridViewDeleteEventHandler(this.grdHelpList_RowDeleting);
            this.grdHelpList.ReBindData += new CustomGridView.ReBindDataEventHandler(this.grdHelpList_ReBindData);
            this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
            CheckBoxColumn.RegisterClientCheckEvents(base.Page, base.Page.Form.ClientID);
            if (!base.Page.IsPostBack)
            {
                this.dropHelpCategory.DataBind();
                this.BindSearch();
            }
        }
    }
}
