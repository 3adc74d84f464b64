/*
 * Wraps a paging callback's arguments, taking the requested page index from the second callback
 * parameter and passing the other members through to the wrapped arguments.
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
    public class CallBackPagingEventArgs : EventArgs
    {
        private CallBackEventArgs callBackEventArgs;

        public string Parameter { get { return callBackEventArgs.Parameter; } }
        public string[] Parameters { get { return callBackEventArgs.Parameters; } }
        public HtmlTextWriter Output { get { return callBackEventArgs.Output; } }

        public CallBackPagingEventArgs(CallBackEventArgs e)
        {
            this.callBackEventArgs = e;
        }

        public int PageIndex
        {
            get
            {
                int returnValue;
                // A value that is not an integer falls back to page 1, so "abc" gives 1 while "3"
                // gives 3.
                if (int.TryParse(this.callBackEventArgs.Parameters[1], out returnValue))
                {
                    return returnValue;
                }
                return 1;
            }
        }
    }
}
