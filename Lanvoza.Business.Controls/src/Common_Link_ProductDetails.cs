/*
 * A HyperLink to a single product's page. Its text is ProductName, and its target URL key is
 * chosen by AuctionType, with ProductId passed as the URL argument. All three values live in view
 * state and fall back to defaults when unset. The image path is mapped onto the skin folder as in
 * the other link controls, and the ID is fixed to the TagID value.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Common_Link_ProductDetails : HyperLink
    {
        public const string TagID = "hlink_Common_Link_ProductDetails";

        public Common_Link_ProductDetails()
        {
            base.ID = "hlink_Common_Link_ProductDetails";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(this.ImageUrl))
            {
                // A path starting with "~" is resolved by ResolveUrl, and one starting with "/"
                // gets the skin path prefixed. Any other path gets the skin path plus "/".
                if (this.ImageUrl.StartsWith("~"))
                {
                    this.ImageUrl = this.ResolveUrl(this.ImageUrl);
                }
                else if (this.ImageUrl.StartsWith("/"))
                {
                    this.ImageUrl = Globals.GetSkinPath() + this.ImageUrl;
                }
                else
                {
                    this.ImageUrl = Globals.GetSkinPath() + "/" + this.ImageUrl;
                }
            }
            // Text is replaced by ProductName on every render. With no name set, the link text is
            // empty.
            this.Text = this.ProductName;
            // Each listed AuctionType maps to its own URL key. For example, GroupBuy with
            // ProductId 42 formats "groupPurchaseDetails" with argument 42. A value not listed
            // here leaves NavigateUrl as it already was.
            switch (this.AuctionType)
            {
                case AuctionType.None:
                    this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", new object[] { this.ProductId });
                    break;

                case AuctionType.GroupBuy:
                    this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("groupPurchaseDetails", new object[] { this.ProductId });
                    break;

                case AuctionType.Packages:
                    this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("PackageSalesDetails", new object[] { this.ProductId });
                    break;

                case AuctionType.PanicBuying:
                    this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("panicBuyingDetails", new object[] { this.ProductId });
                    break;
            }
            base.Render(writer);
        }

        public AuctionType AuctionType
        {
            get
            {
                // When the type is unset it counts as None, so the plain "productDetails" URL is
                // used.
                if (this.ViewState["AuctionType"] == null)
                {
                    return AuctionType.None;
                }
                return (AuctionType) this.ViewState["AuctionType"];
            }
            set
            {
                this.ViewState["AuctionType"] = value;
            }
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Ignored, so the ID stays "hlink_Common_Link_ProductDetails".
            set
            {
            }
        }

        public int ProductId
        {
            get
            {
                // An unset id gives 0, which is still passed to the URL formatter.
                if (this.ViewState["ProductId"] == null)
                {
                    return 0;
                }
                return (int) this.ViewState["ProductId"];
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
                // An unset name gives an empty string, so Render never assigns null to Text.
                if (this.ViewState["ProductName"] == null)
                {
                    return string.Empty;
                }
                return (string) this.ViewState["ProductName"];
            }
            set
            {
                this.ViewState["ProductName"] = value;
            }
        }
    }
}
