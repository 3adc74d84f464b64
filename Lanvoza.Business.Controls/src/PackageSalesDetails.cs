/*
 * Shows the details page of one package-sale product named by the productId query string. On first
 * load it fills name, image, prices, points, stock, view count, descriptions, attribute list and
 * option selector, sets the meta tags and title, and shows either the add-to-cart or the
 * stock-notify button depending on stock. The base sale price is kept in view state, so a postback
 * from the option selector can show base price plus option surcharges without reloading the
 * product. Add-to-cart adds the product with the chosen options and a quantity of 1, then
 * redirects to the cart; notify redirects to the product-notify page when stock is zero.
 */
namespace Lanvoza.Business.Controls
{
    using Lanvoza.Commodities.Utilities;
    using Lanvoza.Common;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    [ParseChildren(true)]
    public class PackageSalesDetails : TemplatedWebControl
    {
        private ImageLinkButton btnAddShoppingCart;
        private ImageLinkButton btnAddNotify;

        /// <summary>
        /// Skin controls are optional; each is looked up by ID and null-checked before the
        /// first-load display code uses it.
        /// </summary>
        private Common_ViewProduct_ExpandAttrib rptAttirbutes;
        private Lanvoza.Web.Controls.ProductOptionSelector optionSelector;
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

        /// <summary>
        /// Product ID read from the query string, with 0 passed to SafeInt as the fallback.
        /// </summary>
        private int productId;

        /// <summary>
        /// 初始化Web服务器控件
        /// </summary>
        /// <param name="e">事件数据</param>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "ProductBrowse/Skin-PackageSalesDetails.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }
        protected override void AttachChildControls()
        {
            this.productId =Globals.SafeInt(this.Page.Request.QueryString["productId"],0);
            this.rptAttirbutes = (Common_ViewProduct_ExpandAttrib)this.FindControl("lit_Common_ViewProduct_ExpandAttrib");
            this.optionSelector = (ProductOptionSelector)this.FindControl("optionSelector");
            this.browsedProduct = (Common_GoodsList_Browsed)this.FindControl("rpt_Common_GoodsList_Browsed");
            this.moreProduct = (Common_ViewProduct_More)this.FindControl("hlink_Common_ViewProduct_More");
            this.litProductName = (Common_ViewProduct_Name)this.FindControl("lit_Common_ViewProduct_Name");
            this.common_ProductImage = (Common_ProductImage)this.FindControl("common_ProductImage");
            this.litSalePrice = (Common_ViewProduct_Price)this.FindControl("lit_Common_ViewProduct_Price");
            this.litMarkerPrice = (Common_ViewProduct_MarkerPrice)this.FindControl("lit_Common_ViewProduct_MarkerPrice");
            this.litProductPoint = (Common_ViewProduct_Point)this.FindControl("lit_Common_ViewProduct_Point");
            this.litProductStock = (Common_ViewProduct_Stock)this.FindControl("lit_Common_ViewProduct_Stock");
            this.litBrosedNum = (Common_ViewProduct_BrowseNum)this.FindControl("lit_Common_ViewProduct_BrowseNum");
            this.litProductInfo = (Common_ViewProduct_Intro)this.FindControl("lit_Common_ViewProduct_Intro");
            this.litDescription = (Common_ViewProduct_Particular)this.FindControl("lit_Common_ViewProduct_Particular");

            this.btnAddShoppingCart = (ImageLinkButton)this.FindControl("btnAddShoppingCart");
            this.btnAddNotify = (ImageLinkButton)this.FindControl("btnAddNotify");
            if (this.optionSelector != null)
            {
                // Event handlers are attached on every request so option changes and button clicks
                // fire on postbacks.
                this.optionSelector.SelectedItemChanged += new ProductOptionSelector.SelectedItemChangedEventHandler(optionSelector_SelectedItemChanged);
            }
           
            if (this.btnAddShoppingCart != null)
            {
                this.btnAddShoppingCart.Click += new EventHandler(this.btnAddShoppingCart_Click);
            }
            if (this.btnAddNotify != null)
            {
                this.btnAddNotify.Click += new EventHandler(this.btnAddNotify_Click);
            }
            if (!Page.IsPostBack)
            {
                // ProductDetail queries the product again on every read, so one result is held
                // here for the checks below.
                ProductBrowseItem ProductDetail = this.ProductDetail;
                if (this.btnAddShoppingCart != null)
                {
                    // Stock null or above zero shows the cart button, and exactly 0 shows the
                    // notify button: null gives cart only, 0 gives notify only, and -1 hides both.
                    this.btnAddShoppingCart.Visible = (!ProductDetail.Stock.HasValue || (ProductDetail.Stock.Value > 0));
                }
                if (this.btnAddNotify != null)
                {
                    this.btnAddNotify.Visible = (ProductDetail.Stock.HasValue && (ProductDetail.Stock.Value == 0));
                }
                if (this.moreProduct != null)
                {
                    this.moreProduct.Text = ProductDetail.CategoryName;
                    // The "more" link goes to the product's category through the "subCategory"
                    // URL, with the category ID as argument.
                    this.moreProduct.NavigateUrl = Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("subCategory", new object[] { ProductDetail.CategoryId });
                }
              
                this.AddPageSearch(ProductDetail);
                if (this.browsedProduct != null)
                {
                    // The browsed-list limit is set on the item as Length before
                    // HiEvents.ViewProduct receives it.
                    ProductBrowseItem item = ProductDetail;
                    item.Length = this.browsedProduct.MaxNum;
                    HiEvents.ViewProduct(item);
                }
                // ShowProductInfo also stores the base price in view state, which the option
                // handler reads on later postbacks.
                this.ShowProductInfo(this.ProductDetail);
                if (this.rptAttirbutes != null)
                {
                    // The attribute list and option selector bind only on first load.
                    this.rptAttirbutes.DataSource = ProductDetail.Attributes;
                    this.rptAttirbutes.DataBind();
                }
                if (this.optionSelector != null)
                {
                    this.BindAllOptions(ProductDetail);
                }
            }           
        }
        /// <summary>
        /// Keywords and description are added only when non-empty; the page title uses Title and
        /// falls back to ProductName.
        /// </summary>
        private void AddPageSearch(Lanvoza.Common.ProductBrowseItem productDetails)
        {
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
        }

