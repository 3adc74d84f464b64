/*
 * Shows a product's detail page for a group buy. On the first request that carries a productId
 * query value, it loads the product from ProductCatalog, sets the page's meta tags and title, and
 * fills each skin control that is present with the name, image, prices, description, weight, SKU,
 * savings and attributes. The sale price shown is the group-buy price whenever Promotion returns a
 * group buy for the product. If the product is not found, the request is redirected to a message
 * page. On every request, the server's time of day in milliseconds is written into the serverTimes
 * hidden field.
 */
using System;
using System.Web;
using Lanvoza.Commodities.Components;
using System.Globalization;
using Lanvoza.SystemServices;
using Lanvoza.Commodities.Utilities;
using System.Web.UI.WebControls;
using System.Web.UI;
using Lanvoza.SalesManagement.Components;
using Lanvoza.Web.Tags;
using Lanvoza.Web.Controls;
using Lanvoza.Customers.Components;
using Lanvoza.Promotions.Components;

namespace Lanvoza.Web.Components
{
    [ParseChildren(true)]
    public class GroupPurchaseDetails : TemplatedWebControl
    {
        /// <summary>
        /// Receives the product id and stock, so the buy control acts on the product being shown.
        /// </summary>
        private Common_ViewProduct_Buy shopCartLinks; //加入购物车

        private Common_ViewProduct_ExpandAttrib rptAttirbutes;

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

        private Common_ViewProduct_Need litStatus;

        /// <summary>
        /// Hidden field that carries the server's time of day, in whole milliseconds since
        /// midnight, to the page.
        /// </summary>
        private HiddenField serverTimes;
        private Common_ViewProduct_Weight litProductWeight;

        private Common_ViewProduct_GoodsNum litProductGoodsNum;

        private Common_ViewProduct_Scanty litScanty;
        

        /// <summary>
        /// The default skin is used only when none was set; base.OnInit follows so that the chosen
        /// skin loads.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
                this.SkinName = "Skin-GroupPurchaseDetails.html";
            base.OnInit(e);
        }
        /// <summary>
        /// Most of these controls are optional, since ShowProductInfo and the code below test each
        /// one for null, so a skin may leave them out. serverTimes is used without a check and must
        /// exist in the skin.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.shopCartLinks = (Common_ViewProduct_Buy)this.FindControl("lit_Common_ViewProduct_Buy");
            this.rptAttirbutes = (Common_ViewProduct_ExpandAttrib)this.FindControl("lit_Common_ViewProduct_ExpandAttrib");
            this.litDescription = (Common_ViewProduct_Particular)this.FindControl("lit_Common_ViewProduct_Particular");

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
            this.litProductWeight = (Common_ViewProduct_Weight)this.FindControl("lit_Common_ViewProduct_Weight");

            this.litProductGoodsNum = (Common_ViewProduct_GoodsNum)this.FindControl("lit_Common_ViewProduct_GoodsNum");
            this.litScanty = (Common_ViewProduct_Scanty)this.FindControl("lit_Common_ViewProduct_Scanty");
            this.leftTime = (Common_ViewProduct_OddTime)this.FindControl("lit_Common_ViewProduct_OddTime");
            this.litStatus = (Common_ViewProduct_Need)this.FindControl("lit_Common_ViewProduct_Need");
            this.serverTimes = (HiddenField)this.FindControl("serverTimes");
            TimeSpan now = new TimeSpan(System.DateTime.Now.Ticks);//得到当天反的时间，
            // DateTime.Now.Ticks counts from a midnight, so the TimeSpan's Hours, Minutes and
            // Seconds give the local time of day, and milliseconds are dropped. At 14:30:05 the
            // value is 14*3600000 + 30*60000 + 5*1000 = 52205000.
            int millisecondsSinceMidnight = now.Hours * 3600 * 1000 + now.Minutes * 60 * 1000 + now.Seconds * 1000;
            serverTimes.Value = millisecondsSinceMidnight.ToString();


