/*
 * Holds the writer, sort expression and page index for a rebind callback as plain stored values
 * rather than reading them from wrapped callback arguments.
 */
using System;
using System.Web;
using System.Web.Security;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ASPNET.WebControls
{
    public class CallBackReBindEventArgs : EventArgs
    {
        private HtmlTextWriter writer;
        private string sortExpression;
        private int pageIndex;

        /// <summary>
        /// Output has no setter, so the writer passed to the constructor stays fixed.
        /// </summary>
        public HtmlTextWriter Output
        {
            get { return writer; }
        }

        public CallBackReBindEventArgs(HtmlTextWriter _writer, string _sortExpression, int _pageIndex)
        {
            writer = _writer;
            sortExpression = _sortExpression;
            pageIndex = _pageIndex;
        }

        /// <summary>
        /// Sort expression and page index have setters, so handlers may change them after
        /// construction.
        /// </summary>
        public string SortExpression
        {
            get { return sortExpression; }
            set { sortExpression = value; }
        }

        public int PageIndex
        {
            get { return pageIndex; }
            set { pageIndex = value; }
        }       
    }
}