        /// <summary>
        /// Fills each display control present in the skin from the product record, and records the
        /// base sale price for later option pricing.
        /// </summary>
        private void ShowProductInfo(Lanvoza.Common.ProductBrowseItem productDetails)
        {
            //产品名称
            if (this.litProductName != null)
            {
                this.litProductName.Text = productDetails.ProductName;
            }
            //产品图片
            if (this.common_ProductImage != null)
            {
                this.common_ProductImage.ImageUrl = productDetails.InFocusImageUrl;
            }
            //销售价
            if (this.litSalePrice != null)
            {
                this.litSalePrice.Money = productDetails.Price;
                // The base price is saved only when the price control exists, the same control the
                // option handler updates.
                Price = productDetails.Price;
            }
            //市场价
            if (this.litMarkerPrice != null)
            {
                this.litMarkerPrice.Money = productDetails.MarketPrice;
            }
            //产品积分
            if (this.litProductPoint != null)
            {
                // With no points value, the points text is left unset.
                if (productDetails.Points.HasValue)
                {
                    this.litProductPoint.Text = productDetails.Points.Value.ToString();
                }
            }
            //库存 如果不存在库存，则用省略号显示信息
            if (this.litProductStock != null)
            {
                // With no stock figure, the resource text "IDS_Label_HashStock" from the
                // ProductDetails resources is shown.
                if (productDetails.Stock.HasValue)
                {
                    this.litProductStock.Text = productDetails.Stock.Value.ToString();
                }
                else
                {
                    this.litProductStock.Text = (string)HttpContext.GetGlobalResourceObject("ProductDetails", "IDS_Label_HashStock");
                }
            }
            //浏览次数
            if (this.litBrosedNum != null)
            {
                this.litBrosedNum.Text = productDetails.VistiCounts.ToString();
            }
           
            //产品简介
            if (this.litProductInfo != null)
            {
                this.litProductInfo.Text = productDetails.ShortDescription;
            }
            //产品描述
            if (this.litDescription != null)
            {
                // The description is HTML-decoded before display.
                this.litDescription.Text = Lanvoza.SystemServices.Globals.HtmlDecode(productDetails.Description);
            } 
        }
   
