/*
 * Writes a user name and rank as two spans, with Style1 and Style2 placed in their style
 * attributes. The user name is HTML-encoded before it is written. IsText, true by default, wraps
 * the rank span in square brackets; when false, the rank span follows the name with no brackets.
 */
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Web.Tags
{
    public class Private_ViewProduct_RevertUserinfo : WebControl
    {
        /// <summary>
        /// True by default, so the rank is bracketed unless markup turns it off.
        /// </summary>
        private bool isText = true;
        private string style1;
        private string style2;
        private string userName;
        private string userRank;
        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<span style='{0}'>{1}</span>", this.Style1, HttpUtility.HtmlEncode(this.UserName));
            if (this.IsText)
            {
                // With IsText true and rank Gold, the output is the name span, then an opening
                // bracket, the Gold span and a closing bracket.
                sb.AppendFormat("[<span style='{0}'>{1}</span>]", this.Style2, this.UserRank);
            }
            else
            {


                // The same rank span as above with the brackets left out.
                sb.AppendFormat("<span style='{0}'>{1}</span>", this.Style2, this.UserRank);
            }
            // Everything is built first and written in a single call.
            writer.Write(sb.ToString());
        }
        public string Style1
        {
            get
            {
                return this.style1;
            }
            set
            {
                this.style1 = value;
            }
        }
        public string Style2
        {
            get
            {
                return this.style2;
            }
            set
            {
                this.style2 = value;
            }
        }
        public string UserName
        {
            get
            {
                return this.userName;
            }
            set
            {
                this.userName = value;
            }
        }
        public string UserRank
        {
            get
            {
                return this.userRank;
            }
            set
            {
                this.userRank = value;
            }
        }
        public bool IsText
        {
            get { return this.isText; }
            set { this.isText = value; }
        }

    }
}
