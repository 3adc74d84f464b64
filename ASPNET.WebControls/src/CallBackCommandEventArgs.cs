/*
 * Wraps a command callback's arguments: the command name comes from the first callback parameter
 * and the item index from the second, while the other members pass straight through to the wrapped
 * arguments.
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
    public class CallBackCommandEventArgs : EventArgs
    {
        private int itemIndex;
        private CallBackEventArgs callBackEventArgs;

        public string Parameter { get { return callBackEventArgs.Parameter; } }
        public string[] Parameters { get { return callBackEventArgs.Parameters; } }
        public HtmlTextWriter Output { get { return callBackEventArgs.Output; } }

        public CallBackCommandEventArgs(CallBackEventArgs e)
        {
            this.callBackEventArgs = e;
        }

        public int ItemIndex
        {
            get {  
                // TryParse stores 0 in the field when the second parameter is not an integer, so
                // "x" gives 0 and "4" gives 4.
                int.TryParse(this.callBackEventArgs.Parameters[1], out this.itemIndex); 
                return this.itemIndex;                
            }
        }
        public string CommandName { get { return callBackEventArgs.Parameters[0]; } }
    }
}
