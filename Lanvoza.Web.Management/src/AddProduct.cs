/*
 * Runs the admin screen that creates one product. AttachChildControls finds every control inside
 * the tab strip, hooks up the partial-refresh callbacks and buttons, and on first load fills in a
 * suggested SKU and display sequence, prepares this month's album upload folder and binds the
 * drop-downs and picker grids. Chosen accessory SKUs and related product ids are kept in view
 * state through SKUs and RelatedProductIds, and the grdAccessories and grdRelateds tables are
 * rebound from them. On save, btnAdd_Click builds a ProductInfo with GetProductToAdd, checks it
 * and its specification SKUs, copies the first uploaded image and makes a thumbnail, then calls
 * ProductCatalog.AddProduct. It shows a message for the result and clears the form through
 * reSetProduct only on success.
 */
namespace Lanvoza.Web.Management
{
    using ASPNET.WebControls;
    using Lanvoza.Commodities.Components;
    using Lanvoza.Components.Validation;
    using Lanvoza.SystemServices;
    using Lanvoza.Web.Controls;
    using kindeditor.Net;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    /// PrivilegeCheck ties the control to Privilege.AddProducts, and ParseChildren(true) makes
    /// nested markup set properties rather than add child controls.
    /// </summary>
    [PrivilegeCheck(Privilege.AddProducts), ParseChildren(true)]
    public class AddProduct : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Every control field below is assigned only in AttachChildControls, so each handler
        /// depends on that method having run first in the request.
        /// </summary>
        private IButton btnAdd;
        private IButton btnAddAccessories;
        private IButton btnAddRelateProducts;
        private CallBack CB_AccessoriesProducts;
        private CallBack CB_grdRelatedProducts;
        private CallBack CB_Pager;
        private CallBack CB_pagerRelatedProducts;
        private CallBack cbAttributes;
        private CallBack cbSkus;
        private CallBack cbUpload;
        private SaleOptionCheckBoxList chklSaleOptions;
        private ProductCategoriesDropDownList dropAccessoriesCategories;
        private BrandCategoriesDropDownList dropBrandCategories;
        private ProductCategoriesDropDownList dropCategories;
        private ProductTypeDownList dropProductTypes;
        private ProductCategoriesDropDownList dropRdlatedCategories;
        private SupplierDropDownList dropSuppliers;
        private Dialog dialogAccessories;
        private Dialog dialogRelatedProducts;
        private Grid grdAccessoriesProducts;
        private Grid grdRelatedProducts;
        private GridView grdAccessories;
        private GridView grdRelateds;
        private ImageUpload uploader;
        private KindeditorControl fckLongDescription;
        private Pager pager;
        private Pager pagerRelatedProducts;
        private YesNoRadioButtonList radlPublishOptions;
        private AttributeTable tblAttributes;
        private SKUTable tblSkus;
        private TabStrip tabs;
        private TabStripTab tabAccessories;
        private TabStripTab tabBaseInfo;
        private TabStripTab tabDes;
        private TabStripTab tabRelates;
        private TabStripTab tabSearch;
        private TabStripTab tabSKU;
        private TextBox txtCostPrice;
        private TextBox txtDescription;
        private TextBox txtDisplaySequence;
        private TextBox txtMarketPrice;
        private TextBox txtMetaDescription;
        private TextBox txtMetaKeywords;
        private TextBox txtMinQuantity;
        private TextBox txtProductName;
        private TextBox txtQuantityLimit;
        private TextBox txtRelateProductName;
        private TextBox txtSalePrice;
        private TextBox txtSearchText;
        private TextBox txtSKU;
        private TextBox txtStock;
        private TextBox txtTitle;
        private TextBox txtUnit;
        private TextBox txtWeight;
        
