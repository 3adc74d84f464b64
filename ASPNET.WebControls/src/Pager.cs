using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNET.WebControls
{
    /// <summary>
    /// 分页控件。PageIndex starts at 1. The page count follows from TotalRecords and PageSize, and
    /// the current page is kept between 1 and the page count. How a page link works follows
    /// RunningMode: a postback raising IndexChanged, a callback ("Paging", n) sent to the CallBack
    /// around the pager and to those named in CallBackIDs, or a link carrying the page in the query
    /// string. The pager writes its values into hidden fields, so a postback or callback that does
    /// not set them reads the values it last showed.
    /// </summary>
    [ToolboxData("<{0}:Pager runat=server></{0}:Pager>")]
    public class Pager : ScriptControl, IPageableControl, IPostBackEventHandler
    {
        private int? pageIndex;
        private int? pageSize;
        private int? totalRecords;
        private PagerRunningMode runningMode = PagerRunningMode.PostBack;
        private string callBackIDs;
        private string urlParameterName = "pageIndex";
        private int pageButtonCount = 10;
        private string firstPageText = "首页";
        private string previousPageText = "上一页";
        private string nextPageText = "下一页";
        private string lastPageText = "尾页";
        private string summaryFormat = "共{0}条记录 第{1}/{2}页";

        public event EventHandler IndexChanged;

        #region [属性]

        public PagerRunningMode RunningMode
        {
            get { return runningMode; }
            set { runningMode = value; }
        }

        /// <summary>
        /// In Callback mode, the IDs (comma separated) of further CallBack controls that receive
        /// the ("Paging", n) callback, e.g. the one holding the list this pager pages.
        /// </summary>
        public string CallBackIDs
        {
            get { return callBackIDs; }
            set { callBackIDs = value; }
        }

        /// <summary>
        /// In Get mode, the query string key holding the page.
        /// </summary>
        public string UrlParameterName
        {
            get { return urlParameterName; }
            set { urlParameterName = value; }
        }

        /// <summary>
        /// How many page numbers are shown at once, around the current page.
        /// </summary>
        public int PageButtonCount
        {
            get { return pageButtonCount; }
            set { pageButtonCount = value; }
        }

        public string FirstPageText
        {
            get { return firstPageText; }
            set { firstPageText = value; }
        }

        public string PreviousPageText
        {
            get { return previousPageText; }
            set { previousPageText = value; }
        }

        public string NextPageText
        {
            get { return nextPageText; }
            set { nextPageText = value; }
        }

        public string LastPageText
        {
            get { return lastPageText; }
            set { lastPageText = value; }
        }

        /// <summary>
        /// {0} total records, {1} current page, {2} page count.
        /// </summary>
        public string SummaryFormat
        {
            get { return summaryFormat; }
            set { summaryFormat = value; }
        }

        /// <summary>
        /// 每页记录数，至少为 1。
        /// </summary>
        public int PageSize
        {
            get
            {
                int value = CallBackRequest.GetPostedInt(this, "PageSize", this.pageSize, 10);
                return value < 1 ? 1 : value;
            }
            set { this.pageSize = value; }
        }

        /// <summary>
        /// 总记录数。
        /// </summary>
        public int TotalRecords
        {
            get { return CallBackRequest.GetPostedInt(this, "TotalRecords", this.totalRecords, 0); }
            set { this.totalRecords = value; }
        }

        /// <summary>
        /// 总页数：no records give no pages.
        /// </summary>
        public int PageCount
        {
            get { return PagingHelper.GetPageCount(this.TotalRecords, this.PageSize); }
        }

        /// <summary>
        /// 当前页（从 1 开始）。A value set in this request wins; otherwise the page the request
        /// asks for (the callback or query string of the running mode), then the page last shown.
        /// The result is kept between 1 and PageCount.
        /// </summary>
        public int PageIndex
        {
            get
            {
                int value = CallBackRequest.GetPostedInt(this, "PageIndex", this.pageIndex ?? this.GetRequestedPage(), 1);
                return PagingHelper.ClampPageIndex(value, this.TotalRecords, this.PageSize);
            }
            set { this.pageIndex = value; }
        }

        #endregion

        #region [方法]

        /// <summary>
        /// 计算总页数：the page count from TotalRecords and PageSize, so both must be set first.
        /// </summary>
        public int CalculateTotalPages()
        {
            return this.PageCount;
        }

        private int? GetRequestedPage()
        {
            HttpContext context = this.Context;
            if (context == null)
            {
                return null;
            }
            if (this.RunningMode == PagerRunningMode.Get)
            {
                int page;
                if (int.TryParse(context.Request.QueryString[this.UrlParameterName], out page))
                {
                    return page;
                }
                return null;
            }
            if (this.RunningMode == PagerRunningMode.Callback)
            {
                string sender = CallBackRequest.GetCallBackUniqueID(context);
                if (sender != null && this.GetCallBackIDList().Contains(sender.Substring(sender.LastIndexOf('$') + 1)))
                {
                    return CallBackRequest.GetRequestedPage(context);
                }
            }
            return null;
        }

        /// <summary>
        /// The CallBack around the pager first, then those named in CallBackIDs.
        /// </summary>
        private List<string> GetCallBackIDList()
        {
            List<string> ids = new List<string>();
            CallBack own = CallBackRequest.FindCallBack(this);
            if (own != null)
            {
                ids.Add(own.ID);
            }
            if (!string.IsNullOrEmpty(this.CallBackIDs))
            {
                foreach (string id in this.CallBackIDs.Split(','))
                {
                    if (id.Trim().Length > 0 && !ids.Contains(id.Trim()))
                    {
                        ids.Add(id.Trim());
                    }
                }
            }
            return ids;
        }

        protected virtual void OnIndexChanged(EventArgs e)
        {
            if (this.IndexChanged != null)
            {
                this.IndexChanged(this, e);
            }
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            int page;
            if (int.TryParse(eventArgument, out page))
            {
                this.PageIndex = page;
                this.OnIndexChanged(EventArgs.Empty);
            }
        }

        private string GetPageUrl(int page)
        {
            switch (this.RunningMode)
            {
                case PagerRunningMode.Get:
                    HttpRequest request = this.Context.Request;
                    NameValueCollection query = HttpUtility.ParseQueryString(request.Url.Query);
                    query[this.UrlParameterName] = page.ToString(CultureInfo.InvariantCulture);
                    return request.Path + "?" + query.ToString();
                case PagerRunningMode.Callback:
                    List<string> ids = this.GetCallBackIDList();
                    for (int i = 0; i < ids.Count; i++)
                    {
                        ids[i] = "'" + ids[i] + "'";
                    }
                    return "javascript:ASPNET_Pager_Go('" + this.ClientID + "',[" + string.Join(",", ids.ToArray()) + "]," + page.ToString(CultureInfo.InvariantCulture) + ");";
                default:
                    return this.Page.ClientScript.GetPostBackClientHyperlink(this, page.ToString(CultureInfo.InvariantCulture), true);
            }
        }

        private void RenderLink(HtmlTextWriter writer, string text, int page, bool enabled)
        {
            if (enabled)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Href, this.GetPageUrl(page));
                writer.RenderBeginTag(HtmlTextWriterTag.A);
            }
            else
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "disabled");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
            }
            writer.Write(HttpUtility.HtmlEncode(text));
            writer.RenderEndTag();
            writer.Write(" ");
        }

        protected override void Render(HtmlTextWriter writer)
        {
            int pageCount = this.PageCount;
            int current = this.PageIndex;

            writer.AddAttribute(HtmlTextWriterAttribute.Id, this.ClientID);
            if (!string.IsNullOrEmpty(this.CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Div);

            if (pageCount > 0)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "summary");
                writer.RenderBeginTag(HtmlTextWriterTag.Span);
                writer.Write(HttpUtility.HtmlEncode(string.Format(CultureInfo.InvariantCulture, this.SummaryFormat, this.TotalRecords, current, pageCount)));
                writer.RenderEndTag();
                writer.Write(" ");

                this.RenderLink(writer, this.FirstPageText, 1, current > 1);
                this.RenderLink(writer, this.PreviousPageText, current - 1, current > 1);

                int[] range = PagingHelper.GetPageButtonRange(current, pageCount, this.PageButtonCount);
                for (int page = range[0]; page <= range[1]; page++)
                {
                    if (page == current)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, "current");
                        writer.RenderBeginTag(HtmlTextWriterTag.Span);
                        writer.Write(page.ToString(CultureInfo.InvariantCulture));
                        writer.RenderEndTag();
                        writer.Write(" ");
                    }
                    else
                    {
                        this.RenderLink(writer, page.ToString(CultureInfo.InvariantCulture), page, true);
                    }
                }

                this.RenderLink(writer, this.NextPageText, current + 1, current < pageCount);
                this.RenderLink(writer, this.LastPageText, pageCount, current < pageCount);
            }

            CallBackRequest.RenderHiddenField(writer, this, "PageIndex", current.ToString(CultureInfo.InvariantCulture));
            CallBackRequest.RenderHiddenField(writer, this, "PageSize", this.PageSize.ToString(CultureInfo.InvariantCulture));
            CallBackRequest.RenderHiddenField(writer, this, "TotalRecords", this.TotalRecords.ToString(CultureInfo.InvariantCulture));
            writer.RenderEndTag();
        }

        #endregion
    }

    /// <summary>
    /// Page arithmetic shared by the Pager and the pageable lists; pages count from 1.
    /// </summary>
    internal static class PagingHelper
    {
        public static int GetPageCount(int totalRecords, int pageSize)
        {
            if (totalRecords <= 0 || pageSize <= 0)
            {
                return 0;
            }
            return (int)(((long)totalRecords + pageSize - 1) / pageSize);
        }

        /// <summary>
        /// Keeps a page between 1 and the page count; while the count is unknown (no records yet)
        /// only the lower bound applies.
        /// </summary>
        public static int ClampPageIndex(int pageIndex, int totalRecords, int pageSize)
        {
            int pageCount = GetPageCount(totalRecords, pageSize);
            if (pageCount > 0 && pageIndex > pageCount)
            {
                pageIndex = pageCount;
            }
            return pageIndex < 1 ? 1 : pageIndex;
        }

        /// <summary>
        /// First and last page number shown: buttonCount numbers with the current page in the
        /// middle, shifted to stay within 1..pageCount.
        /// </summary>
        public static int[] GetPageButtonRange(int current, int pageCount, int buttonCount)
        {
            if (buttonCount < 1)
            {
                buttonCount = 1;
            }
            int start = current - buttonCount / 2;
            if (start < 1)
            {
                start = 1;
            }
            int end = start + buttonCount - 1;
            if (end > pageCount)
            {
                end = pageCount;
                start = Math.Max(1, end - buttonCount + 1);
            }
            return new int[] { start, end };
        }
    }
}
