/*
 * Writes the user name and rank as two spans styled by Style1 and Style2, whose strings become
 * their style attributes. The rank is bracketed when IsText is true, which is the default.
 */
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;

namespace Lanvoza.Business.Controls
{
    public class Private_ViewProduct_ReferUserinfo : WebControl
    {
        private string style1;
        private string style2;

        private string userName;
        private string userRank;
        /// <summary>
        /// Defaults to true, giving a bracketed rank.
        /// </summary>
        private bool isText = true;

        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder html = new StringBuilder();
            // String.Format turns null values into empty text, so an unset name still yields an
            // empty span; rank "gold" with IsText true renders as [<span style=''>gold</span>]
            // when Style2 is unset.
            html.AppendFormat("<span style='{0}'>{1}</span>", this.Style1, this.UserName);
            if (IsText)
            {
                // The branches share the same span markup and differ only in the surrounding
                // square brackets.
                html.AppendFormat("[<span style='{0}'>{1}</span>]", this.Style2, this.UserRank);
            }
            else
            {
                html.AppendFormat("<span style='{0}'>{1}</span>", this.Style2, this.UserRank);
            }
            writer.Write(html.ToString());
        }

        public string Style1
        {
            get
            {
                return style1;
            }
            set
            {
                style1 = value;
            }
        }

        public string Style2
        {
            get
            {
                return style2;
            }
            set
            {
                style2 = value;
            }
        }

        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        public string UserRank
        {
            get
            {
                return userRank;
            }
            set
            {
                userRank = value;
            }
        }

        public bool IsText
        {
            get
            {
                return isText;
            }
            set
            {
                isText = value;
            }
        }
    }
}
