/*
 * Shows an administrator three views of balance transactions: a paged main list filtered by date,
 * a dialog list filtered by user name, and a CSV export of the whole date range. The dialog list
 * pages through client callbacks. AttachChildControls looks up the template controls and wires
 * every handler on each request. On the first request only, it also sets the dates and binds page
 * one. The query button and main pager rebuild the main grid through GetBalanceDetails. The dialog
 * callbacks go through GetCBBalanceDetails, which keeps the dialog pager and grid on the same
 * page.
 */
using ASPNET.WebControls;
using Lanvoza.Customers.Components;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// The PrivilegeCheck attribute ties this control to the BalanceDetailsStatistics privilege,
    /// and the class itself makes no permission check.
    /// </summary>
    [PrivilegeCheck(Privilege.BalanceDetailsStatistics)]
    public class BalanceDetailsStatistics : AdminFramedTemplatedWebControl
    {
        private CustomGridView grdBalanceDetails;
        private Pager pager;
        private WebCalendar calendarStart;
        private WebCalendar calendarEnd;
        private IButton btnQueryBalanceDetails;
        /// <summary>
        /// The dialog's callback panels hold a grid and a pager that are re-rendered through client
        /// callbacks instead of full postbacks.
        /// </summary>
        private CallBack CB_cbGrdBalanceDetailList;
        private Grid cbGrdBalanceDetailList;
        private Pager cbpager;
        private Dialog dialogMessage;
        private CallBack PagerCallBack;
        /// <summary>
        /// This input sits hidden inside the dialog, and its Value becomes the user-name filter of
        /// the dialog list.
        /// </summary>
        private HtmlInputText txtUserName;
        private IButton btnCreateReport;

        protected override void AttachChildControls()
        {
            this.grdBalanceDetails = (CustomGridView)this.FindControl("grdBalanceDetails");
            this.pager = (Pager)this.FindControl("pager");
            this.calendarStart = (WebCalendar)this.FindControl("calendarStart");
            this.calendarEnd = (WebCalendar)this.FindControl("calendarEnd");
            this.btnQueryBalanceDetails = ButtonManager.Create(this.FindControl("btnQueryBalanceDetails"));
            btnCreateReport = ButtonManager.Create(this.FindControl("btnCreateReport"));
            this.dialogMessage = (Dialog)this.FindControl("dialogMessage");
            // The dialog must be found first, because the callback panels and the input are
            // searched for in its Content, and each grid and pager is then found in its CallBack's
            // Content.
            this.CB_cbGrdBalanceDetailList = (CallBack)this.dialogMessage.Content.FindControl("CB_cbGrdBalanceDetailList");
            this.cbGrdBalanceDetailList = (Grid)this.CB_cbGrdBalanceDetailList.Content.FindControl("cbGrdBalanceDetailList");
            this.PagerCallBack = (CallBack)this.dialogMessage.Content.FindControl("PagerCallBack");
            this.cbpager = (Pager)this.PagerCallBack.Content.FindControl("cbpager");

            this.txtUserName = (HtmlInputText)this.dialogMessage.Content.FindControl("txtUserName");
            // Handlers are attached on every request, postbacks included, so the events raised by
            // that postback reach them.
            this.btnQueryBalanceDetails.Click += new EventHandler(this.btnQueryBalanceDetails_Click);
            this.pager.IndexChanged += new EventHandler(this.pager_IndexChanged);
            this.cbGrdBalanceDetailList.CallBackReBindData += new CallBackReBindDataEventHandler(this.cbGrdBalanceDetailList_CallBackReBindData);
            this.PagerCallBack.Callback += new CallBack.CallbackEventHandler(this.PagerCallBack_Callback);
            this.CB_cbGrdBalanceDetailList.Callback += new CallBack.CallbackEventHandler(this.CB_cbGrdBalanceDetailList_Callback);
            btnCreateReport.Click += new EventHandler(btnCreateReport_Click);


            // Defaults are set only on the first request, so on a postback the calendars keep the
            // dates the user chose.
            if (!base.Page.IsPostBack)
            {
                // AddDays(-Day + 1) steps back to the first of the current month at the current
                // time of day; on the 17th it adds -16 days. The end is one day ahead, so today's
                // entries fall inside the range.
                this.calendarStart.SelectedDate = new DateTime?(DateTime.Now.AddDays(-DateTime.Now.Day + 1)); ;
                this.calendarEnd.SelectedDate = new DateTime?(DateTime.Now.AddDays(1));
                txtUserName.Style.Add("display", "none");
                this.GetBalanceDetails();
            }
        }

        /// <summary>
        /// Exports every balance detail in the chosen date range as a CSV download, newest trade
        /// date first. Unlike the grids, it requests no paging and no user-name filter.
        /// </summary>
        private void btnCreateReport_Click(object sender, EventArgs e)
        {
            BalanceDetailQuery commentQuery = new BalanceDetailQuery();
            commentQuery.FromDate = this.calendarStart.SelectedDate;
            commentQuery.ToDate = this.calendarEnd.SelectedDate;
            commentQuery.Page.SortBy = "TradeDate";
            commentQuery.Page.SortOrder = "Desc";
            DbQueryResult result = Accounts.GetBalanceDetailsNoPage(commentQuery);
            // emptyLine builds up the whole CSV text: a header row of localized column titles,
            // then one line per data row, each ended with CR LF.
            string emptyLine = string.Empty;
            emptyLine += (string)HttpContext.GetGlobalResourceObject("BalanceDetailsStatistics", "IDS_Field_UserName");
            emptyLine += "," + (string)HttpContext.GetGlobalResourceObject("BalanceDetailsStatistics", "IDS_Field_TradeDate");
            emptyLine += "," + (string)HttpContext.GetGlobalResourceObject("BalanceDetailsStatistics", "IDS_Field_TradeType");
            emptyLine += "," + (string)HttpContext.GetGlobalResourceObject("BalanceDetailsStatistics", "IDS_Field_Income");
            emptyLine += "," + (string)HttpContext.GetGlobalResourceObject("BalanceDetailsStatistics", "IDS_Field_Expenses");
            emptyLine += "," + (string)HttpContext.GetGlobalResourceObject("BalanceDetailsStatistics", "IDS_Field_Balance") + "\r\n";
            foreach (DataRow row in result.Data.Rows)
            {
                string tradeType = string.Empty;
                // Maps the numeric TradeType to its localized label. Values 1 to 8 pick the
                // matching Text1 to Text8 resource, so 3 gives Utilty_TradeTypeDropDownList_Text3,
                // and any other value gives TextOther.
                switch (Convert.ToInt32(row["TradeType"]))
                {
                    case 1:
                        tradeType = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text1");
                        break; ;
                    case 2:
                        tradeType = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text2");
                        break; ;
                    case 3:
                        tradeType = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text3");
                        break; ;
                    case 4:
                        tradeType = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text4");
                        break; ;
                    case 5:
                        tradeType = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text5");
                        break; ;
                    case 6:
                        tradeType = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text6");
                        break; ;
                    case 7:
                        tradeType = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text7");
                        break; ;
                    case 8:
                        tradeType = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_Text8");
                        break; ;
                    default:

                        tradeType = (string)HttpContext.GetGlobalResourceObject("Resources", "Utilty_TradeTypeDropDownList_TextOther");
                        break; ;

                }
                // Values are joined with bare commas in the header's order: user name, trade date,
                // localized trade type, income, expenses, balance.
                emptyLine += row["UserName"];
                emptyLine += "," + row["TradeDate"];
                emptyLine += "," + tradeType;
                emptyLine += "," + row["Income"];
                emptyLine += "," + row["Expenses"];
                emptyLine += "," + row["Balance"] + "\r\n";
            }
            // Clear drops any output already buffered so the download holds only the CSV text.
            Page.Response.Clear();
            Page.Response.Buffer = false;
            Page.Response.Charset = "GB2312";

            Page.Response.AppendHeader("Content-Disposition", "attachment;filename=BalanceDetailsStatistics.csv");
            // Charset and ContentEncoding are both GB2312, so the header names the same encoding
            // that encodes the body.
            Page.Response.ContentEncoding = Encoding.GetEncoding("GB2312");
            Page.Response.ContentType = "application/octet-stream";
            Page.EnableViewState = false;
            Page.Response.Write(emptyLine);
            // End stops the request after the write, so the page's own markup is not rendered into
            // the downloaded file.
            Page.Response.End();
        }

        /// <summary>
        /// Rebinds with the pager's new PageIndex while keeping the same date range and sort.
        /// </summary>
        private void pager_IndexChanged(object sender, EventArgs e)
        {
            this.GetBalanceDetails();
        }


        private void btnQueryBalanceDetails_Click(object sender, EventArgs e)
        {
            // A new search restarts at the first page, since an index from an earlier, longer
            // result could point past the end of the new one.
            this.pager.PageIndex = 0;
            this.GetBalanceDetails();
        }


        /// <summary>
        /// CallBackTrigger first hands the callback to the grid. Only the ShowWindow request
        /// rebinds from page 1 and writes the grid's markup to the callback output.
        /// </summary>
        private void CB_cbGrdBalanceDetailList_Callback(object sender, CallBackEventArgs e)
        {
            this.cbGrdBalanceDetailList.CallBackTrigger((CallBack)sender, e);
            if (e.Parameters[0] == "ShowWindow")
            {
                this.GetCBBalanceDetails(1);
                this.cbGrdBalanceDetailList.RenderControl(e.Output);
            }
        }

        /// <summary>
        /// Writes the dialog pager into the callback output without querying, using whatever index
        /// and totals it currently holds.
        /// </summary>
        private void PagerCallBack_Callback(object sender, CallBackEventArgs e)
        {
            this.cbpager.RenderControl(e.Output);
        }

        /// <summary>
        /// Raised when the dialog grid asks for fresh data; passing null keeps the page index the
        /// dialog pager currently holds.
        /// </summary>
        private void cbGrdBalanceDetailList_CallBackReBindData(object sender, CallBackReBindEventArgs e)
        {
            this.GetCBBalanceDetails(null);
            this.cbGrdBalanceDetailList.RenderControl(e.Output);
        }

        /// <summary>
        /// Fills the main grid for the calendars' date range and the main pager's index, newest
        /// trade date first. It then gives the pager the total count and page size so it can work
        /// out its page count.
        /// </summary>
        private void GetBalanceDetails()
        {
            BalanceDetailQuery accountQuery = new BalanceDetailQuery();
            accountQuery.FromDate = this.calendarStart.SelectedDate;
            accountQuery.ToDate = this.calendarEnd.SelectedDate;
            accountQuery.Page.PageIndex = this.pager.PageIndex;
            accountQuery.Page.SortBy = "TradeDate";
            accountQuery.Page.SortOrder = "Desc";
            DbQueryResult balanceDetails = Accounts.GetBalanceDetails(accountQuery);
            this.grdBalanceDetails.DataSource = balanceDetails.Data;
            this.grdBalanceDetails.DataBind();

            this.pager.TotalRecords = balanceDetails.TotalRecords;
            // The page size is read back from the query, so it comes from BalanceDetailQuery and
            // not from the pager.
            this.pager.PageSize = accountQuery.Page.PageSize;
        }

        /// <summary>
        /// Fills the dialog grid for the user name in the hidden input, with no date range. With a
        /// page index, the pager and grid are first set to it; with null, the pager's current index
        /// is used.
        /// </summary>
        private void GetCBBalanceDetails(int? pageIndex)
        {
            BalanceDetailQuery accountQuery = new BalanceDetailQuery();
            if (pageIndex.HasValue)
            {
                this.cbpager.PageIndex = this.cbGrdBalanceDetailList.PageIndex = pageIndex.Value;
                accountQuery.Page.PageIndex = this.cbpager.PageIndex;
            }
            else
            {
                accountQuery.Page.PageIndex = this.cbpager.PageIndex;
            }
            accountQuery.Page.SortBy = "TradeDate";
            accountQuery.Page.SortOrder = "Desc";
            accountQuery.UserName = this.txtUserName.Value;
            DbQueryResult balanceDetails = Accounts.GetBalanceDetails(accountQuery);
            this.cbGrdBalanceDetailList.DataSource = balanceDetails.Data;
            this.cbGrdBalanceDetailList.DataBind();

            // Chained assignments give the pager and grid the same total and page size, and the
            // last line copies the grid's page index to the pager so both show the same page.
            this.cbpager.TotalRecords = this.cbGrdBalanceDetailList.TotalRecords = balanceDetails.TotalRecords;
            this.cbpager.PageSize = this.cbGrdBalanceDetailList.PageSize = accountQuery.Page.PageSize;
            this.cbpager.PageIndex = this.cbGrdBalanceDetailList.PageIndex;
        }
    }
}
