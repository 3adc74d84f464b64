/*
 * Renders an anchor to a product's details page by formatting one of four named site URLs with
 * ProductId. AuctionType picks the URL name and defaults to Common, while ProductId defaults to 0.
 * All three properties live in ViewState, so they survive postbacks.
 */
namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// A product's name linking to its details page ("productDetails" of the site's urls, or the
    /// group-purchase, package or panic-buying details page by AuctionType); opens in a new window.
    /// </summary>
    public class ProductNavigationDetails : WebControl
    {
        public int ProductId
        {
            get
            {
                object value = this.ViewState["ProductId"];
                // An unset id reads as 0, and 0 is still formatted into the link.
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

        /// <summary>
        /// How the product is sold (older parts); Common when not set.
        /// </summary>
        public Lanvoza.Common.AuctionType AuctionType
        {
            get
            {
                object value = this.ViewState["AuctionType"];
                return (value == null) ? Lanvoza.Common.AuctionType.Common : (Lanvoza.Common.AuctionType) value;
            }
            set
            {
                this.ViewState["AuctionType"] = value;
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Any AuctionType not listed below, Common included, keeps this name.
            string urlName = "productDetails";
            switch (this.AuctionType)
            {
                case Lanvoza.Common.AuctionType.GroupPurchase:
                    urlName = "groupPurchaseDetails";
                    break;
                case Lanvoza.Common.AuctionType.PackageSales:
                    urlName = "PackageSalesDetails";
                    break;
                case Lanvoza.Common.AuctionType.PanicBuying:
                    urlName = "panicBuyingDetails";
                    break;
            }
            // FormatUrl gets the id in a one-element array, e.g. ProductId 42 with GroupPurchase
            // formats "groupPurchaseDetails" with 42.
            writer.AddAttribute(HtmlTextWriterAttribute.Href, Globals.GetSiteUrls().UrlData.FormatUrl(urlName, new object[] { this.ProductId }));
            writer.AddAttribute(HtmlTextWriterAttribute.Target, "_blank");
            if (!string.IsNullOrEmpty(this.CssClass))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
            }
            // Render is overridden without calling the base, so only href, target and class are
            // written; ID and Style from WebControl are not emitted.
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.Write(this.ProductName);
            writer.RenderEndTag();
        }
    }
}
