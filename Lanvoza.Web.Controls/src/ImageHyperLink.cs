namespace Lanvoza.Web.Controls
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// A product's buy link as an image: to the cart while the product is in stock (or its stock is
    /// unknown), to the restock notice when it is sold out, and no link at all once the sale's
    /// ClosingTime has passed. Without a ProductId the link stays as the markup sets it.
    /// </summary>
    public class ImageHyperLink : HyperLink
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

        public int? Stock
        {
            get
            {
                return (int?) this.ViewState["Stock"];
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
                return (DateTime?) this.ViewState["ClosingTime"];
            }
            set
            {
                this.ViewState["ClosingTime"] = value;
            }
        }

        public string BuyImageUrl { get; set; }

        public string NoteImageUrl { get; set; }

        public string OverDateImageUrl { get; set; }

        protected override void Render(HtmlTextWriter writer)
        {
            if (this.ProductId > 0)
            {
                SiteUrlsData urlData = Globals.GetSiteUrls().UrlData;
                if (this.ClosingTime.HasValue && (this.ClosingTime.Value < DateTime.Now))
                {
                    base.Text = "已结束";
                    base.ImageUrl = this.OverDateImageUrl;
                    base.NavigateUrl = string.Empty;
                }
                else if (this.Stock.HasValue && (this.Stock.Value <= 0))
                {
                    base.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Note");
                    base.ImageUrl = this.NoteImageUrl;
                    base.NavigateUrl = urlData.FormatUrl("ProductNotify", new object[] { this.ProductId });
                }
                else
                {
                    base.Text = (string) HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Buy");
                    base.ImageUrl = this.BuyImageUrl;
                    base.NavigateUrl = urlData.FormatUrl("addshoppingCart", new object[] { this.ProductId });
                }
            }
            base.Render(writer);
        }
    }
}
