/*
 * Shows an administrator three views of balance draw requests: a paged main list filtered by date,
 * a dialog list filtered by user name, and a CSV export of the whole date range. The dialog list
 * pages through client callbacks. AttachChildControls finds the template controls and wires every
 * handler on each request. On first load only, it sets the range from the first of the current
 * month through tomorrow. GetBalanceDrawRequest fills the main grid, and GetCBBalanceDrawRequest
 * fills the dialog grid and keeps its pager and grid indexes in step. The export writes the
 * unpaged result to the response and ends it.
 */
using ASPNET.WebControls;
using Lanvoza.Customers.Components;
using Lanvoza.Web.Controls;
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
namespace Lanvoza.Web.Management
{
    /// <summary>
    /// The PrivilegeCheck attribute ties this control to the BalanceDrawRequestStatistics
    /// privilege, and the class makes no check of its own.
    /// </summary>
    [PrivilegeCheck(Privilege.BalanceDrawRequestStatistics)]
    public class BalanceDrawRequestStatistics : AdminFramedTemplatedWebControl
    {
        private CustomGridView grdBalanceDrawRequest;
        private Pager pager;
        private WebCalendar calendarStart;
        private WebCalendar calendarEnd;
        private IButton btnQueryBalanceDrawRequest;
        private CallBack CB_cbGrdBalanceDrawRequestList;
        /// <summary>
        /// The dialog grid and its pager are each re-rendered inside a CallBack rather than by a
        /// full postback.
        /// </summary>
        private Grid cbGrdBalanceDrawRequestList;
        private Pager cbpager;
        private Dialog dialogMessage;
        private CallBack PagerCallBack;
        /// <summary>
        /// This hidden input in the dialog supplies the user name that filters the dialog list.
        /// </summary>
        private HtmlInputText txtUserName;
        private IButton btnCreateReport;

