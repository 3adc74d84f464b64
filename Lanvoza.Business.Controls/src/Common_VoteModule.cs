/*
 * Writes an iframe whose src is the site URL formatted under the name "vote". Width and style
 * attributes are added only when those properties are non-empty. Render builds the whole tag
 * itself and does not call the base, so WebControl attributes and CssClass are not output.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;
using System.Text;

namespace Lanvoza.Business.Controls
{
    public class Common_VoteModule : System.Web.UI.WebControls.WebControl
    {
        /// <summary>
        /// These string properties hide WebControl's own Width and Style, so values set through
        /// them go straight into the iframe attributes.
        /// </summary>
        private string width;
        private string style;
        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder vote = new StringBuilder();
            vote.AppendFormat("<iframe id=\"frmVoteForm\" name=\"frmVoteForm\" allowTransparency=\"true\" frameborder=\"0\" scrolling=\"no\" src=\"{0}\"", Globals.GetSiteUrls().UrlData.FormatUrl("vote"));
            if (!string.IsNullOrEmpty(this.Width))
            {
                vote.AppendFormat(" width=\"{0}\"",this.Width);
            }
            if (!string.IsNullOrEmpty(this.Style))
            {
                vote.AppendFormat(" style=\"{0}\"",this.Style);
            }
            vote.Append("></iframe>");
            writer.Write(vote.ToString());
        }
        
        public string Width
        {
            get { return width; }
            set { width = value; }
        }
        public string Style
        {
            get { return style; }
            set { style = value; }
        }
    }
}
