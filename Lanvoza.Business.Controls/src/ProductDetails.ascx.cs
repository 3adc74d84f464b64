/*
 * Renders the detail page for the product whose id comes from the productId query string. On the
 * first request it loads the product once and copies its fields into whichever optional skin
 * controls exist. It also binds the product's options to an option selector. Each child control is
 * looked up by ID and skipped when the skin lacks it. The base sale price is kept in ViewState so
 * that, on a postback, changing options can redisplay the price as the base price plus each
 * option's price. The add-to-cart button builds a cart line with the chosen options and redirects
 * to the cart. The notify button redirects to a stock-notification page while stock is zero.
 */
using Lanvoza.Commodities.Utilities;
using System;
using System.Web;
using System.Web.UI;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;

namespace Lanvoza.Business.Controls
{
	[ParseChildren(true)]
	public class ProductDetails : TemplatedWebControl
	{
		#region "滃"
		/// <summary>
		/// Both buttons stay null when the skin has no control with the matching ID, so every use
		/// below checks for null first.
		/// </summary>
		ImageLinkButton btnAddShoppingCart;
		ImageLinkButton btnAddNotify;
		#endregion

		/// <summary>
		/// The skin path is set before base.OnInit runs; a non-null SkinName replaces the default
		/// ProductBrowse path.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{

			if (SkinName == null)
			{
				this.ExternalSkinFileName = "ProductBrowse/Skin-ProductDetails.ascx";
			}
			else
			{
				this.ExternalSkinFileName = this.SkinName;
			}

			base.OnInit(e);
		}

		Common_ViewProduct_ExpandAttrib rptAttirbutes;
		ProductOptionSelector optionSelector;
		Common_GoodsList_Browsed browsedProduct;
		Common_ViewProduct_More moreProduct;
		Common_ViewProduct_Name litProductName;
		Common_ProductImage common_ProductImage;
		Common_ViewProduct_Price litSalePrice;
		Common_ViewProduct_MarkerPrice litMarkerPrice;
		Common_ViewProduct_Point litProductPoint;

		Common_ViewProduct_Stock litProductStock;
		Common_ViewProduct_BrowseNum litBrosedNum;
		Common_ViewProduct_Intro litProductInfo;
		Common_ViewProduct_Particular litDescription;

		protected override void AttachChildControls()
		{
			this.rptAttirbutes = (Common_ViewProduct_ExpandAttrib)FindControl("lit_Common_ViewProduct_ExpandAttrib");
			this.optionSelector = (ProductOptionSelector)FindControl("optionSelector");

			this.browsedProduct = (Common_GoodsList_Browsed)FindControl("rpt_Common_GoodsList_Browsed");
			this.moreProduct = (Common_ViewProduct_More)FindControl("hlink_Common_ViewProduct_More");
			this.litProductName = (Common_ViewProduct_Name)FindControl("lit_Common_ViewProduct_Name");
			this.common_ProductImage = (Common_ProductImage)FindControl("common_ProductImage");
			this.litSalePrice = (Common_ViewProduct_Price)FindControl("lit_Common_ViewProduct_Price");
			this.litMarkerPrice = (Common_ViewProduct_MarkerPrice)FindControl("lit_Common_ViewProduct_MarkerPrice");
			this.litProductPoint = (Common_ViewProduct_Point)FindControl("lit_Common_ViewProduct_Point");
			this.litProductStock = (Common_ViewProduct_Stock)FindControl("lit_Common_ViewProduct_Stock");
			this.litBrosedNum = (Common_ViewProduct_BrowseNum)FindControl("lit_Common_ViewProduct_BrowseNum");
			this.litProductInfo = (Common_ViewProduct_Intro)FindControl("lit_Common_ViewProduct_Intro");
			this.litDescription = (Common_ViewProduct_Particular)FindControl("lit_Common_ViewProduct_Particular");


			this.btnAddShoppingCart = (ImageLinkButton)FindControl("btnAddShoppingCart");
			this.btnAddNotify = (ImageLinkButton)FindControl("btnAddNotify");


			// The id is parsed on every request, postbacks included, so the click handlers can use
			// it. 0 is the fallback passed to Globals.SafeInt.
			this.productId = Globals.SafeInt((this.Page.Request.QueryString["productId"]), 0);

			// Handlers are attached on every request, because ASP.NET raises postback events only
			// on handlers wired during that request.
			if (this.optionSelector != null)
			{
				this.optionSelector.SelectedItemChanged += new ProductOptionSelector.SelectedItemChangedEventHandler(this.optionSelector_SelectedItemChanged);
			}

			if (this.btnAddShoppingCart != null)
			{
				this.btnAddShoppingCart.Click += new EventHandler(this.btnAddShoppingCart_Click);

			}
			if (this.btnAddNotify != null)
			{
				this.btnAddNotify.Click += new EventHandler(this.btnAddNotify_Click);
			}



			// Data is loaded only on the first request. On postbacks the option-change handler
			// works from the Price kept in ViewState rather than reloading the product.
			if (!this.Page.IsPostBack)
			{
				ProductBrowseItem productDetails = this.ProductDetail;
				ProductBrowseItem val;
				if (this.btnAddShoppingCart != null)
				{
					// Worked cases: Stock null (untracked) shows cart and hides notify. Stock 5
					// shows cart only. Stock 0 shows notify only. Stock -1 fails both tests and
					// hides both buttons.
					this.btnAddShoppingCart.Visible = (!productDetails.Stock.HasValue || (productDetails.Stock.Value > 0));
				}

				if (this.btnAddNotify != null)
				{
					this.btnAddNotify.Visible = (productDetails.Stock.HasValue && (productDetails.Stock.Value == 0));
				}

				if (moreProduct != null)
				{
					this.moreProduct.Text = productDetails.CategoryName;
					// The link text is the category name, and the URL is the "subCategory" pattern
					// formatted with the category id.
					this.moreProduct.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("subCategory", new object[] { productDetails.CategoryId });

				}

				AddPageSearch(productDetails);
				ShowProductInfo(productDetails);


				if (this.browsedProduct != null)
				{
					// val is assigned from productDetails, and its Length is set to the browsed
					// list's MaxNum before being passed to HiEvents.ViewProduct.
					val = productDetails;
					val.Length = this.browsedProduct.MaxNum;
					HiEvents.ViewProduct(val);
				}
				if (this.rptAttirbutes != null)
				{
					this.rptAttirbutes.DataSource = productDetails.Attributes;
					this.rptAttirbutes.DataBind();
				}
				if (this.optionSelector != null)
				{
					this.BindAllOptions(productDetails);
				}
			}
		}

