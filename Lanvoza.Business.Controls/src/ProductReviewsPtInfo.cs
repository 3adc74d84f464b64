/*
 * Shows a summary of the product whose ID is in the query string: a name link, an image, the sale
 * and market prices, a buy link and a link to its category. AttachChildControls looks up the
 * skin's controls. On the first request only, it fetches the product once through
 * BrowseWizard.GetProductDetails and copies its fields into whichever of those controls the skin
 * contains. A missing or unknown product leaves the controls unfilled.
 */
using System;
using System.Web.Configuration;
using System.Web.UI;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
    public class ProductReviewsPtInfo : Lanvoza.Web.Controls.TemplatedWebControl
	{
        /// <summary>
        /// Child controls found by ID in the skin; any of them may be absent, and every use below
        /// is guarded by a null check.
        /// </summary>
        private Common_ViewProduct_Buy shopCartLinks;
        private Common_ViewProduct_More moreProduct;
        private Lanvoza.Web.Controls.Common_ProductImage imgProducts;
        private Common_ViewProduct_Price litSalePrice;
        private Common_ViewProduct_MarkerPrice litMarkerPrice;
        private Common_Link_ProductDetails ProductName;
        protected override void OnInit(EventArgs e)
        {
            if (SkinName == null)
            {
                this.ExternalSkinFileName = "Skin-ProductReviewsPtInfo.ascx";
            }
            else
            {
                this.ExternalSkinFileName = SkinName;
            }
            
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            shopCartLinks = (Common_ViewProduct_Buy)FindControl("lit_Common_ViewProduct_Buy");

            moreProduct = (Common_ViewProduct_More)FindControl("hlink_Common_ViewProduct_More");

            imgProducts = (Lanvoza.Web.Controls.Common_ProductImage)FindControl("imgProducts");

            litSalePrice = (Common_ViewProduct_Price)FindControl("lit_Common_ViewProduct_Price");

            litMarkerPrice = (Common_ViewProduct_MarkerPrice)FindControl("lit_Common_ViewProduct_MarkerPrice");

            ProductName = (Common_Link_ProductDetails)FindControl("hlink_Common_Link_ProductDetails");

            if (!Page.IsPostBack)
            {

                // The query value goes through Globals.SafeInt with fallback 0 before it is
                // stored, and is then read back through its string form into productId.
                this.ViewState["ProductId"] = Globals.SafeInt(Page.Request.QueryString["productId"], 0);

                if (this.ViewState["ProductId"] == null)
                {
                    return;
                }

                int productId;
                if (!int.TryParse(this.ViewState["ProductId"].ToString(), out productId))
                {
                    return;
                }

                // The product details are fetched once and shared by all the child controls; a
                // null result ends the method.
                Lanvoza.Common.ProductBrowseItem product = BrowseWizard.GetProductDetails(productId);
                if (product == null)
                    return;
                if (shopCartLinks != null)
                {
                    // The buy link gets the product ID, auction type, stock and closing time from
                    // the same product record.
                    shopCartLinks.ProductId = product.ProductId;
                    shopCartLinks.AuctionType = product.AuctionType;
                    shopCartLinks.Stock = product.Stock;
                    shopCartLinks.ClosingTime = product.ClosingTime;
                }

                if (moreProduct != null)
                {
                    moreProduct.Text = product.CategoryName;
                    // The category link is built from the site URL map's "subCategory" pattern and
                    // the product's CategoryId, with the category name as its text.
                    moreProduct.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("subCategory", product.CategoryId);
                }

                if (ProductName != null)
                {
                    ProductName.ProductName = product.ProductName;
                    ProductName.ProductId = product.ProductId;
                    ProductName.AuctionType = product.AuctionType;
                }

                if (imgProducts != null)
                {
                    imgProducts.ImageUrl = product.InFocusImageUrl;
                }

                if (litSalePrice != null)
                {
                    // The sale price and the market price go to two separate display controls as
                    // Money values.
                    litSalePrice.Money = product.Price;
                }

                if (litMarkerPrice != null)
                {
                    litMarkerPrice.Money = product.MarketPrice;
                }
            }
        }

	}
}
