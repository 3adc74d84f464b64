/*
 * Renders and drives an admin page for editing one product, chosen by the "productId" query-string
 * value, across several tabs: core product details, options, extra images, related products and
 * package items. AttachChildControls runs on every request; it finds the skin's controls, wires
 * their events, reloads the product and, only on the first GET, fills every tab. Each click
 * handler then works against the product field loaded in that request, calls one ProductCatalog
 * operation, shows a message through ShowMsg and rebinds only the tab it changed. Group-buy
 * products pass the same upselling and existing-purchase gate before the page loads and before
 * details or options are saved.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// Children are parsed as properties, and all visible markup comes from an external skin that
    /// AttachChildControls searches by control ID.
    /// </summary>
    [ParseChildren(true)]
    public class EditProductForm : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// The product being edited, reloaded from ProductCatalog on every request in
        /// AttachChildControls, so postback handlers see stored values rather than view state. It
        /// stays null on a postback for an unknown id, and several handlers read it without a
        /// check.
        /// </summary>
        private ProductInfo product;
        /// <summary>
        /// Holds the editable product fields; it validates them per auction type and copies them
        /// back into the product on save.
        /// </summary>
        private ProductFormView productForm;
        /// <summary>
        /// Package tab wrapper, shown only for package products; LoadProduct tolerates its absence
        /// from the skin.
        /// </summary>
        private HtmlGenericControl tabPackageSales;
        private HtmlGenericControl tabProductTemplate;

        /// <summary>
        /// Save and return buttons are wrapped by ButtonManager.Create, so the skin may supply any
        /// button type it supports.
        /// </summary>
        private IButton btnSave;
        private IButton btnReturn;

        /// <summary>
        /// Package tab controls: picking a category refills the product list, and the add button
        /// appends the chosen product to the package.
        /// </summary>
        private ProductCategoriesDropDownList dropPackageCategories;
        private ProductDropDownList dropPackageProducts;
        private IButton btnPackageAdd;
        private GridView grdPackageProducts;
        private ProductOptionsView productOptions;
        private IButton btnSaveOptions;

        /// <summary>
        /// Images tab controls: the repeater shows stored images, and the drop-down, upload and
        /// description feed a new image record.
        /// </summary>
        private Repeater rptImagesTypes;
        private ProductImageTypeDropDownList dropImageTypes;
        private FileUpload fileUpload;
        private TextBox txtDescription;
        private IButton btnSaveImage;

        /// <summary>
        /// Related-products tab controls: picking a category refills the product list, and the
        /// related type chosen supplies the display sequence.
        /// </summary>
        private RelatedProductTypeDropDownList dropRelatedTypes;
        private ProductCategoriesDropDownList dropCategories;
        private ProductDropDownList dropProducts;
        private DataList dlstRelatedTypes;
        private Repeater rptRelatedTypes;
        private IButton btnAddRelate;

        /// <summary>
        /// Picks the skin before base initialisation, which presumably loads it, so the control IDs
        /// exist when AttachChildControls runs.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            // With no SkinName set, the shared product-form skin is used; otherwise SkinName is
            // taken as the skin file path.
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/Edit/Skin-CommonProductForm.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// Runs on every request and must stay in this order: find controls, wire events, load the
        /// product, then on the first GET bind every tab. Wiring again on each postback is what
        /// lets ASP.NET raise the click and change events of that postback.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.productForm = (ProductFormView)this.FindControl("productForm");
            this.tabPackageSales = (HtmlGenericControl)this.FindControl("tabPackageSales");
            this.tabProductTemplate = (HtmlGenericControl)this.FindControl("tabProductTemplate");

            this.btnSave = ButtonManager.Create(this.FindControl("btnSave"));
            this.btnReturn = ButtonManager.Create(this.FindControl("btnReturn"));

            this.grdPackageProducts = (GridView)this.FindControl("grdPackageProducts");
            this.btnPackageAdd = ButtonManager.Create(this.FindControl("btnPackageAdd"));
            this.dropPackageProducts = (ProductDropDownList)this.FindControl("dropPackageProducts");
            this.dropPackageCategories = (ProductCategoriesDropDownList)this.FindControl("dropPackageCategories");

            this.productOptions = (ProductOptionsView)this.FindControl("productOptions");
            this.btnSaveOptions = ButtonManager.Create(this.FindControl("btnSaveOptions"));

            this.txtDescription = (TextBox)this.FindControl("txtDescription");
            this.fileUpload = (FileUpload)this.FindControl("fileUpload");
            this.dropImageTypes = (ProductImageTypeDropDownList)this.FindControl("dropImageTypes");
            this.rptImagesTypes = (Repeater)this.FindControl("rptImagesTypes");
            this.btnSaveImage = ButtonManager.Create(this.FindControl("btnSaveImage"));


            this.dropRelatedTypes = (RelatedProductTypeDropDownList)this.FindControl("dropRelatedTypes");
            this.dropCategories = (ProductCategoriesDropDownList)this.FindControl("dropCategories");
            this.dropProducts = (ProductDropDownList)this.FindControl("dropProducts");
            this.dlstRelatedTypes = (DataList)this.FindControl("dlstRelatedTypes");
            this.rptRelatedTypes = (Repeater)this.FindControl("rptRelatedTypes");
            this.btnAddRelate = ButtonManager.Create(this.FindControl("btnAddRelate"));

            this.productForm.RequestEditCategory += new EditCategoryEventHandler(productForm_RequestEditCategory);
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            this.btnSaveOptions.Click += new EventHandler(this.btnSaveOptions_Click);
            this.btnSaveImage.Click += new EventHandler(btnSaveImage_Click);
            this.rptImagesTypes.ItemCreated += new RepeaterItemEventHandler(rptImagesTypes_ItemCreated);
            this.rptRelatedTypes.ItemCreated += new RepeaterItemEventHandler(rptRelatedTypes_ItemCreated);
            this.dropCategories.SelectedIndexChanged += new EventHandler(dropCategories_SelectedIndexChanged);
            this.btnAddRelate.Click += new EventHandler(btnAddRelate_Click);
            this.dropPackageCategories.SelectedIndexChanged += new EventHandler(this.dropPackageCategories_SelectedIndexChanged);
            this.grdPackageProducts.RowDeleting += new GridViewDeleteEventHandler(this.grdPackageProducts_RowDeleting);
            this.btnPackageAdd.Click += new EventHandler(btnPackageAdd_Click);
            this.btnReturn.Click += new EventHandler(btnReturn_Click);

            // A missing or non-numeric productId becomes 0. The product is always fetched here so
            // that postback handlers have it.
            int productId = Globals.SafeInt(this.Page.Request.QueryString["productId"], 0);
            this.product = ProductCatalog.GetProductDetails(productId, false);
            // Both category lists post back on change, so their handlers can refill the matching
            // product lists right away.
            this.dropCategories.AutoPostBack = true;
            this.dropPackageCategories.AutoPostBack = true;

            if (!Page.IsPostBack)
            {
                // A bad id fails only on the first GET; on a postback product stays null, and each
                // handler deals with that itself.
                if (product == null)
                {
                    throw new ResourceNotFoundException(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ProductNotFound"),  productId ));
                }

                // A group-buy product is editable only when Upselling is true and it has no group
                // purchases. Otherwise the page shows a message and returns before any tab is
                // loaded, leaving the form unfilled.
                if (product.AuctionType == AuctionType.Groupby)
                {
                    if (product.Upselling)
                    {
                        if (ProductCatalog.GetGroupPurchaseQuantity(productId) > 0)
                        {
                            ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ProductHaveGroupPurchase"), false);
                            return;
                        }
                    }
                    else
                    {
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_GroupProductUpSelling"), false);
                        return;
                    }
                }

                // LoadProduct runs first because it replaces the product field with the fuller
                // copy, fetched with true, that the later loaders use.
                LoadProduct();
                this.LoadProductOptions();
                this.LoadImages();
                this.dropImageTypes.DataBind();
                this.LoadRelatedProducts();
                this.dropRelatedTypes.DataBind();
                this.LoadPackageProducts();
                this.dropCategories.DataBind();
                this.dropPackageCategories.DataBind();
            }

        }

        /// <summary>
        /// Sends the user to the on-sale list when the product is missing or upselling, else to the
        /// in-stock list. Response.Redirect(url) ends the response, so only the first matching
        /// redirect takes effect.
        /// </summary>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            if (this.product == null)
            {
                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ProductOnSales"));
            }
            if(this.product.Upselling)
            {
                HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ProductOnSales"));
            }
            HttpContext.Current.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_ProductInStock"));
        }

        /// <summary>
        /// Limits the package product list to the selected category and rebinds it.
        /// dropCategories_SelectedIndexChanged does the same for the related-products tab.
        /// </summary>
        private void dropPackageCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.dropPackageProducts.CategoryId = this.dropPackageCategories.SelectedValue;
            this.dropPackageProducts.DataBind();
        }

        /// <summary>
        /// Adds the chosen product to this product's package with quantity 1. It rejects no
        /// selection, the product itself, and any product already in the package, in that order.
        /// </summary>
        private void btnPackageAdd_Click(object sender, EventArgs e)
        {
            if (!dropPackageProducts.SelectedValue.HasValue)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ProductRequired"), false);
                return;
            }

            if (dropPackageProducts.SelectedValue.Value == this.product.ProductId)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_InvalidPackageItem"), false);
                return;
            }

            // Duplicates are found by scanning the stored package list; e.g. with package items 12
            // and 15, selecting 15 stops here with the already-exists message.
            IList<ProductInfo> productList = ProductCatalog.GetPackageProducts(this.product.ProductId);

            bool isExitis = false;
            foreach (ProductInfo productInfo in productList)
            {
                if (dropPackageProducts.SelectedValue.Value == productInfo.ProductId)
                {
                    isExitis = true;
                    break;
                }
            }

            if (isExitis)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_PackageItemExitis"), false);
                return;
            }

            // On success only the package grid is rebound, so the other tabs keep what they last
            // showed.
            if (ProductCatalog.AddItemToPackageProduct(this.product.ProductId, new PackageSalesItemInfo(this.dropPackageProducts.SelectedValue.Value, 1)))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_AddPackageItemSuccess"), true);
                this.LoadPackageProducts();
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_AddPackageItemUnknowError"), false, true);
            }
        }

        /// <summary>
        /// The grid's data key for the clicked row is taken as the item's product id, so the skin
        /// must set DataKeyNames on grdPackageProducts to an int field.
        /// </summary>
        private void grdPackageProducts_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            int productId = (int)this.grdPackageProducts.DataKeys[e.RowIndex].Value;

            if (ProductCatalog.RemoveItemFromPackageProduct(this.product.ProductId, productId))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_DeletePackageItemSuccess"), true);
                this.LoadPackageProducts();
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_DeletePackageItemUnknowError"), false, true);
            }
        }
        

        /// <summary>
        /// Redirects to the category/template editor for the same productId; the true argument ends
        /// the response at once.
        /// </summary>
        private void productForm_RequestEditCategory(object sender, EventArgs e)
        {
            this.Page.Response.Redirect(Globals.GetSiteUrls().UrlData.FormatUrl("admin_EditProductTemplet", new object[] { this.Page.Request.QueryString["productId"] }), true);
        }

        /// <summary>
        /// Asks productForm to validate its fields for the given auction type, and turns each
        /// failure status into its own message. Any status not listed, Success included, returns
        /// true and lets the save go on.
        /// </summary>
        private bool CheckStatus(AuctionType auctionType)
        {
            switch (this.productForm.Valid(auctionType))
            {
                case ProductActionStatus.ProductNameRequired:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_CheckProductNameRequired"), false);
                    return false;

                case ProductActionStatus.SalePriceRequired:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_CheckSalePriceRequired"), false);
                    return false;

                case ProductActionStatus.QuantityRequired:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_CheckQuantityRequired"), false);
                    return false;

                case ProductActionStatus.InvalidQuantity:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_CheckInvalidQuantity"), false);
                    return false;

                case ProductActionStatus.InvalidStock:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_CheckInvalidStock"), false);
                    return false;

                case ProductActionStatus.OriginalPriceRequired:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_CheckOriginalPriceRequired"), false);
                    return false;

                case ProductActionStatus.StartTimeRequired:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_CheckStartTimeRequired"), false);
                    return false;

                case ProductActionStatus.ClosingTimeRequired:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_CheckClosingTimeRequired"), false);
                    return false;

                case ProductActionStatus.InvalidTime:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_CheckInvalidTime"), false);
                    return false;

                case ProductActionStatus.UnknowError:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_CheckUnknowError"), false);
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the detail form: validate, copy the form into the product, add attributes, upload
        /// a new main image if given, check the group-buy gate, call UpdateProduct, and delete the
        /// replaced images only after it succeeds.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            ProductActionStatus result;

            // On a postback for an unknown id product is null, and the error reports id 0 rather
            // than the requested one.
            if (this.product == null)
            {
                throw new ResourceNotFoundException(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ProductNotFound"), new object[] { 0 }));
            }

            // CheckStatus runs only when page validators have passed, so a validation failure
            // shows no CheckStatus message.
            if (this.Page.IsValid && CheckStatus(this.product.AuctionType))
            {
                this.productForm.FillProduct(this.product);
                if (this.product.AuctionType == AuctionType.Groupby)
                {
                    // Group-buy products also keep the form quantity in GroupQuantity; Quantity
                    // must have a value here.
                    this.product.GroupQuantity = new int?(this.productForm.Quantity.Value);
                }

                // Each attribute id and value pair in the form is added to product.Attributes,
                // which LoadProduct clears after filling the form.
                if (this.productForm.AttributeValues != null)
                {
                    foreach (int attributeId in this.productForm.AttributeValues.Keys)
                    {
                        this.product.Attributes.Add(new AttributeValueInfo(this.product.ProductId, attributeId, this.productForm.AttributeValues[attributeId]));
                    }
                }
                // Keeps the old URLs and uploads a 300x300 thumbnail and the full image. The old
                // files are deleted only after UpdateProduct succeeds. If either upload throws, the
                // catch returns before UpdateProduct and the stored record still points at the old
                // images.
                string oldThumbnailsUrl = null;
                string oldInFocusImageUrl = null;
                if (this.productForm.ImageUpload.HasFile)
                {
                    try
                    {
                        oldThumbnailsUrl = this.product.ThumbnailsUrl;
                        oldInFocusImageUrl = this.product.InFocusImageUrl;
                        this.product.ThumbnailsUrl = HiUploader.UploadImage(productForm.ImageUpload.PostedFile, 300, 300);
                        this.product.InFocusImageUrl = HiUploader.UploadImage(productForm.ImageUpload.PostedFile);
                        // The upload stream is closed and disposed only after both copies have
                        // been written from it.
                        this.productForm.ImageUpload.PostedFile.InputStream.Close();
                        this.productForm.ImageUpload.PostedFile.InputStream.Dispose();
                    }
                    catch
                    {
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_UploadImage"), false);
                        return;
                    }
                }

                // The same group-buy gate as on page load, checked again against current stored
                // data before anything is written.
                if (this.product.AuctionType == AuctionType.Groupby)
                {
                    if (this.product.Upselling)
                    {
                        if (ProductCatalog.GetGroupPurchaseQuantity(this.product.ProductId) > 0)
                        {
                            ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ProductHaveGroupPurchase"), false);
                            return;
                        }
                    }
                    else
                    {
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_GroupProductUpSelling"), false);
                        return;
                    }
                }

                result = ProductCatalog.UpdateProduct(this.product);

                // Old image URLs are set only when a file was uploaded, so deletion is guarded by
                // the same HasFile check.
                if (result == ProductActionStatus.Success && this.productForm.ImageUpload.HasFile)
                {
                    HiUploader.DeleteImage(oldThumbnailsUrl);
                    HiUploader.DeleteImage(oldInFocusImageUrl);
                }
                this.DisplayStatus(result);
            }
        }

        /// <summary>
        /// Saves the selected option values through UpdateProductOptions after the group-buy gate.
        /// It then reloads the options tab whatever the result, so it shows what is stored.
        /// </summary>
        private void btnSaveOptions_Click(object sender, EventArgs e)
        {
            if (this.product.AuctionType == AuctionType.Groupby)
            {
                if (this.product.Upselling)
                {
                    if (ProductCatalog.GetGroupPurchaseQuantity(this.product.ProductId) > 0)
                    {
                        ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ProductHaveGroupPurchase"), false);
                        return;
                    }
                }
                else
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_GroupProductUpSelling"), false);
                    return;
                }
            }

            ProductActionStatus result = ProductCatalog.UpdateProductOptions(this.product, this.productOptions.SelectedItems);
            this.OptionDisplayStatus(result);
            this.LoadProductOptions();
        }

        /// <summary>
        /// Uploads one extra image and stores it with the chosen image type as its display
        /// sequence, or 0 when none is selected. The new image record gets id 0 and the trimmed
        /// description.
        /// </summary>
        void btnSaveImage_Click(object sender, EventArgs e)
        {
            if (!this.fileUpload.HasFile)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ImageUrlRequired"), false);
                return;
            }
            int displaysequence = dropImageTypes.SelectedValue.HasValue ? dropImageTypes.SelectedValue.Value : 0;
            string url = HiUploader.UploadImage(this.fileUpload.PostedFile);
            if (ProductCatalog.AddImageToProduct(this.product.ProductId, new ProductImageInfo(0, this.product.ProductId, displaysequence, txtDescription.Text.Trim(), url)))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_AddImageSuccess"), true);
                // The description box is cleared only on success, so a failed add keeps the
                // entered text.
                this.txtDescription.Text = string.Empty;
                this.LoadImages();
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_AddImageUnknowError"), false, true);
            }
        }

        /// <summary>
        /// Adds a relation from this product to the chosen one. It rejects no selection and
        /// self-relation, then checks for an existing relation before inserting.
        /// </summary>
        private void btnAddRelate_Click(object sender, EventArgs e)
        {
            if (dropProducts.SelectedValue == null)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_RelatedProductRequired"), false);
                return;
            }

            if (dropProducts.SelectedValue.Value == this.product.ProductId)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_InvalidRelatedItem"), false);
                return;
            }
            // The chosen related type is stored as the display sequence, or 0 when no type is
            // selected.
            int displaysequence = dropRelatedTypes.SelectedValue.HasValue ? dropRelatedTypes.SelectedValue.Value : 0;

            // Table 1 of the related-products data set is searched for existing related ids, while
            // LoadRelatedProducts binds table 0. For product 42 the filter is " ProductId=42", and
            // any match stops the add.
            DataSet dsRelated = ProductCatalog.GetRelatedProducts(this.product.ProductId);
            string condition = string.Format(" ProductId={0}", this.dropProducts.SelectedValue.Value);
            DataRow[] drRelated = dsRelated.Tables[1].Select(condition);
            if (drRelated.Length > 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_RelatedProudctExitis"), false);
                return;
            }

            if (ProductCatalog.AddRelatedProduct(this.product.ProductId, displaysequence, this.dropProducts.SelectedValue.Value))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_AddRelatedProudctSuccess"), true);
                this.LoadRelatedProducts();
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_AddRelatedProudctUnknowError"), false, true);
            }
        }

        /// <summary>
        /// Maps the UpdateProduct result to a message. Only Success raises HiEvents.ProductUpdate,
        /// and any status not listed gets the same message as UnknowError.
        /// </summary>
        private void DisplayStatus(ProductActionStatus status)
        {
            switch (status)
            {
                case ProductActionStatus.DuplicateName:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_DuplicateName"), false, true);
                    return;

                case ProductActionStatus.DuplicateSKU:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_DuplicateSKU"), false, true);
                    return;

                case ProductActionStatus.GroupBuying:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_GroupBuying"), false, true);
                    return;

                case ProductActionStatus.Success:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_UpdateSuccess"), true);
                    HiEvents.ProductUpdate(this.product);
                    return;

                case ProductActionStatus.UnknowError:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_UnknowError"), false, true);
                    return;
            }
            ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_UnknowError"), false, true);
        }

        /// <summary>
        /// Maps the options-save result to a message; anything other than GroupBuying or Success is
        /// shown as an unknown error.
        /// </summary>
        private void OptionDisplayStatus(ProductActionStatus status)
        {
            switch (status)
            {
                case ProductActionStatus.GroupBuying:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_GroupBuying"), false, true);
                    return;
                case ProductActionStatus.Success:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_UpdateOptionsSuccess"), true);
                    return;
            }
            ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_UnknowError"), false, true);
        }

        /// <summary>
        /// Reloads the product with the true flag, fills the detail form from it, then sets up the
        /// form's controls for its auction and product type.
        /// </summary>
        private void LoadProduct()
        {
            int productId = Globals.SafeInt(this.Page.Request.QueryString["productId"], 0);
            this.product = ProductCatalog.GetProductDetails(productId, true);

            if (product == null)
            {
                throw new ResourceNotFoundException(string.Format(CultureInfo.InvariantCulture, (string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_ErrorMessage_ProductNotFound"), productId ));
            }

            this.productForm.LoadFromProduct(this.product);
            // The attribute list is cleared once LoadFromProduct has run; btnSave_Click refills it
            // from the form before saving.
            this.product.Attributes.Clear();
            this.productForm.DisplayControls(this.product.AuctionType, this.product.ProductType);
            this.productForm.EditDisplayControl();

            if (this.tabPackageSales != null)
                this.tabPackageSales.Visible = (this.product.AuctionType == AuctionType.Package);
        }

        /// <summary>
        /// Binds the options view to the options of the product's top-level category and marks the
        /// values already stored for the product.
        /// </summary>
        private void LoadProductOptions()
        {
            this.productOptions.EnsureControls();

            CategoryInfo categoryInfo = ProductCatalog.GetCategory(product.CategoryId);
            // When the category cannot be found, CategoryId is left as it was and the options
            // still bind.
            if (categoryInfo != null)
            {
                this.productOptions.CategoryId = categoryInfo.TopCategoryId;
            }


            this.productOptions.SelectedItems = ProductCatalog.GetProductOptions(this.product.ProductId);
            this.productOptions.BindOptions();

            // The options tab is shown only when the view reports that it has values.
            if (this.tabProductTemplate != null)
                this.tabProductTemplate.Visible = this.productOptions.HasValue;
        }

        /// <summary>
        /// Binds the images repeater to table 0 of the image data set; each repeater item holds a
        /// nested DataList of images.
        /// </summary>
        private void LoadImages()
        {
            DataSet ds = ProductCatalog.GetProductImages(this.product.ProductId);
            this.rptImagesTypes.DataSource = ds.Tables[0];
            this.rptImagesTypes.DataBind();
        }

        private void LoadRelatedProducts()
        {
            DataSet ds = ProductCatalog.GetRelatedProducts(this.product.ProductId);
            this.rptRelatedTypes.DataSource = ds.Tables[0];
            this.rptRelatedTypes.DataBind();
        }

        /// <summary>
        /// Binds the package grid straight to the product list; its data keys are read back in
        /// grdPackageProducts_RowDeleting.
        /// </summary>
        private void LoadPackageProducts()
        {
            this.grdPackageProducts.DataSource = ProductCatalog.GetPackageProducts(this.product.ProductId);
            this.grdPackageProducts.DataBind();
        }

        /// <summary>
        /// Wires each item's nested image list to the delete handler. ItemCreated also fires when
        /// items are rebuilt from view state on postback, so delete commands are raised on that
        /// request.
        /// </summary>
        private void rptImagesTypes_ItemCreated(object sender, RepeaterItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.EditItem) || (e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.SelectedItem))
            {
                DataList dlstImages = e.Item.FindControl("dlstImages") as DataList;
                if (dlstImages != null)
                {
                    dlstImages.DeleteCommand += new DataListCommandEventHandler(this.dlstImages_DeleteCommand);
                }

            }
        }
        /// <summary>
        /// Deletes an image record using the CommandArgument parsed as its id. The stored file is
        /// removed only after the record is, and only when the item's lblImageUrl label has a URL.
        /// </summary>
        private void dlstImages_DeleteCommand(object source, DataListCommandEventArgs e)
        {
            int imageId = Convert.ToInt32(e.CommandArgument, CultureInfo.InvariantCulture);
            Label lblImageUrl = e.Item.FindControl("lblImageUrl") as Label;
            if (ProductCatalog.RemoveImageFromProduct(this.product.ProductId, imageId))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_DeleteImageSuccess"), true);
                if (!string.IsNullOrEmpty(lblImageUrl.Text))
                {
                    HiUploader.DeleteImage(lblImageUrl.Text);
                }
                this.LoadImages();
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_DeleteImageUnknowError"), false, true);
            }
        }

        /// <summary>
        /// Wires each item's nested related-products grid to the delete handler, on both the first
        /// bind and postback rebuilds.
        /// </summary>
        private void rptRelatedTypes_ItemCreated(object sender, RepeaterItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.AlternatingItem) || (e.Item.ItemType == ListItemType.EditItem) || (e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.SelectedItem))
            {
                GridView grdRelatedProducts = e.Item.FindControl("grdRelatedProducts") as GridView;
                if (grdRelatedProducts != null)
                {
                    grdRelatedProducts.RowDeleting += new GridViewDeleteEventHandler(this.grdRelatedProducts_RowDeleting);
                }
            }
        }

        /// <summary>
        /// Uses the grid that raised the event, since each related type has its own nested grid.
        /// The row's data key is taken as the related product id.
        /// </summary>
        private void grdRelatedProducts_RowDeleting(object sender, GridViewDeleteEventArgs e)
        {
            GridView grdTempRelatedProducts = (GridView)sender;
            int relatedProductId = (int)grdTempRelatedProducts.DataKeys[e.RowIndex].Value;
            if (ProductCatalog.RemoveRelatedProduct(this.product.ProductId, relatedProductId))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_DeleteRelatedProudctSuccess"), true);
                this.LoadRelatedProducts();
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("EditProduct", "IDS_Message_DeleteRelatedProudctUnknowError"), false, true);
            }
        }

        /// <summary>
        /// Limits the related product list to the selected category and rebinds it, as the package
        /// tab does.
        /// </summary>
        void dropCategories_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.dropProducts.CategoryId = this.dropCategories.SelectedValue;
            this.dropProducts.DataBind();
        }
    }
}