        /// <summary>
        /// Looks up controls from the outside in: tab, then callback or dialog, then the control
        /// inside it. A direct cast throws if a control has another type, and a missing container
        /// makes the next lookup on it throw, so the lookups must stay in this order.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.tabs = (TabStrip) this.FindControl("tabs");
            this.tabBaseInfo = (TabStripTab) this.tabs.FindControl("tabBaseInfo");
            this.cbUpload = (CallBack) this.tabBaseInfo.FindControl("cbUpload");
            this.cbAttributes = (CallBack) this.tabBaseInfo.FindControl("cbAttributes");
            // The uploader and the attribute table sit inside their callbacks' Content, so they
            // are found there and not on the tab.
            this.uploader = (ImageUpload) this.cbUpload.Content.FindControl("uploader");
            this.tblAttributes = (AttributeTable) this.cbAttributes.Content.FindControl("tblAttributes");
            // The handlers are attached on every request, not only the first, because callbacks
            // and button clicks arrive as later requests.
            this.cbUpload.Callback += new CallBack.CallbackEventHandler(this.cbUpload_Callback);
            this.cbAttributes.Callback += new CallBack.CallbackEventHandler(this.cbAttributes_Callback);
            this.dropCategories = (ProductCategoriesDropDownList) this.tabBaseInfo.FindControl("dropCategories");
            this.dropProductTypes = (ProductTypeDownList) this.tabBaseInfo.FindControl("dropProductTypes");
            this.txtDisplaySequence = (TextBox) this.tabBaseInfo.FindControl("txtDisplaySequence");
            this.txtProductName = (TextBox) this.tabBaseInfo.FindControl("txtProductName");
            this.txtSKU = (TextBox) this.tabBaseInfo.FindControl("txtSKU");
            this.dropBrandCategories = (BrandCategoriesDropDownList) this.tabBaseInfo.FindControl("dropBrandCategories");
            this.dropSuppliers = (SupplierDropDownList) this.tabBaseInfo.FindControl("dropSuppliers");
            this.txtUnit = (TextBox) this.tabBaseInfo.FindControl("txtUnit");
            this.txtWeight = (TextBox) this.tabBaseInfo.FindControl("txtWeight");
            this.radlPublishOptions = (YesNoRadioButtonList) this.tabBaseInfo.FindControl("radlPublishOptions");
            this.chklSaleOptions = (SaleOptionCheckBoxList) this.tabBaseInfo.FindControl("chklSaleOptions");
            this.txtCostPrice = (TextBox) this.tabBaseInfo.FindControl("txtCostPrice");
            this.txtMarketPrice = (TextBox) this.tabBaseInfo.FindControl("txtMarketPrice");
            this.txtSalePrice = (TextBox) this.tabBaseInfo.FindControl("txtSalePrice");
            this.txtStock = (TextBox) this.tabBaseInfo.FindControl("txtStock");
            this.txtQuantityLimit = (TextBox) this.tabBaseInfo.FindControl("txtQuantityLimit");
            this.txtMinQuantity = (TextBox) this.tabBaseInfo.FindControl("txtMinQuantity");
            this.tabSKU = (TabStripTab) this.tabs.FindControl("tabSKU");
            this.cbSkus = (CallBack) this.tabSKU.FindControl("cbSkus");
            this.tblSkus = (SKUTable) this.cbSkus.Content.FindControl("tblSkus");
            this.cbSkus.Callback += new CallBack.CallbackEventHandler(this.cbSkus_Callback);
            this.tabDes = (TabStripTab) this.tabs.FindControl("tabDes");
            this.txtDescription = (TextBox) this.tabDes.FindControl("txtDescription");
            this.fckLongDescription = (KindeditorControl) this.tabDes.FindControl("fckLongDescription");
            this.tabSearch = (TabStripTab) this.tabs.FindControl("tabSearch");
            this.txtTitle = (TextBox) this.tabSearch.FindControl("txtTitle");
            this.txtMetaDescription = (TextBox) this.tabSearch.FindControl("txtMetaDescription");
            this.txtMetaKeywords = (TextBox) this.tabSearch.FindControl("txtMetaKeywords");
            this.tabAccessories = (TabStripTab) this.tabs.FindControl("tabAccessories");
            this.grdAccessories = (GridView) this.tabAccessories.FindControl("grdAccessories");
            this.dialogAccessories = (Dialog) this.tabAccessories.FindControl("dialogAccessories");
            this.txtSearchText = (TextBox) this.dialogAccessories.FindControl("txtSearchText");
            this.dropAccessoriesCategories = (ProductCategoriesDropDownList) this.dialogAccessories.FindControl("dropAccessoriesCategories");
            this.CB_AccessoriesProducts = (CallBack) this.dialogAccessories.FindControl("CB_AccessoriesProducts");
            this.grdAccessoriesProducts = (Grid) this.CB_AccessoriesProducts.FindControl("grdAccessoriesProducts");
            // The three buttons are found from the template root, not from a tab, and are wrapped
            // by ButtonManager so Click can be subscribed the same way whatever the markup button
            // is.
            this.btnAddAccessories = ButtonManager.Create(this.FindControl("btnAddAccessories"));
            this.CB_Pager = (CallBack) this.dialogAccessories.FindControl("CB_Pager");
            this.pager = (Pager) this.CB_Pager.FindControl("pager");
            this.grdAccessoriesProducts.CallBackReBindData += new CallBackReBindDataEventHandler(this.grdAccessoriesProducts_CallBackReBindData);
            this.CB_AccessoriesProducts.Callback += new CallBack.CallbackEventHandler(this.CB_AccessoriesProducts_Callback);
            this.CB_Pager.Callback += new CallBack.CallbackEventHandler(this.CB_Pager_Callback);
            this.btnAddAccessories.Click += new EventHandler(this.btnAddAccessories_Click);
            this.grdAccessories.RowDeleting += new GridViewDeleteEventHandler(this.grdAccessories_RowDeleting);
            this.tabRelates = (TabStripTab) this.tabs.FindControl("tabRelates");
            this.grdRelateds = (GridView) this.tabRelates.FindControl("grdRelateds");
            this.dialogRelatedProducts = (Dialog) this.tabRelates.FindControl("dialogRelatedProducts");
            this.txtRelateProductName = (TextBox) this.dialogRelatedProducts.FindControl("txtRelateProductName");
            this.dropRdlatedCategories = (ProductCategoriesDropDownList) this.dialogRelatedProducts.FindControl("dropRdlatedCategories");
            this.CB_grdRelatedProducts = (CallBack) this.dialogRelatedProducts.FindControl("CB_grdRelatedProducts");
            this.grdRelatedProducts = (Grid) this.CB_grdRelatedProducts.FindControl("grdRelatedProducts");
            this.btnAddRelateProducts = ButtonManager.Create(this.FindControl("btnAddRelateProducts"));
            this.CB_pagerRelatedProducts = (CallBack) this.dialogRelatedProducts.FindControl("CB_pagerRelatedProducts");
            this.pagerRelatedProducts = (Pager) this.CB_pagerRelatedProducts.FindControl("pagerRelatedProducts");
            this.grdRelatedProducts.CallBackReBindData += new CallBackReBindDataEventHandler(this.grdRelatedProducts_CallBackReBindData);
            this.CB_grdRelatedProducts.Callback += new CallBack.CallbackEventHandler(this.CB_grdRelatedProducts_Callback);
            this.CB_pagerRelatedProducts.Callback += new CallBack.CallbackEventHandler(this.CB_pagerRelatedProducts_Callback);
            this.btnAddRelateProducts.Click += new EventHandler(this.btnAddRelateProducts_Click);
            this.grdRelateds.RowDeleting += new GridViewDeleteEventHandler(this.grdRelateds_RowDeleting);
            this.btnAdd = ButtonManager.Create(this.FindControl("btnAdd"));
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // Runs only on first load; on a postback these values come from the posted form or
            // view state, and filling them again would overwrite what the operator typed.
            if (!base.Page.IsPostBack)
            {
                Random random = new Random();
                // Suggested SKU: day, hour, minute and a random number from 0 to 99, joined
                // without padding; day 5 at 14:07 with random 42 gives "514742".
                this.txtSKU.Text = string.Format("{0}{1}{2}{3}", new object[] { DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, random.Next(100) });
                // Suggests the next position after the largest display sequence in the catalogue,
                // for example 37 when the current maximum is 36.
                this.txtDisplaySequence.Text = string.Format("{0}", ProductCatalog.GetMaxSequence() + 1);
                // Physical path of the album folder for the current month; year and month are
                // joined with no separator or padding, so March gives the four year digits
                // followed by 3.
                string path = this.Context.Request.MapPath(string.Concat(new object[] { Globals.ApplicationPath, HiContext.Current.SiteSettings.ImageUrlPrefix, "Album/", DateTime.Now.Year, DateTime.Now.Month }));
                // The folder is created ahead of time so the uploader can write into it.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                // The uploader gets the same folder as a virtual path (no MapPath), relative to
                // the site's image prefix.
                this.uploader.UploadPath = string.Concat(new object[] { HiContext.Current.SiteSettings.ImageUrlPrefix, "Album/", DateTime.Now.Year, DateTime.Now.Month });
                // dropAccessoriesCategories and dropRdlatedCategories are bound before the picker
                // grids, because BindAccessoriesProducts and BindRelatesProducts read their
                // SelectedValue.
                this.dropCategories.DataBind();
                this.dropProductTypes.DataBind();
                this.dropBrandCategories.DataBind();
                this.dropSuppliers.DataBind();
                this.dropAccessoriesCategories.DataBind();
                this.BindAccessoriesProducts();
                this.dropRdlatedCategories.DataBind();
                this.BindRelatesProducts();
            }
        }

        /// <summary>
        /// Checks run in this order and each failure shows a message and stops, leaving the form as
        /// it was: quantity limit against minimum, forbidden characters in the product SKU, then
        /// the specification SKUs. Only after all pass are images copied and the product saved.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            ProductInfo productToAdd = this.GetProductToAdd();
            // Applies only when a quantity limit was entered; for example a limit of 2 with a
            // minimum of 5 is rejected.
            if (productToAdd.QuantityLimit.HasValue && (productToAdd.QuantityLimit.GetValueOrDefault() < productToAdd.MinQuantity))
            {
                this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ProductView", "IDS_FormField_AuctionQuantity"), false);
            }
            else if ((productToAdd.SKU.IndexOf(",") != -1) || (productToAdd.SKU.IndexOf("，") != -1) || (productToAdd.SKU.IndexOf("'") != -1))
            {
                this.ShowMsg("商品货号不能添加\"，\"、\",\"、\"'\"特殊符号", false);
            }
            else
            {
                // An empty specification table means the product has a single variant.
                SKUItemCollection skus = this.tblSkus.GetSKUs();
                if (skus.Count == 0)
                {
                    // Builds one item from the product's own SKU and stock, so AddProduct always
                    // receives at least one SKU.
                    SKUItem item = new SKUItem();
                    item.SKU = productToAdd.SKU;
                    item.Stock = productToAdd.Stock;
                    skus.Add(item);
                }
                else
                {
                    // Lets the collection derive its item SKUs from the product SKU before they
                    // are checked.
                    skus.GenerateSkus(productToAdd.SKU);
                    if (!skus.ValidateSkus())
                    {
                        // On duplicate item SKUs, the product SKU and the generated table are put
                        // back into the form so the operator sees the values that clashed.
                        this.txtSKU.Text = productToAdd.SKU;
                        this.tblSkus.SetSKUs(skus);
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("ProductView", "IDS_SKU_Same"), false);
                        return;
                    }
                    // Each item is first checked for the same forbidden characters, then
                    // validated. The first failing item ends the save, and all of its validation
                    // messages are joined into one message.
                    Validator<SKUItem> validator = ValidationFactory.CreateValidator<SKUItem>();
                    foreach (SKUItem sku in skus)
                    {
                        if (((sku.SKU.IndexOf(",") != -1) || (sku.SKU.IndexOf("，") != -1)) || (sku.SKU.IndexOf("'") != -1))
                        {
                            this.ShowMsg("规格货号不能添加\"，\"、\",\"、\"'\"特殊符号", false);
                            return;
                        }
                        ValidationResults results = validator.Validate(sku);
                        if (!results.IsValid)
                        {
                            string errorMessage = "";
                            foreach (ValidationResult result in results)
                            {
                                errorMessage = errorMessage + Formatter.FormatErrorMessage(result.Message);
                            }
                            this.ShowMsg(errorMessage, false);
                            return;
                        }
                    }
                    // With specifications, the product's stock becomes the sum of the item stocks,
                    // so the value typed in txtStock is not used.
                    productToAdd.Stock = skus.GetTotalStock();
                }
                SiteSettings siteSettings = HiContext.Current.SiteSettings;
                // Uploaded image paths are application-relative, since they are joined to
                // Globals.ApplicationPath before being mapped.
                ArrayList uploadImages = this.uploader.UploadImages;
                IList<AttributeValueInfo> attributeValues = this.tblAttributes.GetAttributeValues();
                // Only the first uploaded image becomes the focus image. An upload named a.jpg is
                // copied into the month's Original folder as a.jpg, and its thumbnail URL becomes
                // the image prefix plus "Thumbnails/x_a.jpg".
                if ((uploadImages != null) && (uploadImages.Count > 0))
                {
                    string path = this.Context.Request.MapPath(string.Concat(new object[] { Globals.ApplicationPath, siteSettings.ImageUrlPrefix, "Original/", DateTime.Now.Year, DateTime.Now.Month }));
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                    productToAdd.InFocusImageUrl = string.Concat(new object[] { siteSettings.ImageUrlPrefix, "Original/", DateTime.Now.Year, DateTime.Now.Month, "/", Path.GetFileName((string) uploadImages[0]) });
                    productToAdd.ThumbnailsUrl = siteSettings.ImageUrlPrefix + "Thumbnails/x_" + Path.GetFileName(productToAdd.InFocusImageUrl);
                    // File.Copy is called without overwrite, so it throws if a file with that name
                    // already exists in this month's Original folder.
                    File.Copy(this.Context.Request.MapPath(Globals.ApplicationPath + ((string) uploadImages[0])), this.Context.Request.MapPath(Globals.ApplicationPath + productToAdd.InFocusImageUrl));
                    HiUploader.GenerateThumbnail(productToAdd.InFocusImageUrl, productToAdd.ThumbnailsUrl);
                }
                // Each known status maps to a message from the AddProduct resource file, and any
                // other status falls to the default, unknown-error message.
                switch (ProductCatalog.AddProduct(productToAdd, skus, attributeValues, uploadImages, this.RelatedProductIds, GetProductAccessories()))
                {
                    case ProductActionStatus.AttributeError:
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddProduct", "IDS_ErrorMessage_ErrorAttribute"), false);
                        break;

                    case ProductActionStatus.DuplicateSKU:
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddProduct", "IDS_ErrorMessage_DuplicateSKU"), false);
                        break;

                    case ProductActionStatus.DuplicateSKUItem:
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddProduct", "IDS_ErrorMessage_ErrorSKUProduct"), false);
                        break;

                    case ProductActionStatus.ImageError:
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddProduct", "IDS_ErrorMessage_ErrorImage"), false);
                        break;

                    case ProductActionStatus.MemberDiscountError:
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddProduct", "IDS_ErrorMessage_ErrorRandPrice"), false);
                        break;

                    case ProductActionStatus.RelateProductError:
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddProduct", "IDS_ErrorMessage_ErrorReleteProduct"), false);
                        break;

                    case ProductActionStatus.Success:
                        // The form is reset only on success, so after a failed save the operator
                        // can correct the input and try again.
                        this.reSetProduct();
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddProduct", "IDS_Message_UpdateSuccess"), true);
                        break;

                    default:
                        this.ShowMsg((string) HttpContext.GetGlobalResourceObject("AddProduct", "IDS_ErrorMessage_UnknowError"), false);
                        break;
                }
            }
        }

        /// <summary>
        /// Puts the form back to its first-load state after a successful save. It clears every
        /// input and the uploaded image list, suggests a new SKU and display sequence, empties both
        /// view-state selections and rebinds the two selection tables so they show no rows.
        /// </summary>
        private void reSetProduct()
        {
            this.uploader.UploadImages = new ArrayList();
            Random random = new Random();
            this.txtSKU.Text = string.Format("{0}{1}{2}{3}", new object[] { DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, random.Next(100) });
            this.txtDisplaySequence.Text = string.Format("{0}", ProductCatalog.GetMaxSequence() + 1);
            this.txtProductName.Text = string.Empty;
            this.dropBrandCategories.SelectedValue = null;
            this.dropSuppliers.SelectedValue = null;
            this.txtUnit.Text = string.Empty;
            this.txtWeight.Text = string.Empty;
            this.radlPublishOptions.SelectedValue = true;
            this.chklSaleOptions.DisplayLatest = false;
            this.chklSaleOptions.DisplayHotsale = false;
            this.chklSaleOptions.DisplayRecommended = false;
            this.chklSaleOptions.DisplaySpecialOffer = false;
            this.tblAttributes.SetAttributeValues(new List<AttributeValueInfo>());
            this.txtCostPrice.Text = string.Empty;
            this.txtMarketPrice.Text = string.Empty;
            this.txtSalePrice.Text = string.Empty;
            this.txtStock.Text = string.Empty;
            this.txtQuantityLimit.Text = string.Empty;
            this.txtMinQuantity.Text = string.Empty;
            this.tblSkus.SetSKUs(new SKUItemCollection());
            this.txtDescription.Text = string.Empty;
            this.fckLongDescription.Text = string.Empty;
            this.txtTitle.Text = string.Empty;
            this.txtMetaDescription.Text = string.Empty;
            this.txtMetaKeywords.Text = string.Empty;
            // Clear changes the list stored in view state, because the getter returns that stored
            // instance. When nothing is stored, it clears a new empty list and has no effect.
            this.SKUs.Clear();
            this.BindAccessories();
            this.RelatedProductIds.Clear();
            this.BindRelates();
        }

        /// <summary>
        /// Reads the form into a new ProductInfo. Short text fields are trimmed and HTML-encoded,
        /// while the long description from the editor is stored unencoded. Optional numeric fields
        /// are left unset when blank.
        /// </summary>
        private ProductInfo GetProductToAdd()
        {
            ProductInfo info = new ProductInfo();
            // Value on the selected category throws InvalidOperationException when no category is
            // selected.
            info.CategoryId = this.dropCategories.SelectedValue.Value;
            info.TypeId = this.dropProductTypes.SelectedValue;
            info.DisplaySequence = Globals.SafeInt(this.txtDisplaySequence.Text.Trim(), 0);
            info.ProductName = Globals.HtmlEncode(this.txtProductName.Text.Trim());
            // The SKU is upper-cased before encoding, so "ab-1" is stored as "AB-1". A blank SKU
            // gets a new value in the same day-hour-minute-random format as on first load.
            info.SKU = Globals.HtmlEncode(this.txtSKU.Text.ToUpper().Trim());
            if (string.IsNullOrEmpty(info.SKU))
            {
                Random random = new Random();
                info.SKU = string.Format("{0}{1}{2}{3}", new object[] { DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, random.Next(100) });
            }
            info.BrandId = this.dropBrandCategories.SelectedValue;
            info.SupplierId = this.dropSuppliers.SelectedValue;
            info.Unit = Globals.HtmlEncode(this.txtUnit.Text.Trim());
            if (!string.IsNullOrEmpty(this.txtWeight.Text.Trim()))
            {
                // Weight stays null when blank; text that is not a number is parsed with 0 passed
                // as SafeInt's fallback.
                info.Weight = new int?(Globals.SafeInt(this.txtWeight.Text.Trim(), 0));
            }
            info.Upselling = this.radlPublishOptions.SelectedValue;
            info.Latest = this.chklSaleOptions.DisplayLatest;
            info.Hotsale = this.chklSaleOptions.DisplayHotsale;
            info.Recommended = this.chklSaleOptions.DisplayRecommended;
            info.SpecialOffer = this.chklSaleOptions.DisplaySpecialOffer;
            if (!string.IsNullOrEmpty(this.txtCostPrice.Text.Trim()))
            {
                // Cost and market prices are nullable and set only when entered, with a fallback
                // of 0 for text that is not a number.
                info.CostPrice = new decimal?(Globals.SafeDecimal(this.txtCostPrice.Text.Trim(), new decimal()));
            }
            if (!string.IsNullOrEmpty(this.txtMarketPrice.Text.Trim()))
            {
                info.MarketPrice = new decimal?(Globals.SafeDecimal(this.txtMarketPrice.Text.Trim(), new decimal()));
            }
            if (!string.IsNullOrEmpty(this.txtSalePrice.Text.Trim()))
            {
                info.SalePrice = Globals.SafeDecimal(this.txtSalePrice.Text.Trim(), new decimal());
            }
            if (!string.IsNullOrEmpty(this.txtStock.Text.Trim()))
            {
                info.Stock = Globals.SafeInt(this.txtStock.Text.Trim(), 0);
            }
            else
            {
                // A blank stock defaults to 100. btnAdd_Click replaces it with the item total when
                // there are specifications.
                info.Stock = 100;
            }
            if (!string.IsNullOrEmpty(this.txtQuantityLimit.Text.Trim()))
            {
                info.QuantityLimit = new int?(Globals.SafeInt(this.txtQuantityLimit.Text.Trim(), 0));
            }
            if (!string.IsNullOrEmpty(this.txtMinQuantity.Text.Trim()))
            {
                // Minimum quantity uses 1 as the parse fallback and keeps ProductInfo's own
                // default when the box is blank.
                info.MinQuantity = Globals.SafeInt(this.txtMinQuantity.Text.Trim(), 1);
            }
            info.ShortDescription = Globals.HtmlEncode(this.txtDescription.Text.Trim());
            info.Description = this.fckLongDescription.Text;
            info.Title = Globals.HtmlEncode(this.txtTitle.Text.Trim());
            info.Meta_Description = Globals.HtmlEncode(this.txtMetaDescription.Text.Trim());
            info.Meta_Keywords = Globals.HtmlEncode(this.txtMetaKeywords.Text.Trim());
            // Uses the server's local time, the same clock the SKU and the folder names use.
            info.AddedDate = DateTime.Now;
            return info;
        }

        /// <summary>
        /// Each of these three callbacks lets its control handle the callback request, then renders
        /// only that control as the partial response.
        /// </summary>
        private void cbAttributes_Callback(object sender, CallBackEventArgs e)
        {
            this.tblAttributes.CallBackTrigger((CallBack) sender, e);
            this.tblAttributes.RenderControl(e.Output);
        }

        /// <summary>
        /// Same pattern as cbAttributes_Callback, for the specification table.
        /// </summary>
        private void cbSkus_Callback(object sender, CallBackEventArgs e)
        {
            this.tblSkus.CallBackTrigger((CallBack) sender, e);
            this.tblSkus.RenderControl(e.Output);
        }

        /// <summary>
        /// Same pattern, for the image uploader, so uploads refresh without a full postback.
        /// </summary>
        private void cbUpload_Callback(object sender, CallBackEventArgs e)
        {
            this.uploader.CallBackTrigger((CallBack) sender, e);
            this.uploader.RenderControl(e.Output);
        }

        #region 推荐配件
        /// <summary>
        /// Raised when the picker grid asks for fresh data, for example on sort or paging; it runs
        /// the query again and sends back only the grid.
        /// </summary>
        private void grdAccessoriesProducts_CallBackReBindData(object sender, CallBackReBindEventArgs e)
        {
            this.BindAccessoriesProducts();
            this.grdAccessoriesProducts.RenderControl(e.Output);
        }
        /// <summary>
        /// CallBackTrigger always runs. The "Load" parameter also runs the search again with the
        /// current keyword and category and returns the grid.
        /// </summary>
        private void CB_AccessoriesProducts_Callback(object sender, CallBackEventArgs e)
        {
            this.grdAccessoriesProducts.CallBackTrigger((CallBack)sender, e);

            if (e.Parameter == "Load")
            {
                this.BindAccessoriesProducts();
                this.grdAccessoriesProducts.RenderControl(e.Output);
            }
        }

        /// <summary>
        /// Only renders the pager. The page index it holds is read by BindAccessoriesProducts when
        /// the grid is rebound.
        /// </summary>
        private void CB_Pager_Callback(object sender, CallBackEventArgs e)
        {
            this.pager.RenderControl(e.Output);
        }
        /// <summary>
        /// Adds the SKUs checked on the visible picker page to the selection, skipping ones already
        /// chosen, so clicking twice adds nothing new. Row keys come from CallBackDataKeys by row
        /// index.
        /// </summary>
        private void btnAddAccessories_Click(object sender, EventArgs e)
        {
            CheckBox checkbox;
            IList<string> current = this.SKUs;
            foreach (GridViewRow row in this.grdAccessoriesProducts.Rows)
            {
                checkbox = (CheckBox)row.FindControl("checkboxCol");
                if (checkbox.Checked && !current.Contains((string)this.grdAccessoriesProducts.CallBackDataKeys[row.RowIndex]))
                {
                    current.Add((string)this.grdAccessoriesProducts.CallBackDataKeys[row.RowIndex]);
                }
            }
            // Assigning back is needed because, when nothing is stored yet, the getter returns a
            // new list that is not in view state.
            this.SKUs = current;
            this.BindAccessories();
        }


        /// <summary>
        /// Accessory SKUs chosen so far, kept in view state across postbacks. An empty list is
        /// returned, without being stored, until something is assigned.
        /// </summary>
        public IList<string> SKUs
        {
            get 
            {
                if (this.ViewState["SKUs"] == null)
                {
                    return new List<string>();
                }
                return (IList<string>)this.ViewState["SKUs"];
            }
            set 
            {
                this.ViewState["SKUs"] = value; 
            }
        }

        #region 推荐配件相关的Product信息
        /// <summary>
        /// Builds the accessory list from the rows currently in grdAccessories, not from SKUs. The
        /// SKU comes from the row's data key and the id from the row's label; a label that is not a
        /// number gives id 0.
        /// </summary>
        private IList<ProductAccessoriesInfo> GetProductAccessories()
        {
            IList<ProductAccessoriesInfo> prodAccList = new List<ProductAccessoriesInfo>();
            System.Web.UI.WebControls.Label accessoriesProductId;
            ProductAccessoriesInfo accInfo;
            
            foreach (GridViewRow row in this.grdAccessories.Rows)
            {
                accessoriesProductId = row.FindControl("lblAccessoriesProductId") as System.Web.UI.WebControls.Label;
                accInfo = new ProductAccessoriesInfo();
                accInfo.ProductAccessoriesSKU = (string)this.grdAccessories.DataKeys[row.RowIndex].Value;
                accInfo.ProductAccessoriesId = Globals.SafeInt(accessoriesProductId.Text, 0);
                prodAccList.Add(accInfo);
            }
            return prodAccList;
        }
        #endregion

        private void grdAccessories_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // Removal changes the stored view-state list in place, and the table is then rebound
            // so the row disappears.
            string selSKU = (string)this.grdAccessories.DataKeys[e.RowIndex].Value;
            this.SKUs.Remove(selSKU);
            this.BindAccessories();
        }
        /// <summary>
        /// Searches product SKUs for the accessory picker, 8 per page, at the pager's page index
        /// and the grid's sort. IsCount asks for the total so the pager can work out its page
        /// count. The client-side checkbox script is registered again on every bind.
        /// </summary>
        private void BindAccessoriesProducts()
        {
            ProductQuery query = new ProductQuery();
            query.Keywords = this.txtSearchText.Text.Trim();
            query.CategoryId = this.dropAccessoriesCategories.SelectedValue;
            query.Page.PageSize = 8;
            query.Page.PageIndex = this.pager.PageIndex;
            query.Page.IsCount = true;
            query.Page.SortBy = this.grdAccessoriesProducts.SortOrderBy;
            query.Page.SortOrder = this.grdAccessoriesProducts.SortOrder;
            DbQueryResult productSkus = ProductCatalog.GetProductSkus(query);

            this.grdAccessoriesProducts.DataSource = productSkus.Data;
            this.grdAccessoriesProducts.DataBind();
            // Grid and pager get the same total and page size, and the pager takes the grid's page
            // index so the two stay in step.
            this.pager.TotalRecords = this.grdAccessoriesProducts.TotalRecords = productSkus.TotalRecords;
            this.pager.PageSize = this.grdAccessoriesProducts.PageSize = 8;
            this.pager.PageIndex = this.grdAccessoriesProducts.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        private void BindAccessories()
        {
            // Reloads the selected accessories from the current SKUs list; an empty list gives an
            // empty table.
            this.grdAccessories.DataSource = ProductCatalog.GetProducts(SKUs);
            this.grdAccessories.DataBind();
        }
        #endregion
        #region 相关商品

        /// <summary>
        /// Same rebind-and-render pattern as the accessory picker, for the related-product picker.
        /// </summary>
        private void grdRelatedProducts_CallBackReBindData(object sender, CallBackReBindEventArgs e)
        {
            this.BindRelatesProducts();
            this.grdRelatedProducts.RenderControl(e.Output);
        }
        /// <summary>
        /// As in CB_AccessoriesProducts_Callback, "Load" runs the related-product search again with
        /// the current name and category.
        /// </summary>
        private void CB_grdRelatedProducts_Callback(object sender, CallBackEventArgs e)
        {
            this.grdRelatedProducts.CallBackTrigger((CallBack)sender, e);

            if (e.Parameter == "Load")
            {
                this.BindRelatesProducts();
                this.grdRelatedProducts.RenderControl(e.Output);
            }
        }

        /// <summary>
        /// Only renders the related-product pager; its page index is read by BindRelatesProducts.
        /// </summary>
        private void CB_pagerRelatedProducts_Callback(object sender, CallBackEventArgs e)
        {
            this.pagerRelatedProducts.RenderControl(e.Output);
        }
        /// <summary>
        /// Adds the ids checked on the visible page to the related products, skipping ids already
        /// chosen, then writes the list back to view state.
        /// </summary>
        private void btnAddRelateProducts_Click(object sender, EventArgs e)
        {
            CheckBox checkbox;
            IList<int> current = this.RelatedProductIds;
            foreach (GridViewRow row in this.grdRelatedProducts.Rows)
            {
                checkbox = (CheckBox)row.FindControl("checkboxCol");
                if (checkbox.Checked && !current.Contains((int)this.grdRelatedProducts.CallBackDataKeys[row.RowIndex]))
                {
                    current.Add((int)this.grdRelatedProducts.CallBackDataKeys[row.RowIndex]);
                }
            }
            this.RelatedProductIds = current;
            this.BindRelates();
        }


        /// <summary>
        /// Related product ids chosen so far, kept in view state. An empty list is returned,
        /// without being stored, until something is assigned.
        /// </summary>
        public IList<int> RelatedProductIds
        {
            get
            {
                if (this.ViewState["RelatedProductIds"] == null)
                {
                    return new List<int>();
                }
                return (IList<int>)this.ViewState["RelatedProductIds"];
            }
            set
            {
                this.ViewState["RelatedProductIds"] = value;
            }
        }

        private void grdRelateds_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            // The row's data key is the product id. Removing it changes the stored list in place
            // before the table is rebound.
            int selectedValue = (int)this.grdRelateds.DataKeys[e.RowIndex].Value;
            this.RelatedProductIds.Remove(selectedValue);
            this.BindRelates();
        }
        /// <summary>
        /// Differs from BindAccessoriesProducts only in its inputs and in calling GetProducts
        /// instead of GetProductSkus, so this picker lists products by id rather than SKUs. Page
        /// size is also 8.
        /// </summary>
        private void BindRelatesProducts()
        {
            ProductQuery query = new ProductQuery();
            query.Keywords = this.txtRelateProductName.Text.Trim();
            query.CategoryId = this.dropRdlatedCategories.SelectedValue;
            query.Page.PageSize = 8;
            query.Page.PageIndex = this.pagerRelatedProducts.PageIndex;
            query.Page.IsCount = true;
            query.Page.SortBy = this.grdRelatedProducts.SortOrderBy;
            query.Page.SortOrder = this.grdRelatedProducts.SortOrder;
            DbQueryResult productSkus = ProductCatalog.GetProducts(query);

            this.grdRelatedProducts.DataSource = productSkus.Data;
            this.grdRelatedProducts.DataBind();
            this.pagerRelatedProducts.TotalRecords = this.grdRelatedProducts.TotalRecords = productSkus.TotalRecords;
            this.pagerRelatedProducts.PageSize = this.grdRelatedProducts.PageSize = 8;
            this.pagerRelatedProducts.PageIndex = this.grdRelatedProducts.PageIndex;
            CheckBoxColumn.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        private void BindRelates()
        {
            // Reloads the related products from the current RelatedProductIds, the same list that
            // btnAdd_Click passes to AddProduct.
            this.grdRelateds.DataSource = ProductCatalog.GetProducts(RelatedProductIds);
            this.grdRelateds.DataBind();
        }
        #endregion
    }
}
