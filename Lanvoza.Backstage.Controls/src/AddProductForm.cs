/*
 * Builds the admin form that creates one product from the type, auction type and category carried
 * in the query string. On the first GET, AttachChildControls copies pType, aType and cId into
 * three literals inside productForm. LoadFromState then uses those literals to bind options, set
 * captions and show or hide tabs. Later postbacks read the literals back from view state rather
 * than from the query string. A click on btnAdd validates the form and gathers fields, attributes,
 * options, related and bundled products and an uploaded image into a ProductInfo, which it saves
 * through ProductCatalog.AddProduct; it then transfers to a completion page or shows a message.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Lanvoza.Common;
using Lanvoza.SystemServices;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 后台添加商品表单控件。
    /// </summary>
    [ParseChildren(true)]
    public class AddProductForm : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Child views found in the skin by ID in AttachChildControls; productForm is also the
        /// naming container searched for the three literals below.
        /// </summary>
        private ProductFormView productForm;
        private ProductOptionsView productOptionView;
        private PackageProductsView packageProducts;
        private RelatedProductsView relatedProducts;

        /// <summary>
        /// Optional tabs: DisplayControls checks both for null, so a skin may leave them out.
        /// </summary>
        private HtmlGenericControl tabPackageSales;
        private HtmlGenericControl tabProductTemplate;
        private Lanvoza.Web.Controls.IButton btnAdd;

        /// <summary>
        /// Hold the category, product type and auction type IDs as text; they are filled from the
        /// query string on the first GET and passed to int.Parse at every later step, so each must
        /// hold an integer by then.
        /// </summary>
        private Literal litCategoryId;
        private Literal litProductTypeId;
        private Literal litAuctionTypeId;

        protected override void OnInit(EventArgs e)
        {
            // A null SkinName selects the built-in form skin; any other value is used as the skin
            // file name itself. The choice is made before base.OnInit runs.
            if (this.SkinName == null)
            {
                //用 common 索引内置皮肤文件
                this.ExternalSkinFileName = "Admin/ProductCatalog/Publish/Skin-CommonProductForm.ascx";
            }
            else
            {
                //按名称使用指定的皮肤文件
                ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        /// <summary>
        /// 装载子控件
        /// </summary>
        protected override void AttachChildControls()
        {
            // The skin must contain controls with these IDs; a missing productForm makes the
            // FindControl calls on it below throw NullReferenceException.
            productForm = (ProductFormView)FindControl("productForm");
            productOptionView = (ProductOptionsView)FindControl("productOptions");
            packageProducts = (PackageProductsView)FindControl("packageProducts");
            relatedProducts = (RelatedProductsView)FindControl("relatedProducts");
            btnAdd = Lanvoza.Web.Controls.ButtonManager.Create(FindControl("btnAdd"));
            tabPackageSales = (HtmlGenericControl)FindControl("tabPackageSales");
            tabProductTemplate = (HtmlGenericControl)FindControl("tabProductTemplate");

            // Looked up inside productForm rather than in this control, because the literals sit
            // within that view.
            litCategoryId = (Literal)productForm.FindControl("litCategoryId");
            litProductTypeId = (Literal)productForm.FindControl("litProductTypeId");
            litAuctionTypeId = (Literal)productForm.FindControl("litAuctionTypeId");

            // Handlers are attached on every request, postbacks included, because event wiring is
            // not kept between requests and the click must be hooked before ASP.NET raises it.
            btnAdd.Click += new EventHandler(btnAdd_Click);
            productForm.RequestEditCategory += new EditCategoryEventHandler(productForm_RequestEditCategory);

            // Child controls are created here on every request, in the same order: Mono hands the
            // grids (the bundled products', the option lists') their control state in the order
            // they are created, and a postback that made the option grids first gave the bundled
            // products' grid an option grid's keys.
            this.productForm.EnsureControls();
            this.productOptionView.EnsureControls();
            this.packageProducts.EnsureControls();
            this.relatedProducts.EnsureControls();

            // Only the first GET reads the query string; on postbacks the literals keep their text
            // through view state, so a changed query string has no effect until the page is loaded
            // fresh.
            if (!Page.IsPostBack)
            {
                // Values are HTML-encoded before display; a number such as 3 is unchanged, so
                // int.Parse later still gets 3. A missing key leaves the literal with the skin's
                // text.
                if (Page.Request.QueryString["pType"] != null)
                    litProductTypeId.Text = HttpUtility.HtmlEncode(Page.Request.QueryString["pType"]);

                if (Page.Request.QueryString["aType"] != null)
                    litAuctionTypeId.Text = HttpUtility.HtmlEncode(Page.Request.QueryString["aType"]);

                if (Page.Request.QueryString["cId"] != null)
                    litCategoryId.Text = HttpUtility.HtmlEncode(Page.Request.QueryString["cId"]);

                // Runs only after the literals are filled, since it parses all three.
                LoadFromState();
            }
        }

        /// <summary>
        /// Sets which parts of the form show for the chosen auction and product type; LoadFromState
        /// calls it last, after BindOptions has run.
        /// </summary>
        private void DisplayControls()
        {
            AuctionType auctionType = (AuctionType)(int.Parse(litAuctionTypeId.Text));
            ProductType productType = (ProductType)(int.Parse(litProductTypeId.Text));

            //
            // 只有捆绑销售才显示捆绑商品
            //
            if (tabPackageSales != null)
                tabPackageSales.Visible = (auctionType == AuctionType.PackageSales);

            //
            // 只有存在商品选项时才显示商品模板
            //
            if (tabProductTemplate != null)
                tabProductTemplate.Visible = productOptionView.HasValue;

            productForm.DisplayControls(auctionType, productType);

        }

        /// <summary>
        /// Returns to the wizard's first page (CategorySelectorForProduct) with the current query
        /// string, so the pType, aType and cId choices are kept.
        /// </summary>
        private void productForm_RequestEditCategory(object sender, EventArgs e)
        {
            // Example: with the query pType=1&aType=2&cId=5, the browser goes to the formatted URL
            // followed by ?pType=1&aType=2&cId=5. Response.Redirect ends the current response, so
            // nothing after it runs.
            string returnUrl = Globals.GetSiteUrls().UrlData.FormatUrl("admin_CategorySelectorForProduct");
            returnUrl = returnUrl + "?" + Page.Request.QueryString.ToString();
            HttpContext.Current.Response.Redirect(returnUrl);
        }

        /// <summary>
        /// Turns the result of productForm.Valid into a message: each listed failure shows its
        /// resource text and returns false; any other status, Success included, returns true and
        /// lets the save go on.
        /// </summary>
        private bool CheckStatus()
        {
            switch (productForm.Valid((AuctionType)(int.Parse(litAuctionTypeId.Text))))
            {
                case ProductActionStatus.NameEmpty:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_CheckProductNameRequired"), false);
                    return false;
                case ProductActionStatus.PriceRequired:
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
                default:
                    return true;
            }
        }

        /// <summary>
        /// Order matters: validators and CheckStatus run first, the bundle count is checked before
        /// any image is uploaded, and every early return comes before ProductCatalog.AddProduct is
        /// called.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {

            AuctionType auctionType = (AuctionType)int.Parse(litAuctionTypeId.Text);
            ProductType productType = (ProductType)int.Parse(litProductTypeId.Text);

            if (!Page.IsValid)
                return;

            if (!CheckStatus())
                return;

            // CategoryId is the literal's cId, while LoadFromState gave the option and form views
            // the category's TopCategoryId.
            ProductInfo product = new ProductInfo();
            product.AuctionType = auctionType;
            product.ProductType = productType;
            product.CategoryId = int.Parse(litCategoryId.Text);

            productForm.FillProduct(product);

            // Only group buys copy Quantity into GroupQuantity; Quantity.Value throws
            // InvalidOperationException if the nullable has no value.
            if (auctionType == AuctionType.GroupBuy)
                product.GroupQuantity = productForm.Quantity.Value;

            //
            // 添加属性
            //
            if (productForm.AttributeValues != null)
            {
                // Each attribute ID key becomes one AttributeValueInfo with 0 as its first
                // argument and the entered value as its third.
                foreach (int attrId in productForm.AttributeValues.Keys)
                {
                    product.Attributes.Add(new AttributeValueInfo(0, attrId, productForm.AttributeValues[attrId]));
                }
            }

            //
            // 添加商品选项
            //
            if (productOptionView.SelectedItems != null)
            {
                // Only the dictionary's values are added; its keys are not used here.
                foreach (ProductLookupListInfo info in productOptionView.SelectedItems.Values)
                {
                    product.Options.Add(info);
                }
            }


            //
            // 添加相关商品
            //
            if (relatedProducts.RelatedProducts != null)
            {
                // RelatedProducts maps a relation ID to a list of products. Example: {7: [A, B]}
                // adds two entries, (0, A.ProductId, 7) and (0, B.ProductId, 7).
                foreach (int relateId in relatedProducts.RelatedProducts.Keys)
                {
                    foreach (ProductInfo singleInfo in relatedProducts.RelatedProducts[relateId])
                    {
                        product.RelatedProducts.Add(new RelatedProductInfo(0, singleInfo.ProductId, relateId));
                    }
                }
            }

            //
            // 添加捆绑商品
            //
            if (auctionType == AuctionType.PackageSales)
            {
                // A bundle needs at least two products: a null collection, or one with 0 or 1
                // entries, shows the message and stops before any upload or save. Example: with
                // products 11 and 12 chosen, two PackageSalesItemInfo entries are added, each with
                // 1 as its second argument.
                if (packageProducts.PackageProducts == null || packageProducts.PackageProducts.Count <= 1)
                {
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_PackageItemRequired"), false);
                    return;
                }

                foreach (int pId in packageProducts.PackageProducts.Keys)
                {
                    product.PackageItems.Add(new PackageSalesItemInfo(pId, 1));
                }
            }

            //
            // 添加图片
            //
            if (productForm.ImageUpload.HasFile)
            {
                // The same posted file is uploaded twice, once as is for InFocusImageUrl and once
                // with 300 and 300 for ThumbnailsUrl, then its stream is closed. An empty result
                // from either call is raised as an exception, so the single catch below handles it
                // like a failed upload.
                try
                {

                    product.InFocusImageUrl = HiUploader.UploadImage(productForm.ImageUpload.PostedFile);
                    product.ThumbnailsUrl = HiUploader.UploadImage(productForm.ImageUpload.PostedFile, 300, 300);
                    productForm.ImageUpload.PostedFile.InputStream.Close();
                    productForm.ImageUpload.PostedFile.InputStream.Dispose();

                    if (string.IsNullOrEmpty(product.InFocusImageUrl) || string.IsNullOrEmpty(product.ThumbnailsUrl))
                        throw new UploadImageException((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_UploadImage"));
                }

                catch
                {
                    // Any exception from the upload ends the click with a message before
                    // AddProduct runs, so the product is not saved when its chosen image fails.
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_UploadImage"), false);
                    return;
                }
            }

            // Statuses not listed below leave the page as it is, with no message.
            ProductActionStatus status = ProductCatalog.AddProduct(product);
            switch (status)
            {
                case ProductActionStatus.DuplicateName:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_DuplicateName"), false, true);
                    break;
                case ProductActionStatus.DuplicateSKU:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_DuplicateSKU"), false, true);
                    break;
                case ProductActionStatus.Success:
                    string url = string.Empty;
                    // Virtual products pass their ProductId to the completion URL; all other types
                    // pass 0. The current query string is then appended after &, so the completion
                    // page still gets pType, aType and cId.
                    if (product.ProductType == ProductType.Virtual)
                        url = Globals.GetSiteUrls().UrlData.FormatUrl("admin_AddComplete", product.ProductId);
                    else
                        url = Globals.GetSiteUrls().UrlData.FormatUrl("admin_AddComplete", 0);
                    url = url + "&" + Page.Request.QueryString.ToString();

                    // Server.Transfer runs the target page on the server within this request, so
                    // the browser's address stays on this form.
                    this.Context.Server.Transfer(url);
                    break;
                case ProductActionStatus.UnknowError:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_UnknowError"), false, true);
                    break;
            }
        }

        private void DisplayStatus(ProductActionStatus status)
        {
            switch (status)
            {
                case ProductActionStatus.DuplicateName:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_DuplicateName"), false, true);
                    break;
                case ProductActionStatus.DuplicateSKU:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_DuplicateSKU"), false, true);
                    break;
                case ProductActionStatus.Success:
                    this.Context.Server.Transfer("Complete.aspx");
                    break;
                case ProductActionStatus.UnknowError:
                    ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductForm", "IDS_ErrorMessage_UnknowError"), false, true);
                    break;
            }
        }

        /// <summary>
        /// Prepares the first view from the three literals, each of which is passed to int.Parse.
        /// When GetCategory returns null, the views' CategoryId is left unset, but BindOptions and
        /// the caption lookups still run.
        /// </summary>
        private void LoadFromState()
        {
            CategoryInfo category = ProductCatalog.GetCategory(int.Parse(litCategoryId.Text));

            if (category != null)
            {
                // Example: if cId is 15 and GetCategory returns a category whose TopCategoryId is
                // 4, both views receive 4, not 15.
                this.productOptionView.CategoryId = category.TopCategoryId;
                this.productForm.CategoryId = category.TopCategoryId;
            }

            // Options are bound after CategoryId is set and before DisplayControls reads
            // productOptionView.HasValue.
            this.productOptionView.BindOptions();

            AuctionType auctionType = (AuctionType)(int.Parse(litAuctionTypeId.Text));
            ProductType productType = (ProductType)(int.Parse(litProductTypeId.Text));
            string fullCategory = ProductCatalog.GetFullCategory(int.Parse(litCategoryId.Text));

            productForm.Category = fullCategory;
            // Resource keys are built from the enum name; for example, ProductType.Virtual gives
            // IDS_ProductType_RechargeableCard.
            productForm.ProductType = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_ProductType_" + EnumResourceNames.Of(productType));
            productForm.AuctionTypeText = (string)HttpContext.GetGlobalResourceObject("Resources", "IDS_AuctionType_" + EnumResourceNames.Of(auctionType));

            DisplayControls();
        }

    }
}
