/*
 * Writes raw HTML for a link to the product images page, built from the ProductImages site URL and
 * the request's productId, wrapping an image and the Text value after it.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System.Text;
    using System.Web;
    using System.Web.UI;

    public class Common_ViewProduct_MoreImage : System.Web.UI.WebControls.WebControl
    {
        /// <summary>
        /// Relative default image path, used unless ImageURL is assigned.
        /// </summary>
        private string imageURL = "images/morepics.gif";
        private string text;

        protected override void Render(HtmlTextWriter writer)
        {
            StringBuilder html = new StringBuilder();
            // The link target is HTML-attribute encoded before it is placed in the href.
            html.AppendFormat("<a href=\"{0}\">", HttpUtility.HtmlAttributeEncode(Globals.GetSiteUrls().UrlData.FormatUrl("ProductImages", new object[] { this.Page.Request.QueryString["productId"] })));
            html.AppendFormat("<img ID='imgProducts' runat='server' Src='{0}' />{1}</a>", this.ImageURL, this.Text);
            writer.Write(html.ToString());
        }

        public string ImageURL
        {
            get
            {
                return this.imageURL;
            }
            set
            {
                this.imageURL = value;
            }
        }

        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                this.text = value;
            }
        }
    }
}
