/*
 * A label that renders a product action: a buy or out-of-stock image, the label text and an
 * optional anchor around both. Render gets the image tag and then the link from GetLink, which
 * also sets Text from resources to match the product state. That is why GetLink must run before
 * base.Render. Stock, closing time, product id and auction type live in ViewState. ImagePosition
 * decides whether the image comes before or after the text.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Common;
    using Lanvoza.Web.Controls;
    using Lanvoza.SystemServices;
    using System;
    using System.Globalization;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class ImageHyperLink : Label
    {
        private ImagePosition position;
        /// <summary>
        /// {0} is the image src, filled with NoteImageUrl or BuyImageUrl.
        /// </summary>
        private string imageFormat = "<img border=\"0\" align=\"bottom\" src=\"{0}\"/>";
        /// <summary>
        /// {0} is the URL and {1} the target window name; callers pass the route name as the
        /// target.
        /// </summary>
        private string beginA = "<a href='{0}'target='{1}'>";
        private string endA = "</a>";

        protected override void Render(HtmlTextWriter writer)
        {
            // The name attribute is the naming container's UniqueID, then "$", then this control's
            // ID.
            this.Attributes.Add("name", this.NamingContainer.UniqueID + "$" + this.ID);
            string imagetag = this.GetImageTag();
            string link = this.GetLink();
            // Only Right puts the text before the image; any other position puts the image first.
            // Without a link, the anchor tags are left out and only the image and label are
            // written.
            if (this.ImagePosition == ImagePosition.Right)
            {
                if (string.IsNullOrEmpty(link))
                {
                    base.Render(writer);
                    writer.Write(imagetag);
                }
                else
                {
                    writer.Write(link);
                    base.Render(writer);
                    writer.Write(imagetag);
                    writer.Write(this.endA);
                }
            }
            else
            {
                if (string.IsNullOrEmpty(link))
                {
                    writer.Write(imagetag);
                    base.Render(writer);
                }
                else
                {
                    writer.Write(link);
                    writer.Write(imagetag);
                    base.Render(writer);
                    writer.Write(this.endA);
                }
            }
        }

        private string GetImageTag()
        {
            // The note image is chosen when stock is known and at most 0, or when the closing time
            // is at or before now. For example, Stock 0 with no closing time gives NoteImageUrl;
            // both unset gives BuyImageUrl.
            if (((this.Stock != null) && (this.Stock <= 0)) || ((this.ClosingTime != null) && (DateTime.Compare(this.ClosingTime.Value, DateTime.Now) <= 0)))
            {
                return string.Format(CultureInfo.InvariantCulture, this.imageFormat, this.NoteImageUrl);
            }
            return string.Format(CultureInfo.InvariantCulture, this.imageFormat, this.BuyImageUrl);
        }

        private string GetLink()
        {
            // An unset or non-positive product id gives no link and leaves Text as it was.
            if (this.ProductId <= 0)
            {
                return null;
            }
            // For auction types other than group buy, only a flash sale whose closing time has
            // passed is stopped, with the "UnPanic" text and no link. Every other case, including
            // a flash sale without a closing time, falls through to the stock-based link.
            if (this.AuctionType != AuctionType.GroupBuy)
            {
                if (this.AuctionType == AuctionType.FlashSale)
                {
                    if (this.ClosingTime != null)
                    {
                        if (DateTime.Compare(this.ClosingTime.Value, DateTime.Now) <= 0)
                        {
                            this.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_UnPanic");
                            return null;
                        }
                        return this.GetReturnUrlByStock();
                    }
                }
                return this.GetReturnUrlByStock();
            }
            // A group buy without a closing time is handled like a plain product, by stock.
            if (this.ClosingTime == null)
            {
                return this.GetReturnUrlByStock();
            }
            // An ended group buy gets the "UnDestined" text and no link. An open one links to the
            // destinedGroupPurchase route for the product, and stock is not checked here.
            if (DateTime.Compare(this.ClosingTime.Value, DateTime.Now) <= 0)
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_UnDestined");
                return null;
            }
            this.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Destined");
            return string.Format(CultureInfo.InvariantCulture, this.beginA, new object[] { Globals.GetSiteUrls().UrlData.FormatUrl("destinedGroupPurchase", new object[] { this.ProductId }), "destinedGroupPurchase" });
        }

        public string GetReturnUrlByStock()
        {
            // Returns the opening anchor and sets Text as a side effect. A known stock of 0 or
            // less links to ProductNotify; an unset stock counts as available and links to
            // addshoppingCart.
            if ((this.Stock != null) && (this.Stock <= 0))
            {
                this.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Note");
                return string.Format(CultureInfo.InvariantCulture, this.beginA, new object[] { Globals.GetSiteUrls().UrlData.FormatUrl("ProductNotify", new object[] { this.ProductId }), "ProductNotify" });
            }
            this.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Buy");
            return string.Format(CultureInfo.InvariantCulture, this.beginA, new object[] { Globals.GetSiteUrls().UrlData.FormatUrl("addshoppingCart", new object[] { this.ProductId }), "addshoppingCart" });
        }

        public int? Stock
        {
            get
            {
                if (this.ViewState["Stock"] != null)
                {
                    // The stored value is parsed with a default of 0, so an unparseable value
                    // reads as 0 and counts as out of stock.
                    return new int?(Globals.SafeInt(this.ViewState["Stock"].ToString(), 0));
                }
                return null;
            }
            set
            {
                this.ViewState["Stock"] = value;
            }
        }

        public DateTime? ClosingTime
        {
            get
            {
                if (this.ViewState["ClosingTime"] != null)
                {
                    // Each read passes the stored time through the current user's GetTimezone, so
                    // every comparison with DateTime.Now uses the converted value.
                    return new DateTime?(HiContext.Current.User.GetTimezone((DateTime) this.ViewState["ClosingTime"]));
                }
                return null;
            }
            set
            {
                this.ViewState["ClosingTime"] = value;
            }
        }

        public int ProductId
        {
            get
            {
                if (this.ViewState["ProductId"] != null)
                {
                    return Globals.SafeInt(this.ViewState["ProductId"].ToString(), 0);
                }
                return 0;
            }
            set
            {
                this.ViewState["ProductId"] = value;
            }
        }

        public AuctionType AuctionType
        {
            get
            {
                if (this.ViewState["AuctionType"] != null)
                {
                    return (AuctionType) this.ViewState["AuctionType"];
                }
                // Unset means AuctionType.Common, which GetLink treats by stock alone.
                return AuctionType.Common;
            }
            set
            {
                this.ViewState["AuctionType"] = value;
            }
        }

        /// <summary>
        /// Held in a plain field, not ViewState, so it is not kept across postbacks and must be set
        /// on each request, as markup attributes are.
        /// </summary>
        public ImagePosition ImagePosition
        {
            get
            {
                return this.position;
            }
            set
            {
                this.position = value;
            }
        }

        public string BuyImageUrl
        {
            get
            {
                if (this.ViewState["BuyImageUrl"] != null)
                {
                    return (string) this.ViewState["BuyImageUrl"];
                }
                return null;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    string imageUrl = value;
                    // A "~" path is resolved against the application. Any other path is put under
                    // the skin path, so "/buy.gif" and "buy.gif" both become skin path +
                    // "/buy.gif". A null or empty value clears the setting.
                    if (imageUrl.StartsWith("~"))
                    {
                        imageUrl = base.ResolveUrl(imageUrl);
                    }
                    else
                    {
                        if (imageUrl.StartsWith("/"))
                        {
                            imageUrl = Globals.GetSkinPath() + imageUrl;
                        }
                        else
                        {
                            imageUrl = Globals.GetSkinPath() + "/" + imageUrl;
                        }
                    }
                    this.ViewState["BuyImageUrl"] = imageUrl;
                }
                else
                {
                    this.ViewState["BuyImageUrl"] = null;
                }
            }
        }

        public string NoteImageUrl
        {
            get
            {
                if (this.ViewState["NoteImageUrl"] != null)
                {
                    return (string) this.ViewState["NoteImageUrl"];
                }
                return null;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    string imageUrl = value;
                    // Resolved the same way as BuyImageUrl; this image is shown when GetImageTag
                    // finds the product out of stock or closed.
                    if (imageUrl.StartsWith("~"))
                    {
                        imageUrl = base.ResolveUrl(imageUrl);
                    }
                    else
                    {
                        if (imageUrl.StartsWith("/"))
                        {
                            imageUrl = Globals.GetSkinPath() + imageUrl;
                        }
                        else
                        {
                            imageUrl = Globals.GetSkinPath() + "/" + imageUrl;
                        }
                    }
                    this.ViewState["NoteImageUrl"] = imageUrl;
                }
                else
                {
                    this.ViewState["NoteImageUrl"] = null;
                }
            }
        }
    }
}
