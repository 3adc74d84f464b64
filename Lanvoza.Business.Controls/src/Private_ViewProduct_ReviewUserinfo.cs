/*
 * Writes a reviewer's name and rank as two spans styled by Style1 and Style2. With IsText true,
 * the rank is HTML-encoded and placed in square brackets. With IsText false, the rank is written
 * as given, so it may hold markup.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_ViewProduct_ReviewUserinfo : WebControl
    {
        private String style1;
        private String style2;
        private string userName;
        private string userRank;
        /// <summary>
        /// Defaults to true, so the rank is treated as plain text unless this is set otherwise.
        /// </summary>
        private bool isText = true;
        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder html = new StringBuilder();
            // Style values go as given into single-quoted style attributes; only the name, and the
            // rank in text mode, are encoded.
            html.AppendFormat("<span style='{0}'>{1}</span>", Style1, Globals.HtmlEncode(UserName));
            if (IsText)
            {
                html.AppendFormat("[<span style='{0}'>{1}</span>]", Style2, Globals.HtmlEncode(UserRank));
            }
            else
            {
                html.AppendFormat("<span style='{0}'>{1}</span>",Style2, UserRank);
            }
            writer.Write(html.ToString());
        }

        public String Style1
        {
            get { return style1; }
            set { style1 = value; }
        }
        public String Style2
        {
            get { return style2; }
            set { style2 = value; }
        }
        public String UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        public String UserRank
        {
            get { return userRank; }
            set { userRank = value; }
        }
        public bool IsText
        {
            get { return isText; }
            set { isText = value; }
        }
    }
}
