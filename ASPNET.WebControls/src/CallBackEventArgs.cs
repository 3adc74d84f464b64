using System;
using System.Web;
using System.Web.UI;

namespace ASPNET.WebControls
{
    /// <summary>
    /// Arguments of one client callback: the values the client passed to callback(...), in order,
    /// and the writer whose text becomes the new content of the CallBack.
    /// </summary>
    public class CallBackEventArgs : EventArgs
    {
        private string[] parameters;
        private HtmlTextWriter output;

        public CallBackEventArgs(string[] parameters, HtmlTextWriter output)
        {
            this.parameters = parameters ?? new string[0];
            this.output = output;
        }

        /// <summary>
        /// The first value passed, or an empty string when none was passed.
        /// </summary>
        public string Parameter
        {
            get { return this.parameters.Length > 0 ? this.parameters[0] : string.Empty; }
        }

        public string[] Parameters
        {
            get { return this.parameters; }
        }

        public HtmlTextWriter Output
        {
            get { return this.output; }
        }
    }
}
