/*
 * Builds a product detail page with a closing-time countdown. It loads the skin and finds each
 * optional child control by ID. On the first request only, it fetches the product named by the
 * productId query value, fills the name, prices, stock, image, attributes and options, sets the
 * meta tags and raises the product-view event. Handlers are attached on every request, so postback
 * clicks and option changes still reach this control. The base price is kept in view state so
 * option changes can recompute the shown price, and the two buttons either add the product to the
 * cart or open the stock-notify page.
 */
using Lanvoza.Commodities.Utilities;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Lanvoza.Web.Controls;
using System.Web.UI.WebControls.WebParts;
using Lanvoza.SystemServices;
using Lanvoza.Common;
using Lanvoza.Business.Controls;

namespace Lanvoza.Business.Controls
{
    /// <summary>
    /// 商品详细控件
    /// </summary>
    [ParseChildren(true)]
    public class PanicBuyingDetails : TemplatedWebControl
    {
        #region 属性
        private ImageLinkButton btnAddShoppingCart;
        private ImageLinkButton btnAddNotify;
        private Common_ViewProduct_ExpandAttrib rptAttirbutes;
        private ProductOptionSelector optionSelector;
        private Common_GoodsList_Browsed browsedProduct;
        private Common_ViewProduct_More moreProduct;
        private Common_ViewProduct_Name litProductName;
        private Common_ProductImage common_ProductImage;
        private Common_ViewProduct_Price litSalePrice;
        private Common_ViewProduct_MarkerPrice litMarkerPrice;
        private Common_ViewProduct_Point litProductPoint;
        private Common_ViewProduct_Stock litProductStock;
        private Common_ViewProduct_BrowseNum litBrosedNum;
        private Common_ViewProduct_Intro litProductInfo;
        private Common_ViewProduct_Particular litDescription;
        private Common_ViewProduct_OddTime leftTime;
        /// <summary>
        /// Carries the server's local time of day, in milliseconds, to the rendered page.
        /// </summary>
        private HiddenField serverTimes;
        /// <summary>
        /// Parsed from the query string in AttachChildControls, with 0 passed to SafeInt as the
        /// default value.
        /// </summary>
        private int productId;
        #endregion

