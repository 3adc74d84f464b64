using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNET.WebControls
{
    /// <summary>
    /// 模板列表。A DataList that works inside a CallBack like Grid: paging, sorting and item
    /// commands (e.g. "Edit", item index) are sent to the CallBack around it, and CallBackTrigger
    /// turns such a callback into the CallBack* events. PageIndex starts at 1 and is kept within
    /// the pages TotalRecords gives. The item template may come from TemplateFile.
    /// </summary>
    [ToolboxData("<{0}:TemplatedList runat=server></{0}:TemplatedList>")]
    public class TemplatedList : DataList, IPageableControl
    {
        private readonly CallBackList callBackList;
        private string templateFile;
        private int pageSizeDefault = 10;

        public TemplatedList()
        {
            this.callBackList = new CallBackList(this, () => this.ViewState, () => this.IsTrackingViewState);
        }

        public event CallBackReBindDataEventHandler CallBackReBindData
        {
            add { this.callBackList.ReBindData += value; }
            remove { this.callBackList.ReBindData -= value; }
        }

        public event CallBackPagingEventHandler CallBackPaging
        {
            add { this.callBackList.Paging += value; }
            remove { this.callBackList.Paging -= value; }
        }

        public event CallBackSortingEventHandler CallBackSorting
        {
            add { this.callBackList.Sorting += value; }
            remove { this.callBackList.Sorting -= value; }
        }

        public event CallBackCommandEventHandler CallBackCommand
        {
            add { this.callBackList.Command += value; }
            remove { this.callBackList.Command -= value; }
        }

        public event CallBackEditEventHandler CallBackEdit
        {
            add { this.callBackList.Edit += value; }
            remove { this.callBackList.Edit -= value; }
        }

        public event CallBackUpdateEventHandler CallBackUpdate
        {
            add { this.callBackList.Update += value; }
            remove { this.callBackList.Update -= value; }
        }

        public event CallBackDeleteEventHandler CallBackDelete
        {
            add { this.callBackList.Delete += value; }
            remove { this.callBackList.Delete -= value; }
        }

        public event CallBackCancelEditEventHandler CallBackCancelEdit
        {
            add { this.callBackList.CancelEdit += value; }
            remove { this.callBackList.CancelEdit -= value; }
        }

        public event CallBackSelectEventHandler CallBackSelect
        {
            add { this.callBackList.Select += value; }
            remove { this.callBackList.Select -= value; }
        }

        #region [属性]

        /// <summary>
        /// 项模板文件（如 ~/skins/list.ascx）；set, it gives the ItemTemplate when none is written
        /// in the markup.
        /// </summary>
        public virtual string TemplateFile
        {
            get { return this.templateFile; }
            set { this.templateFile = value; }
        }

        public int TotalRecords
        {
            get { return this.callBackList.TotalRecords; }
            set { this.callBackList.TotalRecords = value; }
        }

        public int PageSize
        {
            get { return this.callBackList.GetPageSize(this.pageSizeDefault); }
            set
            {
                if (this.IsTrackingViewState)
                {
                    this.callBackList.SetPageSize(value);
                }
                else
                {
                    this.pageSizeDefault = value;
                }
            }
        }

        /// <summary>
        /// 当前页（从 1 开始）: set in this request, else asked for by a paging callback of the
        /// list's CallBack, else the page last shown; kept between 1 and the page count.
        /// </summary>
        public int PageIndex
        {
            get { return this.callBackList.PageIndex; }
            set { this.callBackList.PageIndex = value; }
        }

        /// <summary>
        /// 排序字段。
        /// </summary>
        public string SortOrderBy
        {
            get { return this.callBackList.SortOrderBy; }
            set { this.callBackList.SortOrderBy = value; }
        }

        /// <summary>
        /// 排序方向："asc" 或 "desc"（默认）。
        /// </summary>
        public string SortOrder
        {
            get { return this.callBackList.SortOrder; }
            set { this.callBackList.SortOrder = value; }
        }

        #endregion

        #region [方法]

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            if (this.ItemTemplate == null && !string.IsNullOrEmpty(this.TemplateFile))
            {
                this.ItemTemplate = this.Page.LoadTemplate(this.TemplateFile);
            }
        }

        /// <summary>
        /// Handles a callback of the CallBack around the list: "Paging", n / "Sorting", field /
        /// "ReBindData" change the page or sort and raise CallBackReBindData; any other first value
        /// is a command (name, item index) raised as CallBackCommand and its own event.
        /// </summary>
        public void CallBackTrigger(CallBack callback, CallBackEventArgs e)
        {
            this.callBackList.Trigger(e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            this.callBackList.RegisterClientFunctions(typeof(TemplatedList));
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            this.callBackList.RenderHiddenFields(writer);
        }

        #endregion
    }
}