            // Product data is loaded only on a first request that has productId. Postbacks keep
            // whatever the controls already hold.
            if (!Page.IsPostBack && Page.Request.QueryString["productId"] != null)
            {
                int productId = Globals.SafeInt(Page.Request.QueryString["productId"], 0);

                ProductInfo productDetails = ProductCatalog.GetProductDetails(productId, false);
                if (productDetails == null)
                {
                    // Redirect with false does not end the response, so this return is what stops
                    // the code below from running with a null product.
                    Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("ReferFalse", new object[] { (string)HttpContext.GetGlobalResourceObject("ProductDetails", "IDS_Message_NoProduct"), "" }), false);
                    return;
                }

                if (this.shopCartLinks != null)
                {
                    this.shopCartLinks.ProductId = productDetails.ProductId;
                    this.shopCartLinks.Stock = productDetails.Stock;
                }

                if (this.moreProduct != null)
                {
                    // The More link points to the subCategory page of the product's category.
                    this.moreProduct.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("subCategory", new object[] { productDetails.CategoryId });
                }


                // Meta tags and title are set first, then the visible fields, then the attribute
                // list.
                this.AddPageSearch(productDetails);

                this.ShowProductInfo(productDetails);


                if (this.rptAttirbutes != null)
                {
                    this.rptAttirbutes.DataSource = productDetails.Attributes;
                    this.rptAttirbutes.DataBind();
                }
                this.BindOptions(productDetails);

            }
        }

        /// <summary>
        /// Keywords and description are added only when they are set. The title falls back to the
        /// product name when the product has no Title.
        /// </summary>
        private void AddPageSearch(ProductInfo productDetails)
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
                Lanvoza.Web.Controls.PageTitle.AddSiteNameTitle(productDetails.Title, HiContext.Current.Context);
            }
            else
            {
                Lanvoza.Web.Controls.PageTitle.AddSiteNameTitle(productDetails.ProductName, HiContext.Current.Context);
            }
        }

        //商品基本信息.
        private void ShowProductInfo(ProductInfo productDetails)
        {
            if (this.litProductName != null)
            {
                this.litProductName.Text = productDetails.ProductName;
            }
            if (this.common_ProductImage != null)
            {
                this.common_ProductImage.ImageUrl = productDetails.InFocusImageUrl;
            }

            if (this.litSalePrice != null)
            {
                // A group buy the admin runs on the product (under way) sells it at the group buy's price.
                GroupBuyInfo groupBuy = Promotion.GetProductGroupBuyInfo(productDetails.ProductId);
                // With a sale price of 99 and a group buy at 79, the control shows 79; with no
                // group buy, it shows 99.
                this.litSalePrice.Money = groupBuy == null ? productDetails.SalePrice : groupBuy.Price;
            }

            if (this.litMarkerPrice != null)
            {
                this.litMarkerPrice.Money = productDetails.MarketPrice;
            }

            if (this.litProductInfo != null)
            {
                this.litProductInfo.Text = productDetails.ShortDescription;
            }

            if (this.litDescription != null)
            {
                // The stored description is HTML-decoded before it is assigned for display.
                this.litDescription.Text = Globals.HtmlDecode(productDetails.Description);
            }

            if (this.litProductWeight != null)
            {
                if (productDetails.Weight.HasValue)
                {
                    // The weight is formatted with the invariant culture, so a weight of 1.5 is
                    // shown as 1.5 whatever the server's culture.
                    this.litProductWeight.Text = string.Format((string)HttpContext.GetGlobalResourceObject("ProductDetails", "IDS_Message_ProductWeight"), productDetails.Weight.Value.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    this.litProductWeight.Text = (string)HttpContext.GetGlobalResourceObject("ProductDetails", "IDS_Message_NoProductWeight");
                }
            }

            if (this.litProductGoodsNum != null)
            {
                if (!string.IsNullOrEmpty(productDetails.SKU))
                {
                    this.litProductGoodsNum.Text = productDetails.SKU;
                }
                else
                {
                    this.litProductGoodsNum.Text = (string)HttpContext.GetGlobalResourceObject("ProductDetails", "IDS_Message_NoProductWeight");
                }
            }
            if (this.litScanty != null)
            {
                // Savings are MarketPrice minus the regular SalePrice, not the group-buy price. A
                // market price of 120 and a sale price of 99 give 21; with no market price, the
                // value is null.
                this.litScanty.Money = productDetails.MarketPrice == null ? null : productDetails.MarketPrice - productDetails.SalePrice;
            }
        }

        private void BindOptions(ProductInfo productDetails)
        {
        }
    }
}