        /// <summary>
        /// Recomputes the displayed price as the view-state base price plus every selected option's
        /// surcharge that has a value. For example, base 100 with options at +20, no price and +5
        /// shows 125.
        /// </summary>
        private void optionSelector_SelectedItemChanged(object sender, EventArgs e)
        {
           

            IList<ProductLookupListInfo> selectedItems = this.optionSelector.SelectedItems;
            decimal price = this.Price;
            foreach (ProductLookupListInfo info in selectedItems)
            {
                if (info.Price.HasValue)
                {
                    price += info.Price.Value;
                }
            }
            this.litSalePrice.Money = price;
        }
        //购物车
        private void btnAddShoppingCart_Click(object sender, EventArgs e)
        {
            // The cart item is built from the query-string product ID, while the options below use
            // the productId field.
            ShoppingCartItemInfo cartItem = ShoppingCartHelper.GetCartItem(Globals.SafeInt(this.Page.Request.QueryString["productId"], 0));
            IList<ProductLookupListInfo> selectedItems = this.optionSelector.SelectedItems;
            // Options are cleared first so the cart item holds only the options selected now.
            cartItem.Options.Clear();
            if ((selectedItems != null) && (selectedItems.Count > 0))
            {
                foreach (ProductLookupListInfo info in selectedItems)
                {
                    // Each selected option is turned into a cart option by list ID and item ID.
                    ShoppingCartItemOptionInfo cartOption = ShoppingCartHelper.GetCartOption(productId, info.CLListId, info.CLLItemId);
                    cartItem.Options.Add(cartOption);
                }
            }
            // Each click adds a quantity of 1.
            cartItem.Quantity = 1;
            ShoppingCartProcessor.AddLineItem(cartItem);
            HttpContext.Current.Response.Redirect(Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("shoppingcart"));
        }
        private void btnAddNotify_Click(object sender, EventArgs e)
        {
                ProductBrowseItem ProductDetail = this.ProductDetail;
                // The nullable comparison with 0 is already false for null, so the redirect
                // happens only when stock is exactly 0.
                if (ProductDetail.Stock == 0 && ProductDetail.Stock != null)
                {
                    // The product ID is the single argument of the "ProductNotify" URL.
                    HttpContext.Current.Response.Redirect(Lanvoza.SystemServices.Globals.GetSiteUrls().UrlData.FormatUrl("ProductNotify", Globals.SafeInt(this.Page.Request.QueryString["productId"], 0)));
                }
            
        }

        //获取所有选项用于绑定
        private void BindAllOptions(Lanvoza.Common.ProductBrowseItem productDetails)
        {
            // The selector binds the product's Options collection.
            this.optionSelector.DataSource = productDetails.Options;
            this.optionSelector.DataBind();
        }
        //获取产品基本信息
        private ProductBrowseItem ProductDetail
        {
            // Each read calls BrowseWizard.GetProductDetails with productId and throws
            // ResourceNotFoundException when no product is found.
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
                     
        //产品价格
        private decimal Price
        {
            get
            {
                // Stored under the "Price" view-state key; the unboxing cast needs a decimal value
                // to have been stored there.
                return (decimal)this.ViewState["Price"];
            }
            set
            {
                this.ViewState["Price"] = value;
            }
        }
    }
   
 
}
