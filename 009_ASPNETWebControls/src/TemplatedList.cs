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
        private int? pageIndex;
        private int? pageSize;
        private int? totalRecords;
        private string sortOrderBy;
        private string sortOrder;
        private string templateFile;
        private int pageSizeDefault = 10;

        public event CallBackReBindDataEventHandler CallBackReBindData;
        public event CallBackPagingEventHandler CallBackPaging;
        public event CallBackSortingEventHandler CallBackSorting;
        public event CallBackCommandEventHandler CallBackCommand;
        public event CallBackEditEventHandler CallBackEdit;
        public event CallBackUpdateEventHandler CallBackUpdate;
        public event CallBackDeleteEventHandler CallBackDelete;
        public event CallBackCancelEditEventHandler CallBackCancelEdit;
        public event CallBackSelectEventHandler CallBackSelect;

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
            get
            {
                int value;
                if (this.totalRecords.HasValue)
                {
                    return this.totalRecords.Value;
                }
                return int.TryParse(CallBackRequest.GetPostedField(this, "TotalRecords"), out value) ? value : 0;
            }
            set { this.totalRecords = value; }
        }

        public int PageSize
        {
            get
            {
                int value;
                if (this.pageSize.HasValue)
                {
                    value = this.pageSize.Value;
                }
                else if (!int.TryParse(CallBackRequest.GetPostedField(this, "PageSize"), out value))
                {
                    value = this.pageSizeDefault;
                }
                return value < 1 ? 1 : value;
            }
            set
            {
                if (this.IsTrackingViewState)
                {
                    this.pageSize = value;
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
            get
            {
                int value;
                int? requested = CallBackRequest.GetRequestedPage(this.Context, CallBackRequest.FindCallBack(this));
                if (this.pageIndex.HasValue)
                {
                    value = this.pageIndex.Value;
                }
                else if (requested.HasValue)
                {
                    value = requested.Value;
                }
                else if (!int.TryParse(CallBackRequest.GetPostedField(this, "PageIndex"), out value))
                {
                    value = 1;
                }
                return PagingHelper.ClampPageIndex(value, this.TotalRecords, this.PageSize);
            }
            set { this.pageIndex = value; }
        }

        /// <summary>
        /// 排序字段。
        /// </summary>
        public string SortOrderBy
        {
            get
            {
                if (this.sortOrderBy != null)
                {
                    return this.sortOrderBy;
                }
                return CallBackRequest.GetPostedField(this, "SortOrderBy") ?? (string)ViewState["SortOrderBy"] ?? string.Empty;
            }
            set
            {
                // A value from the markup is only the default; one set while the page runs wins
                // over what the client posts back.
                if (this.IsTrackingViewState)
                {
                    this.sortOrderBy = value;
                }
                ViewState["SortOrderBy"] = value;
            }
        }

        /// <summary>
        /// 排序方向："asc" 或 "desc"（默认）。
        /// </summary>
        public string SortOrder
        {
            get
            {
                if (this.sortOrder != null)
                {
                    return this.sortOrder;
                }
                return CallBackRequest.GetPostedField(this, "SortOrder") ?? (string)ViewState["SortOrder"] ?? "desc";
            }
            set
            {
                if (this.IsTrackingViewState)
                {
                    this.sortOrder = value;
                }
                ViewState["SortOrder"] = value;
            }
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
            switch (e.Parameter)
            {
                case "Paging":
                    CallBackPagingEventArgs pagingArgs = new CallBackPagingEventArgs(e);
                    this.PageIndex = pagingArgs.PageIndex;
                    if (this.CallBackPaging != null)
                    {
                        this.CallBackPaging(this, pagingArgs);
                    }
                    this.OnCallBackReBindData(e);
                    break;
                case "Sorting":
                    CallBackSortingEventArgs sortingArgs = new CallBackSortingEventArgs(e);
                    this.ApplySort(sortingArgs.SortExpression);
                    if (this.CallBackSorting != null)
                    {
                        this.CallBackSorting(this, sortingArgs);
                    }
                    this.OnCallBackReBindData(e);
                    break;
                case "ReBindData":
                    this.OnCallBackReBindData(e);
                    break;
                default:
                    CallBackCommandEventArgs commandArgs = new CallBackCommandEventArgs(e);
                    if (this.CallBackCommand != null)
                    {
                        this.CallBackCommand(this, commandArgs);
                    }
                    this.RaiseNamedCommand(commandArgs);
                    break;
            }
        }

        private void RaiseNamedCommand(CallBackCommandEventArgs e)
        {
            switch (e.CommandName)
            {
                case "Edit":
                    if (this.CallBackEdit != null) this.CallBackEdit(this, e);
                    break;
                case "Update":
                    if (this.CallBackUpdate != null) this.CallBackUpdate(this, e);
                    break;
                case "Delete":
                    if (this.CallBackDelete != null) this.CallBackDelete(this, e);
                    break;
                case "Cancel":
                    if (this.CallBackCancelEdit != null) this.CallBackCancelEdit(this, e);
                    break;
                case "Select":
                    if (this.CallBackSelect != null) this.CallBackSelect(this, e);
                    break;
            }
        }

        /// <summary>
        /// The same field again turns the direction round; a new field starts ascending.
        /// </summary>
        private void ApplySort(string expression)
        {
            if (string.Equals(expression, this.SortOrderBy, StringComparison.OrdinalIgnoreCase))
            {
                this.SortOrder = string.Equals(this.SortOrder, "desc", StringComparison.OrdinalIgnoreCase) ? "asc" : "desc";
            }
            else
            {
                this.SortOrderBy = expression;
                this.SortOrder = "asc";
            }
        }

        private void OnCallBackReBindData(CallBackEventArgs e)
        {
            if (this.CallBackReBindData != null)
            {
                this.CallBackReBindData(this, new CallBackReBindEventArgs(e.Output, this.SortOrderBy, this.PageIndex));
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            CallBack callback = CallBackRequest.FindCallBack(this);
            if (callback != null)
            {
                // Client functions named after the list, in the forms EventInfo gives, each
                // sending its values to the list's CallBack.
                string cb = "window['" + callback.ID + "']";
                StringBuilder js = new StringBuilder();
                js.Append("function " + this.ID + "_Sorting(field) { " + cb + ".callback('Sorting', field); }").Append(Environment.NewLine);
                js.Append("function " + this.ID + "_ReBindData() { " + cb + ".callback('ReBindData'); }").Append(Environment.NewLine);
                js.Append("function " + this.ID + "_Command(name, index) { " + cb + ".callback(name, index); }").Append(Environment.NewLine);
                js.Append("function " + this.ID + "_Paging(page) { " + cb + ".callback('Paging', page); }").Append(Environment.NewLine);
                this.Page.ClientScript.RegisterStartupScript(typeof(TemplatedList), this.UniqueID, js.ToString(), true);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            CallBackRequest.RenderHiddenField(writer, this, "PageIndex", this.PageIndex.ToString(CultureInfo.InvariantCulture));
            CallBackRequest.RenderHiddenField(writer, this, "PageSize", this.PageSize.ToString(CultureInfo.InvariantCulture));
            CallBackRequest.RenderHiddenField(writer, this, "TotalRecords", this.TotalRecords.ToString(CultureInfo.InvariantCulture));
            CallBackRequest.RenderHiddenField(writer, this, "SortOrderBy", this.SortOrderBy);
            CallBackRequest.RenderHiddenField(writer, this, "SortOrder", this.SortOrder);
        }

        #endregion
    }
}
