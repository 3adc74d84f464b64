/*
 * Writes an iframe whose source is the site's "login_form" URL. The Width and Style properties are
 * added as attributes only when they are non-empty, and no wrapper tag is written around the
 * iframe.
 */
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
    public class Common_LoginModule : WebControl
    {
        private string width;
        private string style;

        /// <summary>
        /// Render builds the tag in a StringBuilder and writes it in one call. Width "200" adds
        /// width="200", and a null or empty Style leaves out the style attribute.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<iframe id=\"frmLogin\" name=\"frmLogin\" allowTransparency=\"true\" frameborder=\"0\" scrolling=\"no\" src=\"{0}\"", Globals.GetSiteUrls().UrlData.FormatUrl("login_form"));
            if (!string.IsNullOrEmpty(this.Width))
            {
                sb.AppendFormat(" width=\"{0}\"", this.Width);
            }
            if (!string.IsNullOrEmpty(this.Style))
            {
                sb.AppendFormat(" style=\"{0}\"", this.Style);
            }
            sb.Append("></iframe>");
            writer.Write(sb.ToString());
        }

        /// <summary>
        /// This string property hides WebControl's Unit-typed Width, and Style below hides the base
        /// CssStyleCollection Style, so markup values go into these strings.
        /// </summary>
        public string Width
        {
            get
            {
                return this.width;
            }
            set
            {
                this.width = value;
            }
        }
        public string Style
        {
            get
            {
                return this.style;
            }
            set
            {
                this.style = value;
            }
        }
    }
}
