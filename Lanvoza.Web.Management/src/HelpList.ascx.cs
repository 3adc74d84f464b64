/*
 * An admin control for searching and deleting help articles. BindSearch is the single place where
 * the grid is filled. It builds an ArticleQuery from the keyword box, date calendars, category
 * drop-down, page size, pager position and grid sort, then pushes the results and the total count
 * back into the grid and pager. Search, paging, grid rebind requests and both delete paths all end
 * by calling it, so the grid always reflects the current filters.
 */
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Web.Controls;
using Lanvoza.Comments.Components;
using ASPNET.WebControls;
using System.Collections.Generic;
using System.Globalization;
using Lanvoza.SystemServices;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheck(Privilege.ArticleList)]
    [ParseChildren(true)]
    public class HelpList : AdminFramedTemplatedWebControl
    {
        private System.Web.UI.WebControls.TextBox txtKeywords;
        private HelpCategoryDropDownList dropHelpCategory;
        private System.Web.UI.WebControls.DropDownList dropPageSize;
        private global::Lanvoza.Web.Controls.IButton btnSearch;
        private global::Lanvoza.Web.Controls.CustomGridView grdHelpList;
        private WebCalendar calendarStartDataTime;
        private WebCalendar calendarEndDataTime;
        private Pager pager;
        private global::Lanvoza.Web.Controls.IButton lkbtnDeleteCheck;

        /// <summary>
        /// Finds the template children and wires the handlers. The category list and first search
        /// are only bound on the first request.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.txtKeywords = (System.Web.UI.WebControls.TextBox)this.FindControl("txtKeywords");
            this.dropHelpCategory = (HelpCategoryDropDownList)this.FindControl("dropHelpCategory");
            this.dropPageSize = (System.Web.UI.WebControls.DropDownList)this.FindControl("dropPageSize");
            this.grdHelpList = (CustomGridView)this.FindControl("grdHelpList");
            this.btnSearch = ButtonManager.Create(this.FindControl("btnSearch"));

            this.calendarStartDataTime = (WebCalendar)this.FindControl("calendarStartDataTime");
            this.calendarEndDataTime = (WebCalendar)this.FindControl("calendarEndDataTime");
            this.pager = (Pager)this.FindControl("pager");
            this.lkbtnDeleteCheck=ButtonManager.Create(this.FindControl("lkbtnDeleteCheck"));
            this.btnSearch.Click += new EventHandler(this.btnSearch_Click);

            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.grdHelpList.RowDeleting += new System.Web.UI.WebControls.GridViewDeleteEventHandler(this.grdHelpList_RowDeleting);
            this.grdHelpList.ReBindData += new CustomGridView.ReBindDataEventHandler(grdHelpList_ReBindData);
            this.lkbtnDeleteCheck.Click += new EventHandler(lkbtnDeleteCheck_Click);


            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);

            if (!this.Page.IsPostBack)
            {
                this.dropHelpCategory.DataBind();
                this.BindSearch();
            }
        }

       
        /// <summary>
        /// Raised by the custom grid when it needs fresh data. The query is re-run with the grid's
        /// current SortOrderBy and SortOrder.
        /// </summary>
        void grdHelpList_ReBindData(object sender)
        {
            this.BindSearch();
        }

        /// <summary>
        /// Each filter stays null or empty when unset, so an empty keyword box or an unselected
        /// date adds no condition to the query.
        /// </summary>
        private void BindSearch()
        {
            string keywords = String.Empty;
            DateTime? startDate = null;
            DateTime? endDate = null;
            int? categoryId = null;

            if (this.calendarStartDataTime.SelectedDate.HasValue)
            {
                startDate = this.calendarStartDataTime.SelectedDate.Value;
            }

            if (this.calendarEndDataTime.SelectedDate.HasValue)
            {
                endDate = this.calendarEndDataTime.SelectedDate.Value;
            }

            if(!string.IsNullOrEmpty( this.txtKeywords.Text.Trim()))
            {
                // The keywords are trimmed and HTML-encoded, the same encoding HelpView applies to
                // titles and descriptions before saving.
                keywords = Lanvoza.SystemServices.Globals.HtmlEncode(this.txtKeywords.Text.Trim());
            }

            categoryId =this.dropHelpCategory.SelectedValue;

            ArticleQuery query = new ArticleQuery();
            query.CategoryId = categoryId;
            query.Keywords = keywords;
            query.StartArticleTime = startDate;
            query.EndArticleTime = endDate;
            // The page size comes from the drop-down's value and is copied to the pager, so the
            // pager's page count is based on the same size as the query.
            query.PageSize = int.Parse(this.dropPageSize.SelectedValue);
            this.pager.PageSize = query.PageSize;
            query.PageIndex = this.pager.PageIndex;
            query.SortBy = this.grdHelpList.SortOrderBy;
            query.SortOrder = this.grdHelpList.SortOrder;
            DbQueryResult info = Articles.GetHelpList(query);
            this.grdHelpList.DataSource = info.Data;
            this.grdHelpList.DataBind();
            // TotalRecords is taken from the query result rather than the bound rows, so the pager
            // counts every match and not only the current page.
            this.pager.TotalRecords = info.TotalRecords;
        }

        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.BindSearch();
        }

        /// <summary>
        /// Deletes every help row whose "checkboxCol" box is ticked, using the grid DataKeys as
        /// IDs. The message reports the number returned by DeleteHelps. After deleting, the
        /// category drop-down is rebound along with the grid.
        /// </summary>
        private void lkbtnDeleteCheck_Click(object sender, EventArgs e)
        {
            int checkedCount = 0;
            IList<int> articleIdList = new List<int>();
            int articleId;

            foreach (System.Web.UI.WebControls.GridViewRow category in this.grdHelpList.Rows)
            {
                System.Web.UI.WebControls.CheckBox Chk = (System.Web.UI.WebControls.CheckBox)category.FindControl("checkboxCol");
                if (Chk.Checked)
                {
                    checkedCount++;
                    articleId = Convert.ToInt32(this.grdHelpList.DataKeys[category.RowIndex].Value, CultureInfo.InvariantCulture);
                    articleIdList.Add(articleId);
                }
            }
            if (checkedCount > 0)
            {
                int num=Articles.DeleteHelps(articleIdList);
                this.BindSearch();
                this.dropHelpCategory.DataBind();
                this.ShowMsg(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("HelpList", "IDS_Message_DeleteSuccessNum"), num ), true);

            }
            else
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("HelpList", "IDS_ErrorMessage_NoCheck"), false, true);
            }
        }

        /// <summary>
        /// Deletes a single help entry by its row's DataKey. On success it rebinds both the grid
        /// and the category drop-down.
        /// </summary>
        private void grdHelpList_RowDeleting(object sender, System.Web.UI.WebControls.GridViewDeleteEventArgs e)
        {
             int helpId =(int)this.grdHelpList.DataKeys[e.RowIndex].Value;
             if (Articles.DeleteHelp(helpId))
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
        /// A new search starts from the first page. Without this reset, a narrower filter could ask
        /// for a page beyond the new result count.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            this.pager.PageIndex = 0;
            this.BindSearch();
        }
    }
}