        #region 事件
        protected override void OnInit(EventArgs e)
        {
            // A SkinName set in markup takes precedence over the built-in skin path.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "ProductBrowse/Skin-PanicBuyingDetails.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }

            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            productId = Globals.SafeInt(Page.Request.QueryString["productId"], 0);
            rptAttirbutes = (Common_ViewProduct_ExpandAttrib)FindControl("lit_Common_ViewProduct_ExpandAttrib");
            optionSelector = (ProductOptionSelector)FindControl("optionSelector");
            browsedProduct = (Common_GoodsList_Browsed)FindControl("rpt_Common_GoodsList_Browsed");
            moreProduct = (Common_ViewProduct_More)FindControl("hlink_Common_ViewProduct_More");
            this.litProductName = (Common_ViewProduct_Name)FindControl("lit_Common_ViewProduct_Name");
            this.common_ProductImage = (Common_ProductImage)FindControl("common_ProductImage");
            this.litSalePrice = (Common_ViewProduct_Price)FindControl("lit_Common_ViewProduct_Price");
            this.litMarkerPrice = (Common_ViewProduct_MarkerPrice)FindControl("lit_Common_ViewProduct_MarkerPrice");
            this.litProductPoint = (Common_ViewProduct_Point)FindControl("lit_Common_ViewProduct_Point");
            this.litProductStock = (Common_ViewProduct_Stock)FindControl("lit_Common_ViewProduct_Stock");
            this.litBrosedNum = (Common_ViewProduct_BrowseNum)FindControl("lit_Common_ViewProduct_BrowseNum");
            this.litProductInfo = (Common_ViewProduct_Intro)FindControl("lit_Common_ViewProduct_Intro");
            this.litDescription = (Common_ViewProduct_Particular)FindControl("lit_Common_ViewProduct_Particular");
            this.leftTime = (Common_ViewProduct_OddTime)FindControl("lit_Common_ViewProduct_OddTime");
            this.btnAddShoppingCart = (ImageLinkButton)FindControl("btnAddShoppingCart");
            this.btnAddNotify = (ImageLinkButton)FindControl("btnAddNotify");
            // Every child is optional, so each handler is attached only when its control exists in
            // the skin; this also runs on postbacks, which lets the click and change events fire.
            if (optionSelector != null)
            {
                optionSelector.SelectedItemChanged += new ProductOptionSelector.SelectedItemChangedEventHandler(optionSelector_SelectedItemChanged);
            }
            if (btnAddShoppingCart != null)
            {
                btnAddShoppingCart.Click += new EventHandler(btnAddShoppingCart_Click);
            }
            if (btnAddNotify != null)
            {
                btnAddNotify.Click += new EventHandler(btnAddNotify_Click);
            }
            serverTimes = (HiddenField)FindControl("serverTimes");
            TimeSpan span = new TimeSpan(DateTime.Now.Ticks);
            // Ticks counted from the year 1 give a span whose Hours, Minutes and Seconds equal the
            // local time of day. Milliseconds are dropped, so 14:05:30.750 gives 50,400,000 +
            // 300,000 + 30,000 = 50,730,000.
            int millisecondsToday = span.Hours * 3600 * 1000 + span.Minutes * 60 * 1000 + span.Seconds * 1000;
            if (serverTimes != null)
            {
                serverTimes.Value = millisecondsToday.ToString();
            }

            // Data is bound only on the first request; on postbacks the controls keep what view
            // state restored.
            if (!Page.IsPostBack)
            {
                // Read once into a local, because every ProductDetail access queries BrowseWizard
                // again.
                ProductBrowseItem productDetails = ProductDetail;

                if (btnAddShoppingCart != null)
                {
                    // The cart button shows when stock is null or positive. A known stock of 0
                    // shows only the notify button, and a negative stock hides both.
                    btnAddShoppingCart.Visible = (!productDetails.Stock.HasValue) || (productDetails.Stock.HasValue && productDetails.Stock.Value > 0);
                }
                if (btnAddNotify != null)
                {
                    btnAddNotify.Visible = (productDetails.Stock.HasValue && productDetails.Stock.Value == 0);
                }
                if (this.moreProduct != null)
                {
                    this.moreProduct.Text = productDetails.CategoryName;
                    this.moreProduct.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("subCategory", new object[] { productDetails.CategoryId });
                }
                AddPageSearch(productDetails);

                if (this.browsedProduct != null)
                {
                    ProductBrowseItem product = productDetails;
                    // The browsed list's MaxNum is copied into Length before the view event is
                    // raised.
                    product.Length = this.browsedProduct.MaxNum;
                    HiEvents.ViewProduct(product);
                }

                ShowProductInfo(productDetails);

                if (rptAttirbutes != null)
                {
                    rptAttirbutes.DataSource = productDetails.Attributes;
                    rptAttirbutes.DataBind();
                }

                if (optionSelector != null)
                {
                    BindAllOptions(productDetails);
                }
            }
        }

        /// <summary>
        /// 页面搜索
        /// </summary>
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
            // The page title uses Title when it is set and falls back to the product name
            // otherwise; meta tags are added only for non-empty values.
            if (!string.IsNullOrEmpty(productDetails.Title))
            {
                PageTitle.AddSiteNameTitle(productDetails.Title, HiContext.Current.Context);
            }
            else
            {
                PageTitle.AddSiteNameTitle(productDetails.ProductName, HiContext.Current.Context);
            }
        }
        /// <summary>
        /// Copies product fields into whichever display controls the skin contains and skips the
        /// ones that are absent.
        /// </summary>
        private void ShowProductInfo(ProductBrowseItem productDetails)
        {
            if (litProductName != null)
            {
                litProductName.Text = productDetails.ProductName;
            }
            if (common_ProductImage != null)
            {
                common_ProductImage.ImageUrl = productDetails.InFocusImageUrl;
            }
            if (litSalePrice != null)
            {
                litSalePrice.Money = productDetails.Price;
                // The base price is saved to view state only when the price control exists, which
                // is the same condition optionSelector_SelectedItemChanged checks before it reads
                // the price back.
                this.Price = productDetails.Price;
            }
            if (litMarkerPrice != null)
            {
                litMarkerPrice.Money = productDetails.MarketPrice;
            }
            if (litProductPoint != null && productDetails.Points.HasValue)
            {
                litProductPoint.Text = productDetails.Points.Value.ToString();
            }
            if (litProductStock != null)
            {
                // A null stock shows the localized text from the ProductDetails resource instead
                // of a number.
                if (productDetails.Stock.HasValue)
                {
                    litProductStock.Text = productDetails.Stock.Value.ToString();
                }
                else
                {
                    litProductStock.Text = (string)HttpContext.GetGlobalResourceObject("ProductDetails", "IDS_Label_HashStock");
                }
            }
            if (litBrosedNum != null)
            {
                litBrosedNum.Text = productDetails.VistiCounts.ToString();
            }
            if (litProductInfo != null)
            {
                litProductInfo.Text = productDetails.ShortDescription;
            }
            if (litDescription != null)
            {
                // Description is HTML-decoded before display, so encoded markup in it is rendered
                // as HTML.
                litDescription.Text = Globals.HtmlDecode(productDetails.Description);
            }
            // The countdown gets a closing time only when the product has one; otherwise it keeps
            // its own value.
            if (leftTime != null && productDetails.ClosingTime != null)
            {
                leftTime.ClosingTime = productDetails.ClosingTime.Value;
            }
        }

