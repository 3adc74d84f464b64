/*
 * Product detail view built from an external skin. On the first request it loads the product named
 * by the productId query string, fills name, image, prices, points, stock, view count and a
 * countdown, and sets the page title and meta tags. Each change in the option selector recomputes
 * the shown sale price from the base price kept in ViewState plus the chosen options' prices. The
 * buy button shows a notify or buy label depending on stock, is hidden for MarkDown auctions, and
 * on click redirects to the notify page or the cart.
 */
using Lanvoza.Commodities.Utilities;
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.API;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
	public class SetProductLookupLists : TemplatedWebControl
	{
		private Common_ViewProduct_Name litProductName;
		private Common_ViewProduct_Image imgProducts;
		private Common_ViewProduct_Price lblSalePrice;
		private Common_ViewProduct_Point litPoints;
		private Common_ViewProduct_Stock litStocks;
		private Common_ViewProduct_BrowseNum litViewCounts;
		private Common_ViewProduct_More moreProduct;
        private HiddenField serverTimes;
        private Common_ViewProduct_OddTime leftTime;
        private Common_ViewProduct_MarkerPrice litPrice;

		private ProductOptionSelector optionSelector;
		/// <summary>
		/// Set at the start of AttachChildControls with SafeInt falling back to 0; every
		/// ProductDetails read depends on it.
		/// </summary>
		private int productId;
		private ImageLinkButton lkbProducts;

		protected override void OnInit(EventArgs e)
		{
			if (base.SkinName == null)
			{
				this.ExternalSkinFileName = "ProductBrowse/Skin-SetProductLookupLists.ascx";
			}
			else
			{
				this.ExternalSkinFileName = base.SkinName;
			}
			base.OnInit(e);
		}


		protected override void AttachChildControls()
		{
			this.productId = Globals.SafeInt(this.Page.Request.QueryString["productId"], 0);
			this.litProductName = (Common_ViewProduct_Name)this.FindControl("lit_Common_ViewProduct_Name");
			this.imgProducts = (Common_ViewProduct_Image)this.FindControl("img_Common_ViewProduct_Image");
			this.lblSalePrice = (Common_ViewProduct_Price)this.FindControl("lit_Common_ViewProduct_Price");
			this.litPoints = (Common_ViewProduct_Point)this.FindControl("lit_Common_ViewProduct_Point");
            this.litStocks = (Common_ViewProduct_Stock)this.FindControl("lit_Common_ViewProduct_Stock");
			this.litViewCounts = (Common_ViewProduct_BrowseNum)this.FindControl("lit_Common_ViewProduct_BrowseNum");
            this.leftTime = (Common_ViewProduct_OddTime)this.FindControl("lit_Common_ViewProduct_OddTime");
            this.litPrice = (Common_ViewProduct_MarkerPrice)this.FindControl("lit_Common_ViewProduct_MarkerPrice");
			this.optionSelector = (ProductOptionSelector)this.FindControl("optionSelector");
			this.lkbProducts = (ImageLinkButton)this.FindControl("lkbProducts");
			this.moreProduct = (Common_ViewProduct_More)this.FindControl("hlink_Common_ViewProduct_More");
            this.serverTimes = (HiddenField)this.FindControl("serverTimes");
			this.optionSelector.SelectedItemChanged += new ProductOptionSelector.SelectedItemChangedEventHandler(this.optionSelector_SelectedItemChanged);
			this.lkbProducts.Click += new EventHandler(this.lkbProducts_Click);

			// ProductDetails fetches the product again on each read. A null Stock counts as in
			// stock; only a value of zero or below switches the button to the notify label.
			if (ProductDetails.Stock != null && ProductDetails.Stock.Value <= 0)
			{
				lkbProducts.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Note");

			}
			else
			{
				lkbProducts.Text = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_Product_Buy");
			}

			if (ProductDetails.AuctionType == AuctionType.MarkDown)
			{
				lkbProducts.Visible = false;
			}
			// Handlers and button state are set on every request, but the fields are only filled
			// on the first; postbacks rely on view state.
			if (!this.Page.IsPostBack)
				this.BindList(ProductDetails);
		}
		private void optionSelector_SelectedItemChanged(object sender, EventArgs e)
		{
			// Example: a base price of 100 with two selected options priced 5 and null gives 105,
			// because options without a price add nothing. The base price comes from ViewState,
			// which BindList filled on the first request.
			IList<ProductLookupListInfo> list = this.optionSelector.SelectedItems;
			decimal price = this.Price;
			foreach (ProductLookupListInfo info in list)
			{
				if (info.Price != null)
					price += info.Price.Value;

			}
			this.lblSalePrice.Money = price;
		}
		private void lkbProducts_Click(object sender, EventArgs e)
		{
			// Same stock rule as the button label: zero or below goes to the notify page for this
			// product. Otherwise non-MarkDown products go to the cart, and MarkDown products stay
			// on the page.
			if (this.ProductDetails.Stock != null && this.ProductDetails.Stock.Value <= 0)
			{
				HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ProductNotify", productId));
			}
			else
			{
				if (this.ProductDetails.AuctionType != AuctionType.MarkDown)
					HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shoppingCart"));
			}
		}

		private ProductBrowseItem ProductDetails
		{
			get
			{
				// Throws ResourceNotFoundException instead of returning null, so callers
				// dereference the result directly.
				ProductBrowseItem item = BrowseWizard.GetProductDetails(this.productId);
				if (item == null)
				{
					throw new ResourceNotFoundException();
				}
				return item;
			}
        }

        private void BindList(ProductBrowseItem productDetails)
        {
            // Meta tags are added only when non-empty; the page title prefers Title and falls back
            // to ProductName.
            if (!string.IsNullOrEmpty(productDetails.Meta_Keywords))
            {
                MetaTags.AddMetaKeywords(productDetails.Meta_Keywords, HiContext.Current.Context);
            }
            if (!string.IsNullOrEmpty(productDetails.Meta_Description))
            {
                MetaTags.AddMetaDescription(productDetails.Meta_Description, HiContext.Current.Context);
            }
            if (!string.IsNullOrEmpty(productDetails.Title))
            {
                PageTitle.AddSiteNameTitle(productDetails.Title, HiContext.Current.Context);
            }
            else
            {
                PageTitle.AddSiteNameTitle(productDetails.ProductName, HiContext.Current.Context);
            }

            // The more link may be absent from the skin, so it is only filled when found; it
            // points at the product's category.
            if (this.moreProduct != null)
            {
                this.moreProduct.Text = productDetails.CategoryName;
                this.moreProduct.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("subCategory", productDetails.CategoryId);
            }

            this.optionSelector.DataSource = productDetails.Options;
            this.optionSelector.DataBind();
            this.litProductName.Text = productDetails.ProductName;
            this.imgProducts.ImageURL = productDetails.InFocusImageUrl;
            if (productDetails.MarketPrice != null)
            {
                this.litPrice.Money = productDetails.MarketPrice.Value;
            }
            this.lblSalePrice.Money = productDetails.Price;
            // Kept in ViewState so optionSelector_SelectedItemChanged can rebuild the price on
            // postbacks.
            Price = productDetails.Price;
            if (!string.IsNullOrEmpty(productDetails.Points.ToString()))
                this.litPoints.Text = Globals.HtmlDecode(productDetails.Points.ToString());
            else
                this.litPoints.Text = "0";
            // A Stock without a value prints as an empty string, so the text falls back to the
            // HasStock resource label.
            if (!string.IsNullOrEmpty(productDetails.Stock.ToString()))
                this.litStocks.Text = Globals.HtmlDecode(productDetails.Stock.ToString());
            else
                this.litStocks.Text = (string)HttpContext.GetGlobalResourceObject("ProductBaseInfo", "IDS_Literal_HasStock");
            this.litViewCounts.Text = Globals.HtmlDecode(productDetails.VistiCounts.ToString());
            switch (productDetails.AuctionType)
            {
                case AuctionType.Normal:
                    this.leftTime.Visible = false;
                    break;
                case AuctionType.PreSell:
                    this.leftTime.Visible = false;
                    break;
                case AuctionType.Countdown:
                    {
                        this.leftTime.Visible = true;
                        this.leftTime.ClosingTime = productDetails.ClosingTime.Value;
                        // A TimeSpan built from the current ticks carries the time of day in
                        // Hours, Minutes and Seconds; milliseconds are dropped. Example: 14:30:05
                        // gives 14*3600000 + 30*60000 + 5000 = 52205000, stored in the hidden
                        // serverTimes field alongside ClosingTime.
                        System.TimeSpan timeOfDay = new System.TimeSpan(System.DateTime.Now.Ticks);
                        int millisecondsToday = timeOfDay.Hours * 3600 * 1000 + timeOfDay.Minutes * 60 * 1000 + timeOfDay.Seconds * 1000;
                        serverTimes.Value = millisecondsToday.ToString();
                        break;
                    }
                case AuctionType.MarkDown:
                    break;
                default:
                    break;
            }
        }

		/// <summary>
		/// Reading requires a stored value, because unboxing a missing ViewState entry to decimal
		/// throws.
		/// </summary>
		private decimal Price
		{
			get
			{
				return (decimal)this.ViewState["Price"];
			}
			set
			{
				this.ViewState["Price"] = value;
			}
		}
	}
}
