using System;
using System.Globalization;
using System.Text;
using System.Web;
using System.Web.UI;

namespace ASPNET.WebControls
{
    /// <summary>
    /// What Grid and TemplatedList share as lists inside a CallBack: their paging and sort values
    /// (set in this request, else as posted back in the hidden fields they last rendered), the
    /// CallBack* events and CallBackTrigger that raises them, the client functions sending to the
    /// CallBack and the hidden fields. The events are raised with the list as sender.
    /// </summary>
    internal sealed class CallBackList
    {
        private readonly Control owner;
        private readonly Func<StateBag> viewState;
        private readonly Func<bool> isTrackingViewState;
        private int? pageIndex;
        private int? pageSize;
        private int? totalRecords;
        private string sortOrderBy;
        private string sortOrder;

        public event CallBackReBindDataEventHandler ReBindData;
        public event CallBackPagingEventHandler Paging;
        public event CallBackSortingEventHandler Sorting;
        public event CallBackCommandEventHandler Command;
        public event CallBackEditEventHandler Edit;
        public event CallBackUpdateEventHandler Update;
        public event CallBackDeleteEventHandler Delete;
        public event CallBackCancelEditEventHandler CancelEdit;
        public event CallBackSelectEventHandler Select;

        /// <param name="owner">the list, an IPageableControl</param>
        /// <param name="viewState">the list's ViewState</param>
        /// <param name="isTrackingViewState">whether the list tracks its ViewState yet (the markup is read)</param>
        public CallBackList(Control owner, Func<StateBag> viewState, Func<bool> isTrackingViewState)
        {
            this.owner = owner;
            this.viewState = viewState;
            this.isTrackingViewState = isTrackingViewState;
        }

        public int TotalRecords
        {
            get { return CallBackRequest.GetPostedInt(this.owner, "TotalRecords", this.totalRecords, 0); }
            set { this.totalRecords = value; }
        }

        /// <summary>
        /// The page size set in this request, else the one last shown, else byDefault; at least 1.
        /// </summary>
        public int GetPageSize(int byDefault)
        {
            int value = CallBackRequest.GetPostedInt(this.owner, "PageSize", this.pageSize, byDefault);
            return value < 1 ? 1 : value;
        }

        public void SetPageSize(int value)
        {
            this.pageSize = value;
        }

        /// <summary>
        /// 当前页（从 1 开始）: set in this request, else asked for by a paging callback of the
        /// list's CallBack, else the page last shown; kept between 1 and the page count.
        /// </summary>
        public int PageIndex
        {
            get
            {
                int? value = this.pageIndex ?? CallBackRequest.GetRequestedPage(HttpContext.Current, CallBackRequest.FindCallBack(this.owner));
                IPageableControl pageable = (IPageableControl)this.owner;
                return PagingHelper.ClampPageIndex(CallBackRequest.GetPostedInt(this.owner, "PageIndex", value, 1), this.TotalRecords, pageable.PageSize);
            }
            set { this.pageIndex = value; }
        }

        /// <summary>
        /// 排序字段。
        /// </summary>
        public string SortOrderBy
        {
            get { return this.sortOrderBy ?? this.GetSortValue("SortOrderBy", string.Empty); }
            set { this.sortOrderBy = this.SetSortValue("SortOrderBy", value, this.sortOrderBy); }
        }

        /// <summary>
        /// 排序方向："asc" 或 "desc"（默认）。
        /// </summary>
        public string SortOrder
        {
            get { return this.sortOrder ?? this.GetSortValue("SortOrder", "desc"); }
            set { this.sortOrder = this.SetSortValue("SortOrder", value, this.sortOrder); }
        }

        private string GetSortValue(string key, string byDefault)
        {
            return CallBackRequest.GetPostedField(this.owner, key) ?? (string)this.viewState()[key] ?? byDefault;
        }

        /// <summary>
        /// A value from the markup is only the default; one set while the page runs wins over what
        /// the client posts back. Gives the value for this request.
        /// </summary>
        private string SetSortValue(string key, string value, string current)
        {
            this.viewState()[key] = value;
            return this.isTrackingViewState() ? value : current;
        }

