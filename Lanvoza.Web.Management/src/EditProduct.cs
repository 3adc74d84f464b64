/*
 * Drives an admin page that edits one existing product, chosen by the productId query-string
 * value, across tabs for base data, SKU variants, descriptions, search metadata, accessories and
 * related products. AttachChildControls finds each child control, wires the handlers and, on the
 * first GET only, fills the form from ProductCatalog. btnUpdate_Click builds a ProductInfo from
 * the form through GetProduct, checks it, places the focus image, calls UpdateProduct and, on
 * success, reloads the form and sends stock notifications. Accessory SKUs, related product IDs and
 * the referrer live in ViewState, and accessory and related links are written to the catalog as
 * soon as they are added or deleted.
 */
using System;
using System.Collections;
using System.Net.Mail;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Lanvoza.Commodities.Components;
using Lanvoza.Components.Validation;
using Lanvoza.Components.Validation.Validators;
using Lanvoza.Messages;
using Lanvoza.SystemServices;
using Lanvoza.Web;
using Lanvoza.Web.Controls;
using kindeditor.Net;
using ASPNET.WebControls;
using System.IO;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// ParseChildren(true) makes ASP.NET treat nested markup elements as properties of this control
    /// rather than as child controls; PrivilegeCheck tags the page with Privilege.ProductNewAdd.
    /// </summary>
    [ParseChildren(true)]
    [PrivilegeCheck(Privilege.ProductNewAdd)]
    public class EditProduct : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Each group of fields below is looked up inside its own tab, so a control moved to
        /// another tab in the markup must also be looked up from that tab in AttachChildControls.
        /// </summary>
        private TabStrip tabs;
        private TabStripTab tabBaseInfo;
        /// <summary>
        /// Callback panels re-render only their inner control (uploader, attribute table, SKU
        /// table) through the matching handler, without a full postback.
        /// </summary>
        private CallBack cbUpload;
        private CallBack cbAttributes;

        private ImageUpload uploader;
        private AttributeTable tblAttributes;

        private ProductCategoriesDropDownList dropCategories;
        private ProductTypeDownList dropProductTypes;

        private TextBox txtDisplaySequence;
        private TextBox txtProductName;
        private TextBox txtSKU;
        private BrandCategoriesDropDownList dropBrandCategories;
        private SupplierDropDownList dropSuppliers;
        private TextBox txtUnit;
        private TextBox txtWeight;

        private YesNoRadioButtonList radlPublishOptions;
        private SaleOptionCheckBoxList chklSaleOptions;

        private TextBox txtCostPrice;
        private TextBox txtMarketPrice;
        private TextBox txtSalePrice;
        private TextBox txtStock;
        private TextBox txtQuantityLimit;
        private TextBox txtMinQuantity;

        private TabStripTab tabSKU;
        private CallBack cbSkus;
        /// <summary>
        /// Holds the variant rows; when it returns no rows, btnUpdate_Click saves the product as a
        /// single SKU.
        /// </summary>
        private SKUTable tblSkus;

        private TabStripTab tabDes;
        private TextBox txtDescription;
        private KindeditorControl fckLongDescription;

        private TabStripTab tabSearch;
        private TextBox txtTitle;
        private TextBox txtMetaDescription;
        private TextBox txtMetaKeywords;

        /// <summary>
        /// Accessories are linked by SKU strings, while related products (the tabRelates group) are
        /// linked by integer product IDs. Each group has a listing grid, a search dialog with its
        /// own paged grid and pager, and an add button.
        /// </summary>
        private TabStripTab tabAccessories;
        private GridView grdAccessories;
        private Dialog dialogAccessories;
        private TextBox txtSearchText;
        private ProductCategoriesDropDownList dropAccessoriesCategories;
        private CallBack CB_AccessoriesProducts;
        private ASPNET.WebControls.Grid grdAccessoriesProducts;
        private IButton btnAddAccessories;
        private CallBack CB_Pager;
        private ASPNET.WebControls.Pager pager;

        private TabStripTab tabRelates;
        private GridView grdRelateds;
        private Dialog dialogRelatedProducts;
        private TextBox txtRelateProductName;
        private ProductCategoriesDropDownList dropRdlatedCategories;
        private CallBack CB_grdRelatedProducts;
        private ASPNET.WebControls.Grid grdRelatedProducts;
        private IButton btnAddRelateProducts;
        private CallBack CB_pagerRelatedProducts;
        private ASPNET.WebControls.Pager pagerRelatedProducts;

        private IButton btnUpdate;
        private IButton btnBack;

        /// <summary>
        /// Parsed from the productId query-string value, where a missing or non-numeric value
        /// becomes 0 via Globals.SafeInt. It is then used for every catalog read and write on the
        /// page.
        /// </summary>
        private int productId = 0;

        /// <summary>
        /// Runs on every request because fields must be assigned and handlers attached on postbacks
        /// too, or button and callback events would find null fields and no subscribers. Only the
        /// data loading is limited to the first GET.
        /// </summary>
        protected override void AttachChildControls()
        {
            productId = Globals.SafeInt(this.Page.Request.QueryString["productId"], 0);

            tabs = (TabStrip) FindControl("tabs");
            tabBaseInfo = (TabStripTab) tabs.FindControl("tabBaseInfo");

            #region images/attributes callback
            // The uploader and attribute table sit inside the Content of their callback panels, so
            // they are found through cbUpload.Content and cbAttributes.Content rather than on the
            // tab.
            cbUpload = (CallBack) tabBaseInfo.FindControl("cbUpload");
            cbAttributes = (CallBack) tabBaseInfo.FindControl("cbAttributes");

            uploader = (ImageUpload) cbUpload.Content.FindControl("uploader");
            tblAttributes = (AttributeTable) cbAttributes.Content.FindControl("tblAttributes");

            // Image additions and deletions are written to the catalog as they happen, independent
            // of the Update button.
            uploader.ImageUploaded += new UploadImageEventHandler(uploader_ImageUploaded);
            uploader.ImageDeleted += new DeleteImageEventHandler(uploader_ImageDeleted);
            cbUpload.Callback += new CallBack.CallbackEventHandler(cbUpload_Callback);
            cbAttributes.Callback += new CallBack.CallbackEventHandler(cbAttributes_Callback);
            #endregion

            dropCategories = (ProductCategoriesDropDownList) tabBaseInfo.FindControl("dropCategories");
            dropProductTypes = (ProductTypeDownList) tabBaseInfo.FindControl("dropProductTypes");

            txtDisplaySequence = (TextBox) tabBaseInfo.FindControl("txtDisplaySequence");
            txtProductName = (TextBox) tabBaseInfo.FindControl("txtProductName");
            txtSKU = (TextBox) tabBaseInfo.FindControl("txtSKU");

            dropBrandCategories = (BrandCategoriesDropDownList) tabBaseInfo.FindControl("dropBrandCategories");
            dropSuppliers = (SupplierDropDownList) tabBaseInfo.FindControl("dropSuppliers");

            txtUnit = (TextBox) tabBaseInfo.FindControl("txtUnit");
            txtWeight = (TextBox) tabBaseInfo.FindControl("txtWeight");

            radlPublishOptions = (YesNoRadioButtonList) tabBaseInfo.FindControl("radlPublishOptions");
            chklSaleOptions = (SaleOptionCheckBoxList) tabBaseInfo.FindControl("chklSaleOptions");

            txtCostPrice = (TextBox) tabBaseInfo.FindControl("txtCostPrice");
            txtMarketPrice = (TextBox) tabBaseInfo.FindControl("txtMarketPrice");
            txtSalePrice = (TextBox) tabBaseInfo.FindControl("txtSalePrice");
            txtStock = (TextBox) tabBaseInfo.FindControl("txtStock");
            txtQuantityLimit = (TextBox) tabBaseInfo.FindControl("txtQuantityLimit");
            txtMinQuantity = (TextBox) tabBaseInfo.FindControl("txtMinQuantity");

            tabSKU = (TabStripTab) tabs.FindControl("tabSKU");
            cbSkus = (CallBack) tabSKU.FindControl("cbSkus");
            tblSkus = (SKUTable) cbSkus.Content.FindControl("tblSkus");
            cbSkus.Callback += new CallBack.CallbackEventHandler(cbSkus_Callback);

            tabDes = (TabStripTab) tabs.FindControl("tabDes");
            txtDescription = (TextBox) tabDes.FindControl("txtDescription");
            fckLongDescription = (KindeditorControl) tabDes.FindControl("fckLongDescription");

            tabSearch = (TabStripTab) tabs.FindControl("tabSearch");
            txtTitle = (TextBox) tabSearch.FindControl("txtTitle");
            txtMetaDescription = (TextBox) tabSearch.FindControl("txtMetaDescription");
            txtMetaKeywords = (TextBox) tabSearch.FindControl("txtMetaKeywords");

            tabAccessories = (TabStripTab) tabs.FindControl("tabAccessories");
            grdAccessories = (GridView) tabAccessories.FindControl("grdAccessories");

            dialogAccessories = (Dialog) tabAccessories.FindControl("dialogAccessories");
            txtSearchText = (TextBox) dialogAccessories.FindControl("txtSearchText");
            dropAccessoriesCategories = (ProductCategoriesDropDownList) dialogAccessories.FindControl("dropAccessoriesCategories");

            CB_AccessoriesProducts = (CallBack) dialogAccessories.FindControl("CB_AccessoriesProducts");
            grdAccessoriesProducts = (ASPNET.WebControls.Grid) CB_AccessoriesProducts.FindControl("grdAccessoriesProducts");
            // The add, update and back buttons are found from this control rather than from the
            // dialog or tab, and ButtonManager.Create wraps each one as an IButton so Click can be
            // wired the same way.
            btnAddAccessories = ButtonManager.Create(FindControl("btnAddAccessories"));
            CB_Pager = (CallBack) dialogAccessories.FindControl("CB_Pager");
            pager = (ASPNET.WebControls.Pager) CB_Pager.FindControl("pager");

            // Paging or sorting in the dialog grid raises CallBackReBindData, which runs
            // BindAccessoriesProducts again with the current search text, category and pager
            // index.
            grdAccessoriesProducts.CallBackReBindData += new CallBackReBindDataEventHandler(grdAccessoriesProducts_CallBackReBindData);
            CB_AccessoriesProducts.Callback += new CallBack.CallbackEventHandler(CB_AccessoriesProducts_Callback);
            CB_Pager.Callback += new CallBack.CallbackEventHandler(CB_Pager_Callback);
            btnAddAccessories.Click += new EventHandler(btnAddAccessories_Click);
            grdAccessories.RowDeleting += new GridViewDeleteEventHandler(grdAccessories_RowDeleting);

            tabRelates = (TabStripTab) tabs.FindControl("tabRelates");
            grdRelateds = (GridView) tabRelates.FindControl("grdRelateds");

            dialogRelatedProducts = (Dialog) tabRelates.FindControl("dialogRelatedProducts");
            txtRelateProductName = (TextBox) dialogRelatedProducts.FindControl("txtRelateProductName");
            dropRdlatedCategories = (ProductCategoriesDropDownList) dialogRelatedProducts.FindControl("dropRdlatedCategories");

            CB_grdRelatedProducts = (CallBack) dialogRelatedProducts.FindControl("CB_grdRelatedProducts");
            grdRelatedProducts = (ASPNET.WebControls.Grid) CB_grdRelatedProducts.FindControl("grdRelatedProducts");
            btnAddRelateProducts = ButtonManager.Create(FindControl("btnAddRelateProducts"));
            CB_pagerRelatedProducts = (CallBack) dialogRelatedProducts.FindControl("CB_pagerRelatedProducts");
            pagerRelatedProducts = (ASPNET.WebControls.Pager) CB_pagerRelatedProducts.FindControl("pagerRelatedProducts");

            grdRelatedProducts.CallBackReBindData += new CallBackReBindDataEventHandler(grdRelatedProducts_CallBackReBindData);
            CB_grdRelatedProducts.Callback += new CallBack.CallbackEventHandler(CB_grdRelatedProducts_Callback);
            CB_pagerRelatedProducts.Callback += new CallBack.CallbackEventHandler(CB_pagerRelatedProducts_Callback);
            btnAddRelateProducts.Click += new EventHandler(btnAddRelateProducts_Click);
            grdRelateds.RowDeleting += new GridViewDeleteEventHandler(grdRelateds_RowDeleting);

            btnUpdate = ButtonManager.Create(FindControl("btnUpdate"));
            btnBack = ButtonManager.Create(FindControl("btnBack"));

            btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            btnBack.Click += new System.EventHandler(this.btnBack_Click);

            // On postback the form values come back from the posted data and ViewState, so
            // reloading here would overwrite the user's edits.
            if (!Page.IsPostBack)
            {
                HttpRequest request = this.Context.Request;

                // The folder name appends the year and then the month as plain numbers with no
                // padding, so month 3 adds one digit and month 11 adds two. The folder is created
                // up front so the uploader has a place to write.
                string mapPath = request.MapPath(Globals.ApplicationPath + "/" + HiContext.Current.SiteSettings.ImageUrlPrefix + "Album/" + DateTime.Now.Year + DateTime.Now.Month);
                if (!Directory.Exists(mapPath)) Directory.CreateDirectory(mapPath);

                // UploadPath is the same folder as mapPath, written without the application path
                // prefix that MapPath needed.
                uploader.UploadPath = HiContext.Current.SiteSettings.ImageUrlPrefix  + "Album/" + DateTime.Now.Year + DateTime.Now.Month;

                // The lists are bound before LoadProduct so that setting SelectedValue there can
                // find the product's category, type, brand and supplier entries.
                dropCategories.DataBind();
                dropProductTypes.DataBind();

                dropBrandCategories.DataBind();
                dropSuppliers.DataBind();


                ProductInfo product = ProductCatalog.GetProductDetails(productId, true);

                LoadProduct(product);

                // These ViewState lists are seeded from the loaded product, so the add and delete
                // handlers edit them later instead of reading the links from the catalog again.
                SKUs = product.AccessoriesSKUs;
                BindAccessories();
                dropAccessoriesCategories.DataBind();
                // The dialog grids are bound with whatever search text and category the dialogs
                // hold on first load.
                BindAccessoriesProducts();

                RelatedProductIds = product.RelatedProducts;
                BindRelates();
                dropRdlatedCategories.DataBind();
                BindRelatesProducts();
            }
        }

        /// <summary>
        /// The referrer is captured only on the first GET, because on postbacks it would be this
        /// page itself. The ViewState copy lets Back return to the page the editor was opened from.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!Page.IsPostBack)
            {
                Uri urlReferrer = this.Context.Request.UrlReferrer;
                if (urlReferrer != null) { ReferralLink = urlReferrer.ToString(); }
            }
        }

        /// <summary>
        /// When no referrer was recorded, the Back button does nothing.
        /// </summary>
        private void btnBack_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(ReferralLink))
                Page.Response.Redirect(ReferralLink);
        }

        private void uploader_ImageUploaded(string imageUrl)
        {
            ProductCatalog.AddProductImage(productId, imageUrl);
        }

        private void uploader_ImageDeleted(string imageUrl)
        {
            ProductCatalog.DeleteProductImage(productId, imageUrl);
        }

        /// <summary>
        /// The quantity and SKU checks run before any file is touched or the catalog is updated, so
        /// a rejected save leaves images and data unchanged. Each failed check shows a message and
        /// returns.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            ProductInfo product = GetProduct();
            // Rejects a purchase limit lower than the minimum quantity, for example a limit of 2
            // with a minimum of 5. When no limit is entered, QuantityLimit stays null and this
            // check is skipped.
            if (product.QuantityLimit != null && product.QuantityLimit < product.MinQuantity && product.QuantityLimit != null)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductView", "IDS_FormField_AuctionQuantity"), false);
                return;
            }

            // The product code may not contain an ASCII comma, a full-width comma or an
            // apostrophe. GetProduct never leaves SKU empty, so IndexOf always has a string to
            // search.
            if (product.SKU.IndexOf(",") != -1
                || product.SKU.IndexOf("，") != -1
                || product.SKU.IndexOf("'") != -1)
            {
                ShowMsg("商品货号不能添加\"，\"、\",\"、\"'\"特殊符号", false);
                return;
            }

            // With no variant rows, the product gets one SKU that carries the product code and the
            // entered stock, so the SKU collection handed to UpdateProduct is never empty.
            SKUItemCollection skus = tblSkus.GetSKUs();
            if (skus.Count == 0)
            {
                SKUItem skuItem = new SKUItem();
                skuItem.SKU = product.SKU;
                skuItem.Stock = product.Stock;
                skus.Add(skuItem);
            }
            else
            {
                // Variant codes are generated from the product code before ValidateSkus checks
                // them. When the check fails, the code and the generated rows are written back so
                // the user sees what was rejected.
                skus.GenerateSkus(product.SKU);
                if (!skus.ValidateSkus())
                {
                    txtSKU.Text = product.SKU;
                    tblSkus.SetSKUs(skus);
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductView", "IDS_SKU_Same"), false);
                    return;
                }

                Validator<SKUItem> validator = ValidationFactory.CreateValidator<SKUItem>();
                
                // Each variant is first checked for the same forbidden characters as the product
                // code and then run through the validator. All messages for the first failing item
                // are joined into one notice, and the save stops there.
                foreach (SKUItem item in skus)
                {
                    if (item.SKU.IndexOf(",") != -1
                        || item.SKU.IndexOf("，") != -1
                        || item.SKU.IndexOf("'") != -1)
                    {
                        ShowMsg("规格货号不能添加\"，\"、\",\"、\"'\"特殊符号", false);
                        return;
                    }
                    ValidationResults results = validator.Validate(item);

                    if (!results.IsValid)
                    {
                        string exceptionMessage = "";
                        foreach (ValidationResult result in results)
                        {
                            exceptionMessage += Formatter.FormatErrorMessage(result.Message);
                        }

                        ShowMsg(exceptionMessage, false);

                        return;
                    }
                }

                // With variants, product stock is the sum over the SKUs and replaces what was
                // typed in the stock box; variants holding 5, 0 and 10 save a stock of 15.
                product.Stock = skus.GetTotalStock();
            }

            product.SKUs = skus;
            product.Attributes = tblAttributes.GetAttributeValues();
            {
                SiteSettings settings = HiContext.Current.SiteSettings;
                ArrayList fileList = uploader.UploadImages;

                // The focus image is replaced only when the uploader holds images. Files at the
                // current InFocusImageUrl and ThumbnailsUrl paths are deleted, the first uploaded
                // image is copied into this month's Original folder, and a thumbnail with an x_
                // prefix is generated.
                if (fileList != null && fileList.Count > 0)
                {
                    if (File.Exists(this.Context.Request.MapPath(Globals.ApplicationPath + product.InFocusImageUrl)))
                        File.Delete(this.Context.Request.MapPath(Globals.ApplicationPath + product.InFocusImageUrl));

                    if (File.Exists(this.Context.Request.MapPath(Globals.ApplicationPath + product.ThumbnailsUrl)))
                        File.Delete(this.Context.Request.MapPath(Globals.ApplicationPath + product.ThumbnailsUrl));

                    string path = this.Context.Request.MapPath(Globals.ApplicationPath + "/" + settings.ImageUrlPrefix + "Original/" + DateTime.Now.Year + DateTime.Now.Month);
                    if (!Directory.Exists(path)) Directory.CreateDirectory(path);

                    // Only the file name of the first upload is kept, so an upload named a.jpg
                    // becomes the focus image <prefix>Original/<year><month>/a.jpg with the
                    // thumbnail <prefix>Thumbnails/x_a.jpg.
                    product.InFocusImageUrl = settings.ImageUrlPrefix + "Original/" + DateTime.Now.Year + DateTime.Now.Month + "/" + Path.GetFileName((string)fileList[0]);
                    product.ThumbnailsUrl = settings.ImageUrlPrefix + "Thumbnails/x_" + Path.GetFileName(product.InFocusImageUrl);
                    // The copy is skipped when the target already exists or the source is missing,
                    // so saving again with the same first image does not hit File.Copy on an
                    // existing file.
                    if (!File.Exists(this.Context.Request.MapPath(Globals.ApplicationPath + product.InFocusImageUrl)) && File.Exists(this.Context.Request.MapPath(Globals.ApplicationPath + (string)fileList[0])))
                        File.Copy(this.Context.Request.MapPath(Globals.ApplicationPath + (string)fileList[0]), this.Context.Request.MapPath(Globals.ApplicationPath + product.InFocusImageUrl));

                    HiUploader.GenerateThumbnail(product.InFocusImageUrl, product.ThumbnailsUrl);
                } 

                // The returned status selects one message. Only Success reloads the form from the
                // catalog, so the fields then show what was stored.
                ProductActionStatus status = ProductCatalog.UpdateProduct(product);

                switch (status)
                {
                    case ProductActionStatus.AccessoriesRepeat:
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_DuplicateSKU"), false);
                        break;
                    case ProductActionStatus.AttributeError:
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ErrorAttribute"), false);
                        break;
                    case ProductActionStatus.ImageError:
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ErrorImage"), false);
                        break;
                    case ProductActionStatus.RangePriceError:
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ErrorRandPrice"), false);
                        break;
                    case ProductActionStatus.ReleteSaleError:
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ErrorReleteProduct"), false);
                        break;
                    case ProductActionStatus.SKUError:
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ErrorSKUProduct"), false);
                        break;
                    case ProductActionStatus.Success:
                        LoadProduct(ProductCatalog.GetProductDetails(productId, true));
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_UpdateSuccess"), true);

                        // Notifications run only when the saved stock is above zero. Here
                        // product.Stock is the typed value, 100 when the box was left blank, or
                        // the SKU total.
                        if (product.Stock > 0 )
                        {
                            IList<ProductNotifyInfo> productNotify = ProductCatalog.ProductNotifyGet(product.ProductId);
                            // Each notify record supplies its own email, phone, user ID and site
                            // URL. The product link is built for the current host and then moved
                            // to the record's site by replacing the configured SiteUrl text.
                            foreach (ProductNotifyInfo info in productNotify)
                            {
                                if (HiContext.Current.SiteSettings.EmailEnabled)
                                {
                                    // The current user's Email and CellPhone are set to each
                                    // recipient's values before the message is sent.
                                    User siteUser = HiContext.Current.User;
                                    siteUser.Email = info.Email;
                                    siteUser.CellPhone = info.CellPhone;

                                    string productNotifyUrl = Globals.HostPath(HiContext.Current.Context.Request.Url) + Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", new object[] { product.ProductId });
                                    productNotifyUrl = productNotifyUrl.Replace(HiContext.Current.SiteSettings.SiteUrl, info.SiteUrl);

                                    Messenger.ProductNotifyMessages(info.Email, info.CellPhone, info.UserId, product.ProductName, product.ShortDescription , productNotifyUrl);
                                }
                            }
                            // The notify records for the product are deleted after the loop, even
                            // when EmailEnabled is false and no message was sent.
                            ProductCatalog.DeleteProductNotify(product.ProductId);
                        }
            
                        break;
                    default:
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_UnknowError"), false);
                        break;
                }
               
            }
            
        }

        /// <summary>
        /// Builds a new ProductInfo from the form alone; images, SKUs and attributes are added
        /// later by btnUpdate_Click. Text fields are trimmed and HTML-encoded to match the decoding
        /// in LoadProduct, except the rich-text Description, which is stored as the editor returns
        /// it.
        /// </summary>
        private ProductInfo GetProduct()
        {
            ProductInfo product = new ProductInfo();
            product.ProductId = this.productId;

            // .Value is read directly from the category selection, so a category must be selected.
            // Type, brand and supplier selections are passed through as they are.
            product.CategoryId = dropCategories.SelectedValue.Value;
            product.TypeId = dropProductTypes.SelectedValue;

            product.DisplaySequence = Globals.SafeInt(txtDisplaySequence.Text.Trim(), 0);
            product.ProductName = Globals.HtmlEncode(txtProductName.Text.Trim());

            // The code is upper-cased before encoding, so "ab-1" is stored as "AB-1".
            product.SKU = Globals.HtmlEncode(txtSKU.Text.ToUpper().Trim());
            // A blank code is replaced by the day, hour and minute with no padding, followed by a
            // random number from 0 to 99. For example, day 5, hour 9, minute 30 and random 7 give
            // "59307".
            if (string.IsNullOrEmpty(product.SKU))
            {
                Random r = new Random();
                product.SKU = string.Format("{0}{1}{2}{3}", DateTime.Now.Day, DateTime.Now.Hour, DateTime.Now.Minute, r.Next(100));
            }

            product.BrandId = dropBrandCategories.SelectedValue;
            product.SupplierId = dropSuppliers.SelectedValue;
            product.Unit = Globals.HtmlEncode(txtUnit.Text.Trim());
            // Optional numeric fields are assigned only when non-blank, so a blank leaves the
            // ProductInfo default. Text that does not parse falls back to 0 through SafeInt or
            // SafeDecimal.
            if (!string.IsNullOrEmpty(txtWeight.Text.Trim()))
                product.Weight = Globals.SafeInt(txtWeight.Text.Trim(), 0);

            product.Upselling = radlPublishOptions.SelectedValue;
            product.Latest = chklSaleOptions.DisplayLatest;
            product.Hotsale = chklSaleOptions.DisplayHotsale;
            product.Recommended = chklSaleOptions.DisplayRecommended;
            product.SpecialOffer = chklSaleOptions.DisplaySpecialOffer;


            if (!string.IsNullOrEmpty(txtCostPrice.Text.Trim()))
                product.CostPrice = Globals.SafeDecimal(txtCostPrice.Text.Trim(), 0);

            if (!string.IsNullOrEmpty(txtMarketPrice.Text.Trim()))
                product.MarketPrice = Globals.SafeDecimal(txtMarketPrice.Text.Trim(), 0);

            if (!string.IsNullOrEmpty(txtSalePrice.Text.Trim()))
                product.SalePrice = Globals.SafeDecimal(txtSalePrice.Text.Trim(), 0);

            // A blank stock defaults to 100, while non-numeric text becomes 0.
            if (!string.IsNullOrEmpty(txtStock.Text.Trim()))
                product.Stock = Globals.SafeInt(txtStock.Text.Trim(), 0);
            else
                product.Stock = 100;

            if (!string.IsNullOrEmpty(txtQuantityLimit.Text.Trim()))
                product.QuantityLimit = Globals.SafeInt(txtQuantityLimit.Text.Trim(), 0);

            // A non-numeric minimum quantity falls back to 1 instead of 0.
            if (!string.IsNullOrEmpty(txtMinQuantity.Text.Trim()))
                product.MinQuantity = Globals.SafeInt(txtMinQuantity.Text.Trim(), 1);

            product.ShortDescription = Globals.HtmlEncode(txtDescription.Text.Trim());
            product.Description = fckLongDescription.Text;

            product.Title = Globals.HtmlEncode(txtTitle.Text.Trim());
            product.Meta_Description = Globals.HtmlEncode(txtMetaDescription.Text.Trim());
            product.Meta_Keywords = Globals.HtmlEncode(txtMetaKeywords.Text.Trim());

            product.AddedDate = DateTime.Now;

            return product;
        }

        /// <summary>
        /// Each callback handler lets the control process the callback arguments and then render
        /// itself into e.Output, which becomes the callback response.
        /// </summary>
        private void cbAttributes_Callback(object sender, CallBackEventArgs e)
        {
            tblAttributes.CallBackTrigger((CallBack)sender, e);
            tblAttributes.RenderControl(e.Output);
        }

        private void cbSkus_Callback(object sender, CallBackEventArgs e)
        {
            tblSkus.CallBackTrigger((CallBack)sender, e);
            tblSkus.RenderControl(e.Output);
        }

        private void cbUpload_Callback(object sender, CallBackEventArgs e)
        {
            uploader.CallBackTrigger((CallBack)sender, e);
            uploader.RenderControl(e.Output);
        }

        /// <summary>
        /// Fills the form from a ProductInfo. When a nullable value (weight, cost or market price,
        /// quantity limit) is null, its box is left as it was, so after a save a previously typed
        /// value stays visible. Prices show two decimals, so 12.5 appears as "12.50".
        /// </summary>
        private void LoadProduct(ProductInfo product)
        {
            dropCategories.SelectedValue = product.CategoryId;
            dropProductTypes.SelectedValue = product.TypeId;

            txtDisplaySequence.Text = product.DisplaySequence.ToString();
            txtProductName.Text = Globals.HtmlDecode(product.ProductName);
            txtSKU.Text = Globals.HtmlDecode(product.SKU);

            dropBrandCategories.SelectedValue = product.BrandId;
            dropSuppliers.SelectedValue = product.SupplierId;
            txtUnit.Text = Globals.HtmlDecode(product.Unit);
            if (product.Weight != null)
                txtWeight.Text = product.Weight.Value.ToString();

            radlPublishOptions.SelectedValue = product.Upselling;
            chklSaleOptions.DisplayLatest = product.Latest;
            chklSaleOptions.DisplayHotsale = product.Hotsale;
            chklSaleOptions.DisplayRecommended = product.Recommended;
            chklSaleOptions.DisplaySpecialOffer = product.SpecialOffer;

            if (product.CostPrice != null) txtCostPrice.Text = product.CostPrice.Value.ToString("F2");
            if (product.MarketPrice != null) txtMarketPrice.Text = product.MarketPrice.Value.ToString("F2");
            txtSalePrice.Text = product.SalePrice.ToString("F2");
            txtStock.Text = product.Stock.ToString();
            if (product.QuantityLimit != null) txtQuantityLimit.Text = product.QuantityLimit.Value.ToString();
            txtMinQuantity.Text = product.MinQuantity.ToString();

            txtDescription.Text = Globals.HtmlDecode(product.ShortDescription);
            fckLongDescription.Text = product.Description;

            txtTitle.Text = Globals.HtmlDecode(product.Title);
            txtMetaDescription.Text = Globals.HtmlDecode(product.Meta_Description);
            txtMetaKeywords.Text = Globals.HtmlDecode(product.Meta_Keywords);

            // Attribute values are set before the type's attribute list is bound, and that binding
            // happens only when a product type is selected.
            tblSkus.SetSKUs(product.SKUs);
            tblAttributes.SetAttributeValues(product.Attributes);

            if (dropProductTypes.SelectedValue != null)
                tblAttributes.BindAttributes(Lanvoza.Commodities.Components.ProductTypes.GetAttributes(dropProductTypes.SelectedValue.Value));

            // The uploader shows the product's first image; with no images, CurrentDisplayUrl
            // keeps its previous value.
            uploader.UploadImages = product.Images;
            if (product.Images.Count > 0)
                uploader.CurrentDisplayUrl = (string)product.Images[0];
        }

        #region Accessories

        private void grdAccessoriesProducts_CallBackReBindData(object sender, CallBackReBindEventArgs e)
        {
            BindAccessoriesProducts();
            grdAccessoriesProducts.RenderControl(e.Output);
        }

        private void CB_AccessoriesProducts_Callback(object sender, CallBackEventArgs e)
        {
            grdAccessoriesProducts.CallBackTrigger((CallBack)sender, e);
        }

        private void CB_Pager_Callback(object sender, CallBackEventArgs e)
        {
            // This callback only re-renders the pager; its PageIndex reaches the grid the next
            // time BindAccessoriesProducts runs.
            pager.RenderControl(e.Output);
        }

        /// <summary>
        /// Adds each checked search row whose SKU is not listed yet, rebinds the listing, then
        /// passes every listed accessory, not only the new ones, to AddProductAccessories.
        /// BindAccessories must run first, because GetProductAccessories reads the freshly bound
        /// grid rows.
        /// </summary>
        private void btnAddAccessories_Click(object sender, EventArgs e)
        {
            IList<string> accessoriesSKUs = SKUs;

            foreach (GridViewRow row in grdAccessoriesProducts.Rows)
            {
                CheckBox checkboxCol = (CheckBox) row.FindControl("checkboxCol");
                if (checkboxCol.Checked && !accessoriesSKUs.Contains((string) grdAccessoriesProducts.CallBackDataKeys[row.RowIndex]))
                {
                    accessoriesSKUs.Add((string) grdAccessoriesProducts.CallBackDataKeys[row.RowIndex]);
                }
            }
            SKUs = accessoriesSKUs;
            BindAccessories();
            // 添加商品成功反馈时插入关联商品
            ProductCatalog.AddProductAccessories(productId, GetProductAccessories());

        }

        /// <summary>
        /// When nothing is stored, the getter returns a new empty list without saving it, so
        /// changes to that list survive only if they are assigned back through the setter, as
        /// btnAddAccessories_Click does.
        /// </summary>
        public IList<string> SKUs
        {
            get
            {
                if (ViewState["SKUs"] == null) return new List<string>();
                else return (IList<string>) ViewState["SKUs"];
            }
            set
            {
                ViewState["SKUs"] = value;
            }
        }

        /// <summary>
        /// Builds one entry per listed row, taking the SKU from the grid's DataKeys and the product
        /// ID parsed from the row label, or 0 if the label is not numeric.
        /// </summary>
        private IList<ProductAccessoriesInfo> GetProductAccessories()
        {
            IList<ProductAccessoriesInfo> productAccessoriesInfo = new List<ProductAccessoriesInfo>();
            foreach (GridViewRow row in grdAccessories.Rows)
            {
                Label lblAccessoriesProductId = (row.FindControl("lblAccessoriesProductId") as Label);
                ProductAccessoriesInfo info = new ProductAccessoriesInfo();
                info.ProductAccessoriesSKU = (string) grdAccessories.DataKeys[row.RowIndex].Value;
                info.ProductAccessoriesId = Globals.SafeInt(lblAccessoriesProductId.Text, 0);
                productAccessoriesInfo.Add(info);
            }
            return productAccessoriesInfo;
        }

        /// <summary>
        /// Remove changes the list stored in ViewState in place, because the getter returns that
        /// same instance. The catalog link is deleted at once and the grid is rebound from the
        /// remaining SKUs.
        /// </summary>
        private void grdAccessories_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            string removesku = (string)grdAccessories.DataKeys[e.RowIndex].Value;
            SKUs.Remove(removesku);

            // 删除关联关系记录
            ProductCatalog.DeleteProductAccessory(productId, removesku);

            

            BindAccessories();
        }

        /// <summary>
        /// Searches with the dialog's keywords and category, 8 rows per page at the pager's index,
        /// and asks for a total count. The grid and pager then receive the same total, page size
        /// and index so they stay in step.
        /// </summary>
        private void BindAccessoriesProducts()
        {
            ProductQuery query = new ProductQuery();
            query.Keywords = txtSearchText.Text.Trim();
            query.CategoryId = dropAccessoriesCategories.SelectedValue;
            query.Page.PageSize = 8;
            query.Page.PageIndex = pager.PageIndex;
            query.Page.IsCount = true;
            query.Page.SortBy = grdAccessoriesProducts.SortOrderBy;
            query.Page.SortOrder = grdAccessoriesProducts.SortOrder;

            DbQueryResult dbQueryResult = ProductCatalog.GetProductSkus(query);
            grdAccessoriesProducts.DataSource = dbQueryResult.Data;
            grdAccessoriesProducts.DataBind();

            pager.TotalRecords = grdAccessoriesProducts.TotalRecords = dbQueryResult.TotalRecords;
            pager.PageSize = grdAccessoriesProducts.PageSize = 8;
            pager.PageIndex = grdAccessoriesProducts.PageIndex;

            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        /// <summary>
        /// Rebinds the listing from the ViewState SKU list, not from the links stored in the
        /// catalog.
        /// </summary>
        private void BindAccessories()
        {
            grdAccessories.DataSource = ProductCatalog.GetProducts(SKUs);
            grdAccessories.DataBind();
        }

        #endregion

        #region Relates

        private void grdRelatedProducts_CallBackReBindData(object sender, CallBackReBindEventArgs e)
        {
            BindRelatesProducts();
            grdRelatedProducts.RenderControl(e.Output);
        }

        private void CB_grdRelatedProducts_Callback(object sender, CallBackEventArgs e)
        {
            grdRelatedProducts.CallBackTrigger((CallBack)sender, e);
        }

        private void CB_pagerRelatedProducts_Callback(object sender, CallBackEventArgs e)
        {
            pagerRelatedProducts.RenderControl(e.Output);
        }

        /// <summary>
        /// Keeps two lists: the full ViewState list, which skips duplicates, and the IDs checked
        /// now, all of which go to AddRelatedProduct even if already related. With 4 and 7 already
        /// related and 7 and 9 checked, the ViewState list becomes 4, 7, 9 and AddRelatedProduct
        /// receives 7 and 9.
        /// </summary>
        private void btnAddRelateProducts_Click(object sender, EventArgs e)
        {
            //  1 全部相关产品 2 此次添加产品
            IList<int> products = RelatedProductIds;
            IList<int> addproducts = new List<int>();
            foreach (GridViewRow row in grdRelatedProducts.Rows)
            {
                CheckBox checkboxCol = (CheckBox) row.FindControl("checkboxCol");
                if (checkboxCol.Checked)
                {
                    if (!products.Contains((int) grdRelatedProducts.CallBackDataKeys[row.RowIndex]))
                    {
                        products.Add((int) grdRelatedProducts.CallBackDataKeys[row.RowIndex]);
                    }
                    // ADD 添加产品加入
                    addproducts.Add((int) grdRelatedProducts.CallBackDataKeys[row.RowIndex]);
                }
            }
            RelatedProductIds = products;
            // 添加相关产品成功反馈
            ProductCatalog.AddRelatedProduct(productId, addproducts);

            BindRelates();
        }

        /// <summary>
        /// Uses the same ViewState pattern as SKUs: when nothing is stored, an unsaved empty list
        /// is returned, so the add handler assigns its list back.
        /// </summary>
        public IList<int> RelatedProductIds
        {
            get
            {
                if (ViewState["RelatedProductIds"] == null) return new List<int>();
                else return (IList<int>) ViewState["RelatedProductIds"];
            }
            set
            {
                ViewState["RelatedProductIds"] = value;
            }
        }

        /// <summary>
        /// Works like the accessory delete, but keyed by the integer product ID from DataKeys.
        /// </summary>
        private void grdRelateds_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int relateProductId = (int) grdRelateds.DataKeys[e.RowIndex].Value;
            RelatedProductIds.Remove(relateProductId);

            // 删除关联关系记录
            ProductCatalog.DeleteRelatedProduct(productId, relateProductId);

            BindRelates();
        }

        /// <summary>
        /// Uses the same paging scheme as BindAccessoriesProducts, but queries products through
        /// GetProducts instead of product SKUs.
        /// </summary>
        private void BindRelatesProducts()
        {
            ProductQuery query = new ProductQuery();
            query.Keywords = txtRelateProductName.Text.Trim();
            query.CategoryId = dropRdlatedCategories.SelectedValue;
            query.Page.PageSize = 8;
            query.Page.PageIndex = pagerRelatedProducts.PageIndex;
            query.Page.IsCount = true;
            query.Page.SortBy = grdRelatedProducts.SortOrderBy;
            query.Page.SortOrder = grdRelatedProducts.SortOrder;

            DbQueryResult dbQueryResult = ProductCatalog.GetProducts(query);
            grdRelatedProducts.DataSource = dbQueryResult.Data;
            grdRelatedProducts.DataBind();

            pagerRelatedProducts.TotalRecords = grdRelatedProducts.TotalRecords = dbQueryResult.TotalRecords;
            pagerRelatedProducts.PageSize = grdRelatedProducts.PageSize = 8;
            pagerRelatedProducts.PageIndex = grdRelatedProducts.PageIndex;

            CheckBoxColumn.RegisterClientCheckEvents(Page, Page.Form.ClientID);
        }

        private void BindRelates()
        {
            grdRelateds.DataSource = ProductCatalog.GetProducts(RelatedProductIds);
            grdRelateds.DataBind();
        }

        /// <summary>
        /// Returns null when no template exists for emailType. Otherwise it sets the subject to the
        /// product name, formats the body, sets the sender from the admin address, adds recipient
        /// headers through PopulateHeaders and returns the template as the message.
        /// </summary>
        private MailMessage ProductNotify(string emailType, string emailTo, string siteUrl, ProductInfo product)
        {

            EmailTemplate template = Lanvoza.Messages.Emails.GetEmailTemplet(emailType);
            if (template == null)
                return null;
            template.Subject = product.ProductName;
            template.Body = ProductNotifyEmailFormatter(template.Body, product, siteUrl);
            template.From = new System.Net.Mail.MailAddress(HiContext.Current.SiteSettings.AdminEmailAddress);
            EmailQueueProvider.PopulateHeaders(template, emailTo, null, null, true);
            return template;
        }

        /// <summary>
        /// An empty template body is replaced by the short description. Otherwise the
        /// $ProductName$, $ProductUrl$, $Description$ and $SiteName$ placeholders are filled, with
        /// the product URL built as in btnUpdate_Click and moved to the given siteUrl.
        /// </summary>
        private string ProductNotifyEmailFormatter(string stringToFoormatter, ProductInfo product, string siteUrl)
        {
            if (string.IsNullOrEmpty(stringToFoormatter))
            {
                return product.ShortDescription;
            }
            string productUrl = Globals.HostPath(HiContext.Current.Context.Request.Url) + Globals.GetSiteUrls().UrlData.FormatUrl("productDetails", new object[] { product.ProductId });
            productUrl = productUrl.Replace(HiContext.Current.SiteSettings.SiteUrl, siteUrl);

            stringToFoormatter = stringToFoormatter.Replace("$ProductName$", product.ProductName);
            stringToFoormatter = stringToFoormatter.Replace("$ProductUrl$", productUrl);
            stringToFoormatter = stringToFoormatter.Replace("$Description$", product.ShortDescription);
            stringToFoormatter = stringToFoormatter.Replace("$SiteName$", HiContext.Current.SiteSettings.SiteName);
            return stringToFoormatter;
        }
        #endregion

        /// <summary>
        /// Set from the referrer on the first GET; it is null when the browser sent no referrer.
        /// </summary>
        protected string ReferralLink
        {
            get { return ViewState["ReferralLink"] as string; }
            set { ViewState["ReferralLink"] = value; }
        }
    }
}
