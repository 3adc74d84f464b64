/*
 * Shows one group-buy product, chosen by the productId query value. AttachChildControls finds the
 * display controls in the skin and writes the server's time of day into the serverTimes hidden
 * field on every request. On the first load it fetches the product and throws
 * ResourceNotFoundException when none is found. It then fills the buy link and the category link,
 * sets the page meta data and title, records the view, shows the product fields, binds the
 * attributes and binds the default options. Each display control is filled only when the skin
 * contains it; serverTimes, by contrast, is used without a check and must exist.
 */
using Lanvoza.Commodities.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Common;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using Lanvoza.Web.Validator;

namespace Lanvoza.Business.Controls
{
    [System.Web.UI.ParseChildren(true)]
    public class GroupPurchaseDetails : TemplatedWebControl
    {
        /// <summary>
        /// Buy link; receives the product id, auction type, stock and closing time.
        /// </summary>
        private Common_ViewProduct_Buy shopCartLinks;
        private Common_ViewProduct_ExpandAttrib rptAttirbutes;
        /// <summary>
        /// Option list; IsGroup is set on it, and only options flagged IsDefault are bound.
        /// </summary>
        private Common_ViewProduct_Optional dlLookupLists;

        /// <summary>
        /// Recently browsed list; here only its MaxNum is used, as the Length recorded with the
        /// view event.
        /// </summary>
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
        /// Countdown; given the closing time only when the product has one.
        /// </summary>
        private Common_ViewProduct_OddTime leftTime;
        /// <summary>
        /// Status display; gets the closing time and the remaining quantity, and only when a
        /// closing time exists.
        /// </summary>
        private Common_ViewProduct_Need litStatus;
        /// <summary>
        /// Hidden field holding the server's time of day in milliseconds, written on every request.
        /// </summary>
        private HiddenField serverTimes;


        protected override void OnInit(EventArgs e)
        {
            if (base.SkinName == null)
            {
                this.ExternalSkinFileName = "ProductBrowse/Skin-GroupPurchaseDetails.ascx";
            }
            else
            {
                this.ExternalSkinFileName = base.SkinName;
            }
            base.OnInit(e);
           
        }

        protected override void AttachChildControls()
        {

            shopCartLinks = (Common_ViewProduct_Buy)FindControl("lit_Common_ViewProduct_Buy");
            rptAttirbutes = (Common_ViewProduct_ExpandAttrib)FindControl("lit_Common_ViewProduct_ExpandAttrib");
            dlLookupLists = (Common_ViewProduct_Optional)FindControl("rpt_Common_ViewProduct_Optional");
            litDescription = (Common_ViewProduct_Particular)FindControl("lit_Common_ViewProduct_Particular");
            
            browsedProduct = (Common_GoodsList_Browsed)this.FindControl("rpt_Common_GoodsList_Browsed");
            moreProduct = (Common_ViewProduct_More)FindControl("hlink_Common_ViewProduct_More");

            litProductName = (Common_ViewProduct_Name)FindControl("lit_Common_ViewProduct_Name");
            common_ProductImage = (Common_ProductImage)FindControl("common_ProductImage");
            litSalePrice = (Common_ViewProduct_Price)FindControl("lit_Common_ViewProduct_Price");
            litMarkerPrice = (Common_ViewProduct_MarkerPrice)FindControl("lit_Common_ViewProduct_MarkerPrice");
            litProductPoint = (Common_ViewProduct_Point)FindControl("lit_Common_ViewProduct_Point");
            litProductStock = (Common_ViewProduct_Stock)FindControl("lit_Common_ViewProduct_Stock");
            litBrosedNum = (Common_ViewProduct_BrowseNum)FindControl("lit_Common_ViewProduct_BrowseNum");

            
            litProductInfo = (Common_ViewProduct_Intro)FindControl("lit_Common_ViewProduct_Intro");
            litDescription = (Common_ViewProduct_Particular)FindControl("lit_Common_ViewProduct_Particular");

            
            leftTime = (Common_ViewProduct_OddTime)FindControl("lit_Common_ViewProduct_OddTime");
            litStatus = (Common_ViewProduct_Need)FindControl("lit_Common_ViewProduct_Need");
            serverTimes = (HiddenField)FindControl("serverTimes");
            

            // DateTime.Now.Ticks read as a TimeSpan; its Hours, Minutes and Seconds parts equal
            // the current local time of day.
            TimeSpan ts = new TimeSpan(DateTime.Now.Ticks);
           
           // Milliseconds since local midnight, whole seconds only; e.g. 14:05:09 gives 14*3600000
           // + 5*60000 + 9*1000 = 50709000, and the largest value, 86399000, fits an int.
           int total = ts.Hours*3600*1000+ts.Minutes*60*1000+ts.Seconds*1000;
            serverTimes.Value = total.ToString();

            // Product data is loaded only on the first request and only when productId is given;
            // otherwise the controls keep their view state or stay empty.
            if (!Page.IsPostBack && Page.Request.QueryString["productId"] != null)
            {
                int productId = Globals.SafeInt(Page.Request.QueryString["productId"], 0);
                ProductBrowseItem productDetails = BrowseWizard.GetProductDetails(productId);
                if (productDetails == null)
                {
                    // An unknown product id ends the request here, before any control is filled.
                    throw new ResourceNotFoundException();
                }

              
                if (shopCartLinks != null)
                {
                    shopCartLinks.ProductId = productDetails.ProductId;
                    shopCartLinks.AuctionType = productDetails.AuctionType;
                    shopCartLinks.Stock = productDetails.Stock;
                    shopCartLinks.ClosingTime = productDetails.ClosingTime;
                }
                

                if (moreProduct != null)
                {
                    moreProduct.Text = productDetails.CategoryName;
                    // Links to the product's category through the subCategory URL pattern, with
                    // the category id as its argument.
                    moreProduct.NavigateUrl = Globals.GetSiteUrls().UrlData.FormatUrl("subCategory", new object[] { productDetails.CategoryId });
                }

                AddPageSearch(productDetails);

                // The view is recorded only when the skin has the browsed list; without it no view
                // event is raised.
                if (browsedProduct != null)
                {
                    ProductBrowseItem tmp = productDetails;
                    // The browsed list's MaxNum is stored as Length before the item goes to
                    // HiEvents.ViewProduct.
                    tmp.Length = browsedProduct.MaxNum;
                    HiEvents.ViewProduct(tmp);
                }

                ShowProductInfo(productDetails);

                if (rptAttirbutes != null)
                {
                    this.rptAttirbutes.DataSource = productDetails.Attributes;
                    this.rptAttirbutes.DataBind();
                }

                BindOptions(productDetails);
            }
        }

