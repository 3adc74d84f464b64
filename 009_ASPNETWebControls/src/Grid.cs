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
    /// 数据表格。A GridView that works inside a CallBack: header sort links, paging and commands
    /// are sent to the CallBack around it, and CallBackTrigger turns such a callback into the
    /// CallBack* events (Paging, Sorting and ReBindData end in CallBackReBindData, whose handler
    /// rebinds and renders the grid into e.Output). PageIndex starts at 1 and is kept within the
    /// pages TotalRecords gives. The data keys of the rows last shown, also those shown by a
    /// callback, are posted back in a hidden field and read through CallBackDataKeys.
    /// </summary>
    [ToolboxData("<{0}:Grid runat=server></{0}:Grid>")]
    public class Grid : GridView, IPageableControl
    {
        private int? pageIndex;
        private int? pageSize;
        private int? totalRecords;
        private string sortOrderBy;
        private string sortOrder;
        private ArrayList callBackDataKeys;
        private ClientTemplateCollection clientTemplates;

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
        /// 是否在首列显示选择框（ID 为 checkboxCol）。
        /// </summary>
        public bool ShowCheckBoxColumn
        {
            get { return ViewState["ShowCheckBoxColumn"] != null && (bool)ViewState["ShowCheckBoxColumn"]; }
            set { ViewState["ShowCheckBoxColumn"] = value; }
        }

        /// <summary>
        /// Client templates written into the page as the script array &lt;ID&gt;_ClientTemplates.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ClientTemplateCollection ClientTemplates
        {
            get
            {
                if (this.clientTemplates == null)
                {
                    this.clientTemplates = new ClientTemplateCollection();
                }
                return this.clientTemplates;
            }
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

        public new int PageSize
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
                    value = base.PageSize;
                }
                return value < 1 ? 1 : value;
            }
            set { this.pageSize = value; }
        }

        /// <summary>
        /// 当前页（从 1 开始）: set in this request, else asked for by a paging callback of the
        /// grid's CallBack, else the page last shown; kept between 1 and the page count.
        /// </summary>
        public new int PageIndex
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

        /// <summary>
        /// The value of the first DataKeyNames field of each row, by row index: from the binding
        /// of this request, else as posted back from the rows last shown.
        /// </summary>
        [Browsable(false)]
        public ArrayList CallBackDataKeys
        {
            get
            {
                if (this.callBackDataKeys == null)
                {
                    string posted = CallBackRequest.GetPostedField(this, "DataKeys");
                    if (!string.IsNullOrEmpty(posted))
                    {
                        this.callBackDataKeys = (ArrayList)Utils.ConvertToObject(posted, typeof(ArrayList));
                    }
                    else
                    {
                        this.callBackDataKeys = this.GetBoundDataKeys();
                    }
                }
                return this.callBackDataKeys;
            }
        }

        #endregion

        #region [方法]

        private ArrayList GetBoundDataKeys()
        {
            ArrayList keys = new ArrayList();
            if (this.DataKeyNames.Length > 0)
            {
                foreach (DataKey key in this.DataKeys)
                {
                    keys.Add(key.Value);
                }
            }
            return keys;
        }

        protected override void OnDataBound(EventArgs e)
        {
            this.callBackDataKeys = this.GetBoundDataKeys();
            base.OnDataBound(e);
        }

        protected override ICollection CreateColumns(PagedDataSource dataSource, bool useDataSource)
        {
            ICollection columns = base.CreateColumns(dataSource, useDataSource);
            if (!this.ShowCheckBoxColumn)
            {
                return columns;
            }
            ArrayList list = new ArrayList();
            list.Add(new CheckBoxField());
            list.AddRange(columns);
            return list;
        }

        /// <summary>
        /// Inside a CallBack the header sort links sort through the callback instead of posting back.
        /// </summary>
        protected override void OnRowCreated(GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.Header && CallBackRequest.FindCallBack(this) != null)
            {
                foreach (TableCell cell in e.Row.Cells)
                {
                    foreach (Control control in cell.Controls)
                    {
                        LinkButton link = control as LinkButton;
                        if (link != null && link.CommandName == "Sort")
                        {
                            link.OnClientClick = string.Format(EventInfo.Events["Sorting"], this.ID + "_Sorting", HttpUtility.JavaScriptStringEncode(link.CommandArgument));
                        }
                    }
                }
            }
            base.OnRowCreated(e);
        }

        /// <summary>
        /// Handles a callback of the CallBack around the grid: "Paging", n / "Sorting", field /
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
                // Client functions named after the grid, in the forms EventInfo gives, each
                // sending its values to the grid's CallBack.
                string cb = "window['" + callback.ID + "']";
                StringBuilder js = new StringBuilder();
                js.Append("function " + this.ID + "_Sorting(field) { " + cb + ".callback('Sorting', field); }").Append(Environment.NewLine);
                js.Append("function " + this.ID + "_ReBindData() { " + cb + ".callback('ReBindData'); }").Append(Environment.NewLine);
                js.Append("function " + this.ID + "_Command(name, index) { " + cb + ".callback(name, index); }").Append(Environment.NewLine);
                js.Append("function " + this.ID + "_Paging(page) { " + cb + ".callback('Paging', page); }").Append(Environment.NewLine);
                this.Page.ClientScript.RegisterStartupScript(typeof(Grid), this.UniqueID, js.ToString(), true);
            }
            if (this.ClientTemplates.Count > 0)
            {
                this.Page.ClientScript.RegisterStartupScript(typeof(Grid), this.UniqueID + "_ClientTemplates",
                    "window['" + this.ID + "_ClientTemplates'] = " + this.ClientTemplates.ToString() + ";", true);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            base.Render(writer);
            CallBackRequest.RenderHiddenField(writer, this, "DataKeys", Utils.ConvertToString(this.CallBackDataKeys));
            CallBackRequest.RenderHiddenField(writer, this, "PageIndex", this.PageIndex.ToString(CultureInfo.InvariantCulture));
            CallBackRequest.RenderHiddenField(writer, this, "PageSize", this.PageSize.ToString(CultureInfo.InvariantCulture));
            CallBackRequest.RenderHiddenField(writer, this, "TotalRecords", this.TotalRecords.ToString(CultureInfo.InvariantCulture));
            CallBackRequest.RenderHiddenField(writer, this, "SortOrderBy", this.SortOrderBy);
            CallBackRequest.RenderHiddenField(writer, this, "SortOrder", this.SortOrder);
        }

        #endregion
    }
}
