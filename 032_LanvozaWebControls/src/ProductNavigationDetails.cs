namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// A product's name linking to its details page ("productDetails" of the site's urls); opens in
    /// a new window.
    /// </summary>
    public class ProductNavigationDetails : WebControl
    {
        public int ProductId
        {
            get
            {
                object value = this.ViewState["ProductId"];
                return (value == null) ? 0 : (int) value;
            }
            set
            {
                this.ViewState["ProductId"] = value;
            }
        }

        public string ProductName
        {
            get
            {
                return (string) this.ViewState["ProductName"];
            }
            set
            {
                this.ViewState["ProductName"] = value;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Href, Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", new object[] { this.ProductId }));
            writer.AddAttribute(HtmlTextWriterAttribute.Target, "_blank");
            if (!string.IsNullOrEmpty(this.CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.Write(this.ProductName);
            writer.RenderEndTag();
        }
    }
}
