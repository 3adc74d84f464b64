/*
 * Lists articles in a searchable, paged, sortable grid and deletes them either singly or by
 * checked rows. Every path that changes what is shown ends in BindSearCh. It reads the filter
 * controls, pager index, page size and grid sort fields on each call, then asks ArticleManager for
 * one page plus the total count. Search resets the pager to the first page, while paging,
 * re-sorting through the grid's ReBindData event, and deletions keep the current page. The posted
 * state of the controls is the only search state; none is stored separately.
 */
using System;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Calendar = Lanvoza.Web.Controls.Calendar;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using Lanvoza.SystemServices;
using System.Collections.Generic;

namespace Lanvoza.Backstage.Controls
{
    [PrivilegeCheck(Resource.Article_List), ParseChildren(true)]
    public class ArticleList : AdminFramedTemplatedWebControl
    {
        private TextBox txtkeyWords;
        private ArticleCategoryDropDownList dropArticleCategory;
        private DropDownList dropPageSize;
        private IButton btnSearch;
        private CustomGridView grdArticleList;
        private Calendar calendarStartDataTime;
        private Calendar calendarEndDataTime;
        private CurrentPage currentPage;
        private Pager pager;
        private IButton lkbtnDeleteCheck;

        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                base.ExternalSkinFileName = "Admin/Shop/Skin-ArticleList.ascx";
            }
            else
            {
                base.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            this.txtkeyWords = (TextBox)this.FindControl("txtkeyWords");
            this.dropArticleCategory = (ArticleCategoryDropDownList)this.FindControl("dropArticleCategory");
            this.dropPageSize = (DropDownList)this.FindControl("dropPageSize");
            this.grdArticleList = (CustomGridView)this.FindControl("grdArticleList");
            this.btnSearch = ButtonManager.Create(this.FindControl("btnSearch"));
            this.calendarStartDataTime = (Calendar)this.FindControl("calendarStartDataTime");
            this.calendarEndDataTime = (Calendar)this.FindControl("calendarEndDataTime");
            this.currentPage = (CurrentPage)this.FindControl("currentPage");
            this.pager = (Pager)this.FindControl("pager");
            this.lkbtnDeleteCheck = ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);
            this.grdArticleList.RowDeleting += new GridViewDeleteEventHandler(this.grdArticleList_RowDeleting);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.lkbtnDeleteCheck.Click += new EventHandler(this.lkbtnDeleteCheck_Click);
            this.grdArticleList.ReBindData +=new Lanvoza.Web.Controls.CustomGridView.ReBindDataEventHandler(grdArticleList_ReBindData);
            // On first load the category list is bound before the first search reads its
            // SelectedValue, and the sort defaults to AddedDate descending, so the newest articles
            // come first.
            if (!base.Page.IsPostBack)
            {
                this.dropArticleCategory.DataBind();
                this.grdArticleList.SortOrderBy = "AddedDate";
                this.grdArticleList.SortOrder = "Desc";
                this.BindSearCh();
            }
        }

        /// <summary>
        /// Collects the data keys of checked rows on the current page only, so the counter i always
        /// equals delIds.Count. The message shows the count returned by ArticleManager, which can
        /// differ from the number checked. With nothing checked, no delete is attempted.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            CheckBox ischeck;
            int id;
            IList<int> delIds = new List<int>();
            int i = 0;
            foreach (GridViewRow row in this.grdArticleList.Rows)
            {
                ischeck = (CheckBox)row.FindControl("checkboxCol");
                if (ischeck.Checked)
                {
                    i++;
                    id = Convert.ToInt32(this.grdArticleList.DataKeys[row.RowIndex].Value, CultureInfo.InvariantCulture);
                    delIds.Add(id);
                }
            }
            if (i != 0)
            {
                int deleteCount = ArticleManager.DeleteArticles(delIds);
                this.BindSearCh();
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("ArticleList", "IDS_Message_DeleteOk"), new object[] { deleteCount }), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleList", "IDS_ErrorMessage_Delete_NoCheck"), false, true);
            }
        }

        private void grdArticleList_ReBindData(object sender)
        {
            this.BindSearCh();
        }

        /// <summary>
        /// The keyword is HTML-encoded because ArticleView stores titles and descriptions encoded,
        /// so a search term containing characters such as &amp; matches the stored form. Missing
        /// dates and an empty keyword are passed as null or empty rather than filtering.
        /// </summary>
        private void BindSearCh()
        {
            string keyword = string.Empty;
            DateTime? startDate = null;
            DateTime? endDate = null;
           
            int? pageSize = null;
            int? categoryId =null;
            if (this.calendarStartDataTime.SelectedDate.HasValue)
            {
                startDate = new DateTime?(this.calendarStartDataTime.SelectedDate.Value);
            }
            if (this.calendarEndDataTime.SelectedDate.HasValue)
            {
                endDate = new DateTime?(this.calendarEndDataTime.SelectedDate.Value);
            }
            if (!string.IsNullOrEmpty(this.txtkeyWords.Text.Trim()))
            {
                keyword = Globals.HtmlEncode(this.txtkeyWords.Text.Trim());
            }
            // int.Parse throws on a non-numeric value, so every page-size option in the skin must
            // be an integer.
            pageSize = new int?(int.Parse(this.dropPageSize.SelectedValue, CultureInfo.InvariantCulture));
            categoryId = this.dropArticleCategory.SelectedValue;
            Pagination page = new Pagination();
            page.IsCount = true;
            page.PageIndex = this.pager.PageIndex;
            page.PageSize = pageSize.Value;
            page.SortBy = this.grdArticleList.SortOrderBy;
            page.SortOrder = this.grdArticleList.SortOrder;
            ArticleListQuery query = new ArticleListQuery(categoryId, keyword, startDate, endDate);
            RecordSet<int, ArticleBrowseInfo> set = ArticleManager.GetArticleList(query, page);
            this.grdArticleList.DataSource = set.Items;
            this.grdArticleList.DataBind();
            this.pager.PageSize = pageSize.Value;
            // The pager needs PageSize and TotalRecords set before CalculateTotalPages runs. The
            // same total also feeds the current-page indicator.
            this.pager.TotalRecords = this.currentPage.TotalRecords = set.TotalRecords;
            this.currentPage.TotalPages = this.pager.CalculateTotalPages();
            this.currentPage.PageIndex = this.pager.PageIndex;
            // The check-all client script is registered on every bind, because the rows it works
            // on are recreated each time.
            Lanvoza.Web.Controls.CheckBoxColumn.RegisterClientCheckEvents(this.Page,this.Page.Form.ClientID);
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindSearCh();
        }

        /// <summary>
        /// The grid is rebound only when the delete succeeds. On failure the old rows stay in place
        /// beside the error message.
        /// </summary>
        private void grdArticleList_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int id = (int)this.grdArticleList.DataKeys[e.RowIndex].Value;
            if (ArticleManager.DeleteArticle(id) == ArticleActionStatus.Success)
            {
                this.BindSearCh();
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleList", "IDS_Message_Delete_Success"), true);
            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ArticleList", "IDS_ErrorMessage_Delete_Error"), false);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // A new filter can yield fewer pages, so searching starts again from the first page.
            this.pager.PageIndex = 0;
            this.BindSearCh();
        }
    }
}