        protected override void AttachChildControls()
        {
            this.grdBalanceDrawRequest = (CustomGridView)this.FindControl("grdBalanceDrawRequest");
            this.pager = (Pager)this.FindControl("pager");
            this.calendarStart = (WebCalendar)this.FindControl("calendarStart");
            this.calendarEnd = (WebCalendar)this.FindControl("calendarEnd");
            this.btnQueryBalanceDrawRequest = ButtonManager.Create(this.FindControl("btnQueryBalanceDrawRequest"));
            btnCreateReport = ButtonManager.Create(this.FindControl("btnCreateReport"));
            this.dialogMessage = (Dialog)this.FindControl("dialogMessage");
            // The lookups run from outside in: first the dialog, then the callbacks in its
            // Content, then the grid and pager in each callback's Content.
            this.CB_cbGrdBalanceDrawRequestList = (CallBack)this.dialogMessage.Content.FindControl("CB_cbGrdBalanceDrawRequestList");
            this.cbGrdBalanceDrawRequestList = (Grid)this.CB_cbGrdBalanceDrawRequestList.Content.FindControl("cbGrdBalanceDrawRequestList");
            this.PagerCallBack = (CallBack)this.dialogMessage.Content.FindControl("PagerCallBack");
            this.cbpager = (Pager)this.PagerCallBack.Content.FindControl("cbpager");

            this.txtUserName = (HtmlInputText)this.dialogMessage.Content.FindControl("txtUserName");

            // Wiring runs on every request so that postback and callback events find their
            // handlers.
            this.btnQueryBalanceDrawRequest.Click += new EventHandler(this.btnQueryBalanceDrawRequest_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.cbGrdBalanceDrawRequestList.CallBackReBindData += new CallBackReBindDataEventHandler(this.cbGrdBalanceDrawRequestList_CallBackReBindData);
            this.PagerCallBack.Callback += new CallBack.CallbackEventHandler(this.PagerCallBack_Callback);
            this.CB_cbGrdBalanceDrawRequestList.Callback += new CallBack.CallbackEventHandler(this.CB_cbGrdBalanceDrawRequestList_Callback);
            btnCreateReport.Click += new EventHandler(btnCreateReport_Click);
            // Only the first request sets the defaults, so a postback keeps the user's dates.
            if (!base.Page.IsPostBack)
            {
                // On the 5th, AddDays(-4) gives the 1st of the month at the current time. The end
                // date is tomorrow, so requests made today are included.
                this.calendarStart.SelectedDate = new DateTime?(DateTime.Now.AddDays(-DateTime.Now.Day + 1)); ;
                this.calendarEnd.SelectedDate = new DateTime?(DateTime.Now.AddDays(1));
                txtUserName.Style.Add("display", "none");
                this.GetBalanceDrawRequest();
            }
        }

        /// <summary>
        /// Exports all draw requests in the date range as a CSV download, without paging or
        /// user-name filter. No sort is set, so rows keep the order GetBalanceDrawRequestsNoPage
        /// returns.
        /// </summary>
        private void btnCreateReport_Click(object sender, EventArgs e)
        {
            BalanceDrawRequestQuery commentQuery = new BalanceDrawRequestQuery();
            commentQuery.FromDate = this.calendarStart.SelectedDate;
            commentQuery.ToDate = this.calendarEnd.SelectedDate;
            DbQueryResult result = Accounts.GetBalanceDrawRequestsNoPage(commentQuery);
            // emptyLine accumulates the CSV: a localized header row, then one CR LF-ended line per
            // request.
            string emptyLine = string.Empty;
            emptyLine += (string)HttpContext.GetGlobalResourceObject("BalanceDrawRequestStatistics", "IDS_Field_UserName");
            emptyLine += "," + (string)HttpContext.GetGlobalResourceObject("BalanceDrawRequestStatistics", "IDS_Field_MerchantCode");
            emptyLine += "," + (string)HttpContext.GetGlobalResourceObject("BalanceDrawRequestStatistics", "IDS_Field_RequestTime");
            emptyLine += "," + (string)HttpContext.GetGlobalResourceObject("BalanceDrawRequestStatistics", "IDS_Field_Amount");
            emptyLine += "," + (string)HttpContext.GetGlobalResourceObject("BalanceDrawRequestStatistics", "IDS_Field_RequestStatus") + "\r\n";
            foreach (DataRow row in result.Data.Rows)
            {
                string tradeType = string.Empty;
                // The stored RequestStatus number is cast to BalanceDrawRequestStatus, and
                // tradeType holds the resulting status label. New, Delayed and Paid get Text1,
                // Text2 and Text3, and any other value, including numbers outside the enum, gets
                // TextOther.
                switch ((BalanceDrawRequestStatus)Convert.ToInt32(row["RequestStatus"]))
                {
                    case BalanceDrawRequestStatus.New:
                        tradeType = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text1");
                        break; ;
                    case BalanceDrawRequestStatus.Delayed:
                        tradeType = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text2");
                        break; ;
                    case BalanceDrawRequestStatus.Paid:
                        tradeType = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_Text3");
                        break; ;
                    default:

                        tradeType = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_RequestStatusDropDownList_TextOther");
                        break; ;
                }
                // Columns follow the header's order: user name, merchant code, request time,
                // amount, status label.
                emptyLine += row["UserName"];
                emptyLine += "," + row["MerchantCode"];
                emptyLine += "," + row["RequestTime"];
                emptyLine += "," + row["Amount"];
                emptyLine += "," + tradeType + "\r\n";
            }
            // Clear discards buffered output so only the CSV reaches the client.
            Page.Response.Clear();
            Page.Response.Buffer = false;
            Page.Response.Charset = "GB2312";

            Page.Response.AppendHeader("Content-Disposition", "attachment;filename=BalanceDrawRequestStatistics.csv");
            // The encoding named in Charset matches the one that encodes the written text.
            Page.Response.ContentEncoding = Encoding.GetEncoding("GB2312");
            Page.Response.ContentType = "application/octet-stream";
            Page.EnableViewState = false;
            Page.Response.Write(emptyLine);
            // Ending the response keeps the page markup out of the download.
            Page.Response.End();
        }

        /// <summary>
        /// Reloads the main grid at the pager's new index with the same date range.
        /// </summary>
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.GetBalanceDrawRequest();
        }