        /// <summary>
        /// Handles a callback of the CallBack around the list: "Paging", n / "Sorting", field /
        /// "ReBindData" change the page or sort and raise CallBackReBindData; any other first value
        /// is a command (name, item index) raised as CallBackCommand and its own event.
        /// </summary>
        public void Trigger(CallBackEventArgs e)
        {
            switch (e.Parameter)
            {
                case "Paging":
                    CallBackPagingEventArgs pagingArgs = new CallBackPagingEventArgs(e);
                    this.PageIndex = pagingArgs.PageIndex;
                    if (this.Paging != null)
                    {
                        this.Paging(this.owner, pagingArgs);
                    }
                    this.OnReBindData(e);
                    break;
                case "Sorting":
                    CallBackSortingEventArgs sortingArgs = new CallBackSortingEventArgs(e);
                    this.ApplySort(sortingArgs.SortExpression);
                    if (this.Sorting != null)
                    {
                        this.Sorting(this.owner, sortingArgs);
                    }
                    this.OnReBindData(e);
                    break;
                case "ReBindData":
                    this.OnReBindData(e);
                    break;
                default:
                    CallBackCommandEventArgs commandArgs = new CallBackCommandEventArgs(e);
                    if (this.Command != null)
                    {
                        this.Command(this.owner, commandArgs);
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
                    if (this.Edit != null) this.Edit(this.owner, e);
                    break;
                case "Update":
                    if (this.Update != null) this.Update(this.owner, e);
                    break;
                case "Delete":
                    if (this.Delete != null) this.Delete(this.owner, e);
                    break;
                case "Cancel":
                    if (this.CancelEdit != null) this.CancelEdit(this.owner, e);
                    break;
                case "Select":
                    if (this.Select != null) this.Select(this.owner, e);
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

        private void OnReBindData(CallBackEventArgs e)
        {
            if (this.ReBindData != null)
            {
                this.ReBindData(this.owner, new CallBackReBindEventArgs(e.Output, this.SortOrderBy, this.PageIndex));
            }
        }

        /// <summary>
        /// Inside a CallBack: client functions named after the list, in the forms EventInfo gives,
        /// each sending its values to the list's CallBack.
        /// </summary>
        public void RegisterClientFunctions(Type type)
        {
            CallBack callback = CallBackRequest.FindCallBack(this.owner);
            if (callback != null)
            {
                string id = this.owner.ID;
                string cb = "window['" + callback.ID + "']";
                StringBuilder js = new StringBuilder();
                js.Append("function " + id + "_Sorting(field) { " + cb + ".callback('Sorting', field); }").Append(Environment.NewLine);
                js.Append("function " + id + "_ReBindData() { " + cb + ".callback('ReBindData'); }").Append(Environment.NewLine);
                js.Append("function " + id + "_Command(name, index) { " + cb + ".callback(name, index); }").Append(Environment.NewLine);
                js.Append("function " + id + "_Paging(page) { " + cb + ".callback('Paging', page); }").Append(Environment.NewLine);
                this.owner.Page.ClientScript.RegisterStartupScript(type, this.owner.UniqueID, js.ToString(), true);
            }
        }

        public void RenderHiddenFields(HtmlTextWriter writer)
        {
            IPageableControl pageable = (IPageableControl)this.owner;
            CallBackRequest.RenderHiddenField(writer, this.owner, "PageIndex", pageable.PageIndex.ToString(CultureInfo.InvariantCulture));
            CallBackRequest.RenderHiddenField(writer, this.owner, "PageSize", pageable.PageSize.ToString(CultureInfo.InvariantCulture));
            CallBackRequest.RenderHiddenField(writer, this.owner, "TotalRecords", this.TotalRecords.ToString(CultureInfo.InvariantCulture));
            CallBackRequest.RenderHiddenField(writer, this.owner, "SortOrderBy", this.SortOrderBy);
            CallBackRequest.RenderHiddenField(writer, this.owner, "SortOrder", this.SortOrder);
        }
    }
}
