/*
 * Wraps a sorting callback's arguments, reading the sort expression from the second callback
 * parameter; unlike its sibling types it does not derive from EventArgs.
 */
using System.Web;
using System.Web.Security;

using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace ASPNET.WebControls
{
    public class CallBackSortingEventArgs
    {
        private CallBackEventArgs callBackEventArgs;

        public string Parameter { get { return callBackEventArgs.Parameter; } }
        public string[] Parameters { get { return callBackEventArgs.Parameters; } }
        public HtmlTextWriter Output { get { return callBackEventArgs.Output; } }

        public CallBackSortingEventArgs(CallBackEventArgs e)
        {
            this.callBackEventArgs = e;
        }

        /// <summary>
        /// Throws when the callback carries fewer than two parameters.
        /// </summary>
        public string SortExpression { get { return callBackEventArgs.Parameters[1]; } }
    }
}