        private void btnQueryBalanceDrawRequest_Click(object sender, EventArgs e)
        {
            // A new query starts at page one so the old index cannot exceed the new result.
            this.pager.PageIndex = 0;
            this.GetBalanceDrawRequest();
        }


        /// <summary>
        /// The grid first processes the callback through CallBackTrigger. Opening the dialog sends
        /// ShowWindow, which binds page 1 and renders the grid into the output.
        /// </summary>
        private void CB_cbGrdBalanceDrawRequestList_Callback(object sender, CallBackEventArgs e)
        {
            this.cbGrdBalanceDrawRequestList.CallBackTrigger((CallBack)sender, e);
            if (e.Parameters[0] == "ShowWindow")
            {
                this.GetCBBalanceDrawRequest(1);
                this.cbGrdBalanceDrawRequestList.RenderControl(e.Output);
            }
        }

        /// <summary>
        /// Renders the dialog pager with its current state; no data is fetched here.
        /// </summary>
        private void PagerCallBack_Callback(object sender, CallBackEventArgs e)
        {
            this.cbpager.RenderControl(e.Output);
        }

        /// <summary>
        /// A null index makes the rebind reuse the dialog pager's current page.
        /// </summary>
        private void cbGrdBalanceDrawRequestList_CallBackReBindData(object sender, CallBackReBindEventArgs e)
        {
            this.GetCBBalanceDrawRequest(null);
            this.cbGrdBalanceDrawRequestList.RenderControl(e.Output);
        }

        /// <summary>
        /// Binds the main grid to the calendars' range at the main pager's index, then updates the
        /// pager's total and page size. It sets no sort order, unlike the dialog list.
        /// </summary>
        public void GetBalanceDrawRequest()
        {
            BalanceDrawRequestQuery accountQuery = new BalanceDrawRequestQuery();
            accountQuery.FromDate = this.calendarStart.SelectedDate;
            accountQuery.ToDate = this.calendarEnd.SelectedDate;
            accountQuery.Page.PageIndex = this.pager.PageIndex;
            DbQueryResult balanceDrawRequest = Accounts.GetBalanceDrawRequests(accountQuery);
            this.grdBalanceDrawRequest.DataSource = balanceDrawRequest.Data;
            this.grdBalanceDrawRequest.DataBind();

            this.pager.TotalRecords = balanceDrawRequest.TotalRecords;
            this.pager.PageSize = accountQuery.Page.PageSize;
        }

        /// <summary>
        /// Binds the dialog grid to requests for the hidden input's user name, with no date filter.
        /// A given index is pushed to both pager and grid first; null reuses the pager's index.
        /// </summary>
        public void GetCBBalanceDrawRequest(int? pageIndex)
        {
            BalanceDrawRequestQuery accountQuery = new BalanceDrawRequestQuery();
            if (pageIndex.HasValue)
            {
                this.cbpager.PageIndex = this.cbGrdBalanceDrawRequestList.PageIndex = pageIndex.Value;
                accountQuery.Page.PageIndex = this.cbpager.PageIndex;
            }
            else
            {
                accountQuery.Page.PageIndex = this.cbpager.PageIndex;
            }
            // The dialog list shows the newest request time first.
            accountQuery.Page.SortBy = "RequestTime";
            accountQuery.Page.SortOrder = "Desc";
            accountQuery.UserName = this.txtUserName.Value;
            DbQueryResult balanceDrawRequest = Accounts.GetBalanceDrawRequests(accountQuery);
            this.cbGrdBalanceDrawRequestList.DataSource = balanceDrawRequest.Data;
            this.cbGrdBalanceDrawRequestList.DataBind();

            // Pager and grid get the same total and page size, and the pager then takes the grid's
            // page index so both agree.
            this.cbpager.TotalRecords = this.cbGrdBalanceDrawRequestList.TotalRecords = balanceDrawRequest.TotalRecords;
            this.cbpager.PageSize = this.cbGrdBalanceDrawRequestList.PageSize = accountQuery.Page.PageSize;
            this.cbpager.PageIndex = this.cbGrdBalanceDrawRequestList.PageIndex;
        }
    }
}