        /// <summary>
        /// Keywords and description are added only when non-empty; the title uses the product's
        /// Title and falls back to its name when Title is empty.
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
            if (litProductName != null)
            {
                this.litProductName.Text = productDetails.ProductName;
            }

            if (common_ProductImage != null)
            {
                // The in-focus image URL becomes the main product image.
                common_ProductImage.ImageUrl = productDetails.InFocusImageUrl;
            }
            if (litSalePrice != null)
            {
                this.litSalePrice.Money = productDetails.Price;
            }
            if (litMarkerPrice != null)
            {
                this.litMarkerPrice.Money = productDetails.MarketPrice;
            }
            if (litProductPoint != null)
            {
                // Points and Stock are nullable; when a value is null, the literal's text is left
                // unchanged.
                if (productDetails.Points != null)
                {
                    this.litProductPoint.Text = productDetails.Points.Value.ToString();
                }
            }
            if (this.litProductStock != null)
            {
                if (productDetails.Stock != null)
                {
                    this.litProductStock.Text = productDetails.Stock.Value.ToString();
                }
            }
            if (litBrosedNum != null)
            {
                this.litBrosedNum.Text = productDetails.VistiCounts.ToString();
            }
            if (this.litProductInfo != null)
            {
                this.litProductInfo.Text = productDetails.ShortDescription;
            }
            if (this.litDescription != null)
            {
                // The stored description is HTML-decoded before it is written into the literal.
                this.litDescription.Text = Globals.HtmlDecode(productDetails.Description);
            }

            if (leftTime != null)
            {
                if (productDetails.ClosingTime != null)
                {
                    leftTime.ClosingTime = productDetails.ClosingTime.Value;
                }
            }
            if (litStatus != null)
            {
                // Both status values are set only when a closing time exists, so a product without
                // one leaves LeftQuantity unset too.
                if (productDetails.ClosingTime != null)
                {
                    litStatus.ClosingTime = productDetails.ClosingTime.Value;
                    litStatus.LeftQuantity = productDetails.LeftQuantity;
                }
            }

         
        }

      

        /// <summary>
        /// IsGroup is set whenever the list exists, even when nothing is bound. Only IsDefault
        /// options are bound; e.g. three options of which one is default give a one-item list. With
        /// null or empty Options, the list is never bound.
        /// </summary>
        private void BindOptions(ProductBrowseItem productDetails)
        {
            if (dlLookupLists != null)
            {

                dlLookupLists.IsGroup = true;
                if (productDetails.Options != null && productDetails.Options.Count > 0)
                {
                    IList<ProductLookupListInfo> selectList = new List<ProductLookupListInfo>();
                    foreach (ProductLookupListInfo item in productDetails.Options)
                    {
                        if (item.IsDefault)
                        {
                            selectList.Add(item);
                        }
                    }

                    this.dlLookupLists.DataSource = selectList;
                    this.dlLookupLists.DataBind();
                }
            }
        }
    }
 }
