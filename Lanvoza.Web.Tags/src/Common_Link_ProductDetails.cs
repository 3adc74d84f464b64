/*
 * HyperLink to one product's detail page: ProductId and ProductName live in view state, and at
 * render time the name becomes the link text and the ID goes into the productDetails URL, after a
 * relative ImageUrl has been mapped onto the skin path. The control's ID is fixed to TagID.
 */
namespace Lanvoza.Web.Tags
{
    using Lanvoza.SystemServices;
    using System;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Common_Link_ProductDetails : HyperLink
    {
        public const string TagID = "hlink_Common_Link_ProductDetails";

        public Common_Link_ProductDetails()
        {
            base.ID = "hlink_Common_Link_ProductDetails";
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(base.ImageUrl))
            {
                if (base.ImageUrl.StartsWith("~"))
                {
                    this.ImageUrl = this.ResolveUrl(base.ImageUrl);
                }
                else
                {
                    if (base.ImageUrl.StartsWith("/"))
                    {
                        this.ImageUrl = Globals.GetSkinPath() + this.ImageUrl;
                    }
                    else
                    {
                        this.ImageUrl = Globals.GetSkinPath() + "/" + this.ImageUrl;
                    }
                }
            }
            // Overwrites any Text from markup; with no ProductName set the link text is empty.
            this.Text = this.ProductName;
            // With ProductId never set the URL is built for product 0.
            this.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", new object[] { this.ProductId });
            base.Render(writer);
        }

        public override string ID
        {
            get
            {
                return base.ID;
            }
            // Discards any assigned value, so every instance keeps TagID.
            set
            {
            }
        }

        public int ProductId
        {
            set
            {
                this.ViewState["ProductId"] = value;
            }
            get
            {
                // Returns 0 rather than failing when nothing was stored.
                if (this.ViewState["ProductId"] == null)
                {
                    return 0;
                }
                return (int) this.ViewState["ProductId"];
            }
        }

        public string ProductName
        {
            set
            {
                this.ViewState["ProductName"] = value;
            }
            get
            {
                // A null entry gives an empty string, which is what Render then shows.
                if (this.ViewState["ProductName"] != null)
                {
                    return (string) this.ViewState["ProductName"];
                }
                return string.Empty;
            }
        }
    }
}