		/// <summary>
		/// 添加关键字
		/// </summary>
		/// <param name="productDetails"></param>
		private void AddPageSearch(ProductBrowseItem productDetails)
		{
			if (!string.IsNullOrEmpty(productDetails.Meta_Keywords))
			{
				MetaTags.AddMetaKeywords(productDetails.Meta_Keywords, HiContext.Current.Context);
			}

			if (!string.IsNullOrEmpty(productDetails.Meta_Description))
			{
				MetaTags.AddMetaDescription(productDetails.Meta_Description, HiContext.Current.Context);
			}

			// Empty meta keywords or description are not added. The page title uses Title and
			// falls back to ProductName when Title is null or empty.
			if (!string.IsNullOrEmpty(productDetails.Title))
			{
				PageTitle.AddSiteNameTitle(productDetails.Title, HiContext.Current.Context);
			}
			else
			{
				PageTitle.AddSiteNameTitle(productDetails.ProductName, HiContext.Current.Context);
			}
		}

		private void ShowProductInfo(ProductBrowseItem productDetails)
		{
			if (this.litProductName != null)
			{
				this.litProductName.Text = productDetails.ProductName;
			}

			if (this.common_ProductImage != null)
			{
				this.common_ProductImage.ImageUrl = productDetails.InFocusImageUrl;
			}
			// Price is written to ViewState only under this same litSalePrice check.
			// optionSelector_SelectedItemChanged returns early on that condition, so it never
			// reads Price when it was not stored.
			if (this.litSalePrice != null)
			{
				this.litSalePrice.Money = productDetails.Price;
				this.Price = productDetails.Price;
			}

			if (this.litMarkerPrice != null)
			{
				this.litMarkerPrice.Money = productDetails.MarketPrice;
			}

			// Points are shown only when the product has a value for them; otherwise the control
			// keeps its skin text.
			if (this.litProductPoint != null && productDetails.Points.HasValue)
			{
				this.litProductPoint.Text = productDetails.Points.Value.ToString();
			}

			if (this.litProductStock != null && productDetails.Stock.HasValue && productDetails.Stock != 0)
			{
				this.litProductStock.Text = productDetails.Stock.Value.ToString();
			}

			// A tracked stock count is shown as its number, 0 included. Untracked stock shows the
			// IDS_Label_HashStock resource text from the ProductDetails global resources.
			if (this.litProductStock != null)
			{
				if (productDetails.Stock.HasValue)
				{
					this.litProductStock.Text = productDetails.Stock.Value.ToString();
				}
				else
				{
					this.litProductStock.Text = (string)HttpContext.GetGlobalResourceObject("ProductDetails", "IDS_Label_HashStock");
				}
			}

			if (this.litBrosedNum != null)
			{
				this.litBrosedNum.Text = productDetails.VistiCounts.ToString();
			}

			if (this.litProductInfo != null)
			{
				this.litProductInfo.Text = productDetails.ShortDescription;
			}

			if (this.litDescription != null)
			{
				// Description is HTML-decoded before being assigned to the control's Text.
				this.litDescription.Text = Globals.HtmlDecode(productDetails.Description);
			}
		}


