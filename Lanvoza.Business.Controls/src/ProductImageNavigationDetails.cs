/*
 * Renders a product thumbnail wrapped in a link that opens the product's page in a new window. The
 * link target is chosen from AuctionType through the site's URL formatter. The image path is made
 * application-relative when it points at the users/image.aspx handler. Nothing is written when
 * ImageUrl is empty.
 */
using Lanvoza.Common;
using Lanvoza.SystemServices;
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Lanvoza.Business.Controls
{
    public class ProductImageNavigationDetails : WebControl
    {

        public int ProductId
        {
            // ProductId and AuctionType unbox view state directly, so both must be assigned before
            // Render runs.
            get { return (int)this.ViewState["ProductId"]; }
            set { this.ViewState["ProductId"] = value; }
        }

        public string ImageUrl
        {
            get { return (string)this.ViewState["ImageUrl"]; }
            set { this.ViewState["ImageUrl"] = value; }
        }

        public AuctionType AuctionType
        {
            get { return (AuctionType)this.ViewState["AuctionType"]; }
            set { this.ViewState["AuctionType"] = value; }
        }
        protected override void Render(HtmlTextWriter writer)
        {
            string url = "#";
            string hyperlink;
            // This sets the productDetails link up front, so any auction type not named in the
            // switch keeps it.
            url = Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", ProductId);
            switch (AuctionType)
            {
                case AuctionType.General:
                    url = Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", ProductId);
                    break;
                case AuctionType.GroupBuy:
                    url = Globals.GetSiteUrls().UrlData.FormatUrl("groupPurchaseDetails", ProductId);
                    break;
                case AuctionType.Bundling:
                    url = Globals.GetSiteUrls().UrlData.FormatUrl("PackageSalesDetails", ProductId);
                    break;
                case AuctionType.Limited:
                    url = Globals.GetSiteUrls().UrlData.FormatUrl("panicBuyingDetails", ProductId);
                    break;
                default:
                    break;
            }
            if (!string.IsNullOrEmpty(ImageUrl))
            {
                // This is a case-insensitive prefix test. For example, with ApplicationPath
                // "/shop", "Users/Image.aspx?id=5" becomes "/shop/Users/Image.aspx?id=5", and the
                // result is written back to view state through the setter.
                if (ImageUrl.ToLower().StartsWith("users/image.aspx"))
                {
                    ImageUrl = Globals.ApplicationPath + "/" + ImageUrl;
                }
                hyperlink = string.Format("<a href='{0}' target='_blank'><img src='{1}' /></a>", url, ImageUrl);
                writer.Write(hyperlink);
            }
            
        }

    }
}
