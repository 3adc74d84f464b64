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
        private readonly CallBackList callBackList;
        private ArrayList callBackDataKeys;
        private ClientTemplateCollection clientTemplates;

        public Grid()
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
            get { return this.callBackList.TotalRecords; }
            set { this.callBackList.TotalRecords = value; }
        }

        public new int PageSize
        {
            get { return this.callBackList.GetPageSize(base.PageSize); }
            set { this.callBackList.SetPageSize(value); }
        }

        /// <summary>
        /// 当前页（从 1 开始）: set in this request, else asked for by a paging callback of the
        /// grid's CallBack, else the page last shown; kept between 1 and the page count.
        /// </summary>
        public new int PageIndex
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
            this.callBackList.Trigger(e);
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            this.callBackList.RegisterClientFunctions(typeof(Grid));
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
            this.callBackList.RenderHiddenFields(writer);
        }

        #endregion
    }
}