		/// <summary>
		/// Recomputes the shown price as the stored base price plus the price of every selected
		/// option that has one. Example: base 100, one option at +10 and one with no price gives
		/// 110. Options with no price add nothing.
		/// </summary>
		private void optionSelector_SelectedItemChanged(object sender, EventArgs e)
		{
			if (this.litSalePrice == null)
			{
				return;
			}
			System.Collections.Generic.IList<ProductLookupListInfo> selectedItems = this.optionSelector.SelectedItems;
			decimal salePrice = this.Price;
			foreach (ProductLookupListInfo item in selectedItems)
			{
				if (item.Price.HasValue)
				{
					salePrice += item.Price.Value;
				}
			}

			this.litSalePrice.Money = salePrice;
		}

		/// <summary>
		/// Each read calls BrowseWizard.GetProductDetails again rather than caching. A missing
		/// product, including id 0, raises ResourceNotFoundException instead of returning null.
		/// </summary>
		private ProductBrowseItem ProductDetail
		{
			get
			{
				ProductBrowseItem productDetails = BrowseWizard.GetProductDetails(this.productId);
				if (productDetails == null)
				{
					throw new ResourceNotFoundException();
				}

				return productDetails;
			}
		}

		/// <summary>
		/// Backed by ViewState so the base price survives postbacks. The unboxing cast throws if
		/// the "Price" entry was never stored.
		/// </summary>
		private decimal Price
		{
			get { return (decimal)(this.ViewState["Price"]); }
			set { this.ViewState["Price"] = value; }
		}

		/// <summary>
		/// Re-parses the id from the query string and fetches a cart item for it. It clears the
		/// item's existing options, then adds one cart option per selected option item, keyed by
		/// product, list id and item id. Quantity is always 1. After AddLineItem, the user is
		/// redirected to the shopping cart URL.
		/// </summary>
		private void btnAddShoppingCart_Click(object sender, EventArgs e)
		{
			ShoppingCartItemInfo cartItem = ShoppingCartHelper.GetCartItem(Globals.SafeInt((this.Page.Request.QueryString["productId"]), 0));

			System.Collections.Generic.IList<ProductLookupListInfo> selectedItems = this.optionSelector != null ? this.optionSelector.SelectedItems : null;
			cartItem.Options.Clear();
			if (selectedItems != null && selectedItems.Count > 0)
			{
				ShoppingCartItemOptionInfo cartOption;
				foreach (ProductLookupListInfo item in selectedItems)
				{
					cartOption = ShoppingCartHelper.GetCartOption(this.productId, item.CLListId, item.CLLItemId);
					cartItem.Options.Add(cartOption);
				}
			}
			cartItem.Quantity = 1;

			ShoppingCartProcessor.AddLineItem(cartItem);
			HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shoppingcart"));

		}

		/// <summary>
		/// Set in AttachChildControls on every request; btnAddShoppingCart_Click also uses it for
		/// option lookups.
		/// </summary>
		private int productId;

		private void btnAddNotify_Click(object sender, EventArgs e)
		{
			// Stock is checked again at click time, and the redirect happens only while it is
			// still exactly zero.
			if (this.ProductDetail.Stock == 0)
			{
				// The ProductNotify URL pattern is formatted with the product id. When stock is
				// untracked or positive, the click does not redirect.
				HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ProductNotify", Globals.SafeInt((this.Page.Request.QueryString["productId"]), 0)));
			}

		}

		/// <summary>
		/// The bound options feed SelectedItems, which both the price recompute and the cart-line
		/// options read.
		/// </summary>
		private void BindAllOptions(ProductBrowseItem productDetails)
		{
			this.optionSelector.DataSource = productDetails.Options;
			this.optionSelector.DataBind();

		}
	}
}