        /// <summary>
        /// Recomputes the shown price as the saved base price plus every selected option that has a
        /// price. Options without a price add nothing, so a base of 100 with options of 5, none and
        /// 10 shows 115.
        /// </summary>
        private void optionSelector_SelectedItemChanged(object sender, EventArgs e)
        {
            if (litSalePrice == null)
            {
                return;
            }
            IList<ProductLookupListInfo> selectedService = optionSelector.SelectedItems;
            decimal salePrice = Price;
            foreach (var item in selectedService)
            {
                if (item.Price != null)
                {
                    salePrice = salePrice + item.Price.Value;
                }
            }
            litSalePrice.Money = salePrice;
        }


        #endregion

        /// <summary>
        /// 获取商品基本信息
        /// </summary>
        ProductBrowseItem ProductDetail
        {
            get
            {
                // The result is not cached: each read calls BrowseWizard with the current
                // productId and throws ResourceNotFoundException when no product is found, so an
                // unknown productId fails the first load.
                ProductBrowseItem productDetail = BrowseWizard.GetProductDetails(productId);
                if (productDetail == null)
                {
                    throw new ResourceNotFoundException();
                }
                return productDetail;
            }
        }

        private void btnAddShoppingCart_Click(object sender, EventArgs e)
        {
            // Rebuilds the cart line from scratch: existing options are cleared, one option is
            // added for each current selection, quantity is forced to 1, and the line is stored
            // before redirecting to the cart.
            ShoppingCartItemInfo lineItem = ShoppingCartHelper.GetCartItem(Globals.SafeInt(Page.Request.QueryString["productId"], 0));
            IList<ProductLookupListInfo> selectedAttributeOption = this.optionSelector != null ? this.optionSelector.SelectedItems : null;
            lineItem.Options.Clear();
            if (selectedAttributeOption != null && selectedAttributeOption.Count > 0)
            {
                foreach (ProductLookupListInfo listItem in selectedAttributeOption)
                {
                    ShoppingCartItemOptionInfo option = ShoppingCartHelper.GetCartOption(this.productId, listItem.CLListId, listItem.CLLItemId);
                    lineItem.Options.Add(option);
                }
            }
            lineItem.Quantity = 1;
            ShoppingCartProcessor.AddLineItem(lineItem);
            HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("shoppingcart"));
        }

        private void btnAddNotify_Click(object sender, EventArgs e)
        {
            ProductBrowseItem productDetails = ProductDetail;
            // Stock is read again on the click rather than taken from the rendered page. The
            // redirect happens only while stock is still known to be 0; otherwise the postback
            // just redisplays the page.
            if (productDetails.Stock.HasValue&&productDetails.Stock.Value == 0)
            {
                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ProductNotify", Globals.SafeInt(Page.Request.QueryString["productId"], 0)));
            }
        }
        private void BindAllOptions(ProductBrowseItem productDetails)
        {
            optionSelector.DataSource = productDetails.Options;
            optionSelector.DataBind();
        }
        private decimal Price
        {
            get
            {
                // Unboxing a missing entry throws, so this may be read only after ShowProductInfo
                // has stored the price.
                return (decimal)ViewState["Price"];
            }
            set
            {
                ViewState["Price"] = value;
            }
        }
    }
}
