/*
 * Backstage product form control that ties a skinned set of ASP.NET input controls to a
 * ProductInfo in both directions. AttachChildControls looks up each named control in the skin and
 * stores it in a field. LoadFromProduct pushes a stored product into those controls, and
 * DisplayControls and EditDisplayControl hide rows that do not apply to the sale and product
 * types. Valid checks the posted input, then FillProduct copies it back into a ProductInfo. The
 * typed properties are the shared layer between these steps, and most of them fall back to null,
 * false or true when the skin lacks their control or its text does not parse.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Web.Security;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Lanvoza.Common;
using Lanvoza.SystemServices;
using Lanvoza.Web.Controls;
using FredCK.FCKeditorV2;

namespace Lanvoza.Backstage.Controls
{
    /// <summary>
    /// 后台统一产品表单界面
    /// </summary>
    [ParseChildren(true)]
    public class ProductFormView : AdminTemplatedWebControl
    {
        #region Fields

        /// <summary>
        /// Every control field is assigned in AttachChildControls through FindControl plus an "as"
        /// cast, so it stays null when the skin has no control of that id and type. Most properties
        /// below check for that null and fall back instead of throwing.
        /// </summary>
        Panel pnlCategory = null;
        Literal litCategoryId = null, litProductTypeId = null, litAuctionTypeId = null;
        HtmlTable tblAuction = null;
        /// <summary>
        /// The start time, closing time, quantity and original price rows are looked up only when
        /// the skin has tblAuction, so they stay null in skins without that table; the quantity
        /// limit row is looked up regardless.
        /// </summary>
        HtmlTableRow tblrStartTime = null, tblrClosingTime = null, tblrQuantity = null, tblrQuantityLimit = null, tblrOriginalPrice = null;
        HtmlTableRow tblrAttribute = null, tblrStock = null, tblrWeight = null, tblrCategorey = null, tblrSuppliers = null, tblrParticipateInDiscount = null;
        HtmlTable tblEditSale = null;//编辑商品时隐藏后台批发，团购，秒杀标签

        /// <summary>
        /// Only one of these four price captions is made visible by DisplayControls, matching the
        /// current sale type.
        /// </summary>
        Literal litCommonPrice = null, litGroupPrice = null, litPackagePrice = null, litPanicPrice = null;
        /// <summary>
        /// Attribute list that also carries the category id and the attribute id to value map used
        /// by CategoryId and AttributeValues.
        /// </summary>
        ProductAttributeDataList dlstAttributes = null;
        Literal litProductType = null, litAuctionType = null, litProudctCategory = null;
        TextBox txtProductName = null, txtDescription = null;
        /// <summary>
        /// Rich text editor whose Value is the long description; it is stored as-is, without the
        /// HTML encoding applied to the plain text fields.
        /// </summary>
        FredCK.FCKeditorV2.FCKeditor fckLongDescription = null;
        TextBox txtSKU = null, txtStock = null, txtCostPrice = null, txtMarketPrice = null, txtSalePrice = null;
        YesNoRadioButtonList radlParticipateInDiscount = null;
        TextBox txtPoints = null, txtUnit = null, txtWeight = null;
        BrandCategoriesDropDownList dropBrandCategories = null;
        SupplierDropDownList dropSuppliers = null;
        TextBox txtTitle = null, txtMetaDescription = null, txtMetaKeywords = null;
        TextBox txtOriginalPrice = null, txtQuantityLimit = null, txtQuantity = null;
        /// <summary>
        /// Start and closing time pickers for group and panic sales; their SelectedDate feeds the
        /// time checks in Valid.
        /// </summary>
        Lanvoza.Web.Controls.Calendar calClosingTime = null, calStartTime = null;
        SaleOptionCheckBoxList chklSaleOptions = null;
        PublishOptionRadioButtonList radlPublishOptions = null;
        FileUpload fileUpload = null;
        /// <summary>
        /// Wrapped by ButtonManager.Create, so the skin may supply any button control under this
        /// id; its Click is forwarded to RequestEditCategory.
        /// </summary>
        IButton btnEditCategory = null;

        #endregion

        #region Events

        /// <summary>
        /// Raised when the edit-category button is clicked; the sender and arguments of the button
        /// click are passed through unchanged.
        /// </summary>
        public event EditCategoryEventHandler RequestEditCategory;

        private void OnRequestEditCategory(object sender, EventArgs e)
        {
            // An event with no subscribers is null, so it is invoked only when a handler has been
            // attached.
            if (RequestEditCategory != null)
            {
                RequestEditCategory(sender, e);
            }
        }

        #endregion

        /// <summary>
        /// 输入验证
        /// </summary>
        public ProductActionStatus Valid(AuctionType auctionType)
        {
            // Checks run in a fixed order and the first failure is returned, so a form with both
            // an empty name and no price reports NullProductName. The name is read trimmed, so a
            // name of only spaces also fails here.
            if (string.IsNullOrEmpty(ProductName) || ProductName.Length == 0)
            {
                return ProductActionStatus.NullProductName;
            }

            // SalePrice is null both for an empty box and for text that does not parse as a
            // decimal. FillProduct reads SalePrice.Value, so it should only run after this method
            // returns Success.
            if (!SalePrice.HasValue)
            {
                return ProductActionStatus.NullProductPrice;
            }

            // Only Group and Panic add further checks; None, HasPackage and any other value need
            // just a name and a sale price.
            switch (auctionType)
            {
                case AuctionType.Group:

                    if (!Quantity.HasValue)
                    {
                        return ProductActionStatus.ProductGroupQuantityNull;
                    }

                    // Example: a group quantity of 4 returns ProductGroupQuantityLessThan, while 5
                    // or more goes on to the stock check.
                    if (Quantity.Value < 5)
                    {
                        return ProductActionStatus.ProductGroupQuantityLessThan;
                    }

                    // The stock check is skipped when Stock is null, which happens when the stock
                    // box is empty, unparsable or absent from the skin. With quantity 10 and stock
                    // 8 this returns ProductGroupQuantityMoreThanStock; with stock 10 it passes.
                    if (Stock.HasValue && Stock.Value < Quantity.Value)
                    {
                        return ProductActionStatus.ProductGroupQuantityMoreThanStock;
                    }

                    if (!StartTime.HasValue)
                    {
                        return ProductActionStatus.ProductGroupStartTimeNull;
                    }

                    if (!ClosingTime.HasValue)
                    {
                        return ProductActionStatus.ProductGroupClosingTimeNull;
                    }

                    // Equal times fail as well, so the closing time must be strictly later than
                    // the start time.
                    if (StartTime.Value >= ClosingTime.Value)
                    {
                        return ProductActionStatus.ProductGroupClosingTimeCannotEarlyThanStartTime;
                    }

                    break;
                // Panic sales repeat only the time checks, returning the same status codes as a
                // group sale; their quantity and stock are not checked here.
                case AuctionType.Panic:
                    if (!StartTime.HasValue)
                    {
                        return ProductActionStatus.ProductGroupStartTimeNull;
                    }

                    if (!ClosingTime.HasValue)
                    {
                        return ProductActionStatus.ProductGroupClosingTimeNull;
                    }

                    if (StartTime.Value >= ClosingTime.Value)
                    {
                        return ProductActionStatus.ProductGroupClosingTimeCannotEarlyThanStartTime;
                    }
                    break;
            }

            return ProductActionStatus.Success;
        }

        public void FillProduct(ProductInfo product)
        {
            // Plain text fields are passed through Globals.HtmlEncode before storing, and
            // LoadFromProduct runs HttpUtility.HtmlDecode on the same fields when showing them
            // again.
            product.ProductName = Globals.HtmlEncode(ProductName);
            // ShortDescription, SKU, Unit, Title and the meta fields return null when their
            // control is absent from the skin, so a null value may be encoded here.
            product.ShortDescription = Globals.HtmlEncode(this.ShortDescription);
            // The rich editor content is copied without encoding, unlike the text box fields
            // around it.
            product.Description = this.Description;
            product.SKU = Globals.HtmlEncode(this.SKU);
            product.Stock = Stock;
            // ProductType here is the enum on the ProductInfo, not the form's string property of
            // the same name; that is why it is fully qualified. The caller must set
            // product.ProductType before calling, because stock, weight and brand depend on it.
            if (product.ProductType == Lanvoza.Common.ProductType.VirtualProduct)
            {
                // Virtual products always get a stock of 0, whatever the stock box holds.
                product.Stock = 0;
            }
            product.CostPrice = this.CostPrice;
            product.MarketPrice = this.MarketPrice;
            // Throws InvalidOperationException when the sale price box is empty or unparsable,
            // which Valid reports as NullProductPrice beforehand.
            product.SalePrice = this.SalePrice.Value;
            product.ParticipateInDiscount = this.ParticipateInDiscount;
            product.Points = this.Points;
            product.Unit = Globals.HtmlEncode(this.Unit);
            // Weight and brand are written only for ProductInShop. For other product types the
            // values already on the ProductInfo are kept.
            if (product.ProductType == Lanvoza.Common.ProductType.ProductInShop)
            {
                product.Weight = this.Weight;
                product.BrandId = this.BrandId;
            }
            product.SupplierId = this.SupplierId;
            product.Title = Globals.HtmlEncode(this.Title);
            product.Meta_Description = Globals.HtmlEncode(this.MetaDescription);
            product.Meta_Keywords = Globals.HtmlEncode(this.MetaKeywords);
            // Each of these four display flags reads false when the skin has no sale options list.
            product.Hotsale = this.DisplayHotsale;
            product.Latest = this.DisplayLatest;
            product.Recommended = this.DisplayRecommended;
            product.SpecialOffer = this.DisplaySpecialOffer;
            // Upselling reads true when the skin has no publish options list, so such a form
            // always stores the product as upselling.
            product.Upselling = this.Upselling;

            // Both times are null when the skin has no calendar rows, as with products that are
            // not group or panic sales.
            product.StartTime = this.StartTime;
            product.ClosingTime = this.ClosingTime;

            product.QuantityLimit = this.QuantityLimit;
            product.OriginalPrice = this.OriginalPrice;
        }

        /// <summary>
        /// Fills the form from a stored product. Call it after the controls exist and before
        /// DisplayControls, so the attribute list already has its category and values when
        /// DisplayControls reads dlstAttributes.HasValue.
        /// </summary>
        public void LoadFromProduct(ProductInfo product)
        {
            // Forces AttachChildControls to run first. Without it the control fields are still
            // null and the unguarded setters, such as Category and ProductType, would throw.
            EnsureControls();
            CategoryInfo category = ProductCatalog.GetCategory(product.CategoryId);
            if (category != null)
            {
                // The attribute list is keyed by the top-level category of the product's category,
                // not by the product's own category id. If the category lookup returns null, the
                // attribute list keeps its current category.
                this.CategoryId = category.TopCategoryId;
            }
            // The attribute map is replaced only when the product has attributes; with none, the
            // list keeps whatever values it already had.
            if (product.Attributes != null && product.Attributes.Count > 0)
            {
                Dictionary<int,string> attributeValues=new Dictionary<int,string>();
                foreach (AttributeValueInfo attributeValue in product.Attributes)
                {
                    // Dictionary.Add throws ArgumentException if two attribute values share an
                    // AttributeId.
                    attributeValues.Add(attributeValue.AttributeId, attributeValue.ValueStr);
                }
                this.AttributeValues = attributeValues;
            }
            // The resource key is built from the enum member name, for example AuctionType.Group
            // gives "IDS_AuctionType_Group". A result that is not a string becomes null through
            // the "as" cast.
            this.AuctionTypeText = HttpContext.GetGlobalResourceObject("Resources", "IDS_AuctionType_" + product.AuctionType) as string;
            this.ProductType = HttpContext.GetGlobalResourceObject("Resources", "IDS_ProductType_" + product.ProductType) as string;
            this.BrandId = product.BrandId;
            string fullCategory = ProductCatalog.GetFullCategory(product.CategoryId);
            // A product with no category path shows "-" instead of an empty label.
            this.Category = string.IsNullOrEmpty(fullCategory) ? "-" : fullCategory;
            this.ClosingTime = product.ClosingTime;
            this.CostPrice = product.CostPrice;
            this.Description = product.Description;
            this.DisplayHotsale = product.Hotsale;
            this.DisplayLatest = product.Latest;
            this.DisplayRecommended = product.Recommended;
            this.DisplaySpecialOffer = product.SpecialOffer;
            this.MarketPrice = product.MarketPrice;
            // HtmlDecode turns stored entities back into characters, for example "&amp;" into "&",
            // so the box shows the text as typed. FillProduct encodes it again on save.
            this.MetaDescription = HttpUtility.HtmlDecode(product.Meta_Description);
            this.MetaKeywords = HttpUtility.HtmlDecode(product.Meta_Keywords);
            this.OriginalPrice = product.OriginalPrice;
            this.ParticipateInDiscount = product.ParticipateInDiscount;
            this.Points = product.Points;
            this.ProductName = HttpUtility.HtmlDecode(product.ProductName);
            // The group quantity is loaded only for group sales, so the quantity box keeps its
            // current text for every other sale type.
            if (product.AuctionType == AuctionType.Group)
            {
                this.Quantity = product.GroupQuantity;
            }
            this.QuantityLimit = product.QuantityLimit;
            this.SalePrice = product.SalePrice;
            this.ShortDescription = HttpUtility.HtmlDecode(product.ShortDescription);
            this.SKU = HttpUtility.HtmlDecode(product.SKU);
            this.StartTime = product.StartTime;
            this.Stock = product.Stock;
            this.SupplierId = product.SupplierId;
            this.Title = HttpUtility.HtmlDecode(product.Title);
            this.Upselling = product.Upselling;
            this.Unit = HttpUtility.HtmlDecode(product.Unit);
            this.Weight = product.Weight;
        }

        /// <summary>
        /// The skin file name is chosen before base.OnInit runs. When no SkinName is set, the fixed
        /// admin product form skin path is used.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.SkinName == null)
            {
                this.ExternalSkinFileName = "Admin/ProductCatalog/View/View-CommonProductForm.ascx";
            }
            else
            {
                this.ExternalSkinFileName = this.SkinName;
            }
            base.OnInit(e);
        }

        protected override void AttachChildControls()
        {
            // Each lookup searches this control's naming container by id. A missing control, or
            // one of another type, leaves its field null.
            pnlCategory = this.FindControl("pnlCategory") as Panel;
            litCategoryId = this.FindControl("litCategoryId") as Literal;
            litProductTypeId = this.FindControl("litProductTypeId") as Literal;
            litAuctionTypeId = this.FindControl("litAuctionTypeId") as Literal;
            tblAuction = this.FindControl("tblAuction") as HtmlTable;
            tblEditSale = this.FindControl("tblEditSale") as HtmlTable;
            // The four sale rows are searched only when the skin contains the auction table;
            // otherwise their fields, and the controls found inside them, stay null.
            if (tblAuction != null)
            {
                tblrStartTime = this.FindControl("tblrStartTime") as HtmlTableRow;
                tblrClosingTime = this.FindControl("tblrClosingTime") as HtmlTableRow;
                tblrQuantity = this.FindControl("tblrQuantity") as HtmlTableRow;
                tblrOriginalPrice = this.FindControl("tblrOriginalPrice") as HtmlTableRow;
            }
            tblrQuantityLimit = this.FindControl("tblrQuantityLimit") as HtmlTableRow;
            tblrStock = this.FindControl("tblrStock") as HtmlTableRow;
            tblrAttribute = this.FindControl("tblrAttribute") as HtmlTableRow;
            tblrParticipateInDiscount = this.FindControl("tblrParticipateInDiscount") as HtmlTableRow;

            litCommonPrice = this.FindControl("litCommonPrice") as Literal;
            litGroupPrice = this.FindControl("litGroupPrice") as Literal;
            litPackagePrice = this.FindControl("litPackagePrice") as Literal;
            litPanicPrice = this.FindControl("litPanicPrice") as Literal;
            dlstAttributes = this.FindControl("dlstAttributes") as ProductAttributeDataList;
            litProductType = this.FindControl("litProductType") as Literal;
            litAuctionType = this.FindControl("litAuctionType") as Literal;
            litProudctCategory = this.FindControl("litProudctCategory") as Literal;
            txtProductName = this.FindControl("txtProductName") as TextBox;
            txtDescription = this.FindControl("txtDescription") as TextBox;
            fckLongDescription = this.FindControl("fckLongDescription") as FCKeditor;
            txtSKU = this.FindControl("txtSKU") as TextBox;
            txtStock = this.FindControl("txtStock") as TextBox;
            txtCostPrice = this.FindControl("txtCostPrice") as TextBox;
            txtMarketPrice = this.FindControl("txtMarketPrice") as TextBox;
            txtSalePrice = this.FindControl("txtSalePrice") as TextBox;
            // The discount radio list is searched inside its own row, so it is found only when
            // that row exists.
            if (this.tblrParticipateInDiscount != null)
            {
                this.radlParticipateInDiscount = tblrParticipateInDiscount.FindControl("radlParticipateInDiscount") as YesNoRadioButtonList;
            }
            txtPoints = this.FindControl("txtPoints") as TextBox;
            txtUnit = this.FindControl("txtUnit") as TextBox;
            tblrWeight = this.FindControl("tblrWeight") as HtmlTableRow;
            txtWeight = this.FindControl("txtWeight") as TextBox;
            tblrCategorey = this.FindControl("tblrCategorey") as HtmlTableRow;
            dropBrandCategories = this.FindControl("dropBrandCategories") as BrandCategoriesDropDownList;
            tblrSuppliers = this.FindControl("tblrSuppliers") as HtmlTableRow;
            dropSuppliers = this.FindControl("dropSuppliers") as SupplierDropDownList;
            txtTitle = this.FindControl("txtTitle") as TextBox;
            txtMetaDescription = this.FindControl("txtMetaDescription") as TextBox;
            txtMetaKeywords = this.FindControl("txtMetaKeywords") as TextBox;
            chklSaleOptions = this.FindControl("chklSaleOptions") as SaleOptionCheckBoxList;
            radlPublishOptions = this.FindControl("radlPublishOptions") as PublishOptionRadioButtonList;
            fileUpload = this.FindControl("fileUpload") as FileUpload;
            // ButtonManager.Create receives the FindControl result directly, and the null check
            // before the handler is wired covers the case where no button is returned.
            btnEditCategory = ButtonManager.Create(this.FindControl("btnEditCategory"));

            // The original price, quantity and calendar controls are searched inside their rows,
            // so each one is null whenever its row is null.
            if (this.tblrOriginalPrice != null)
            {
                txtOriginalPrice = this.tblrOriginalPrice.FindControl("txtOriginalPrice") as TextBox;
            }

            // The quantity limit box is searched inside its row without a null check, so the skin
            // must contain tblrQuantityLimit.
            txtQuantityLimit = this.tblrQuantityLimit.FindControl("txtQuantityLimit") as TextBox;

            if (this.tblrQuantity != null)
            {
                txtQuantity = this.tblrQuantity.FindControl("txtQuantity") as TextBox;
            }

            if (this.tblrClosingTime != null)
            {
                calClosingTime = this.tblrClosingTime.FindControl("calClosingTime") as Lanvoza.Web.Controls.Calendar;
            }

            if (this.tblrStartTime != null)
            {
                calStartTime = this.tblrStartTime.FindControl("calStartTime") as Lanvoza.Web.Controls.Calendar;
            }
            if (btnEditCategory != null)
            {
                btnEditCategory.Click += new EventHandler(btnEditCategory_Click);
            }
            // On the first request only, the brand and supplier lists are bound, the discount
            // choice defaults to no and the name box gets focus. On postbacks these steps are
            // skipped, so the posted selections are kept.
            if (!Page.IsPostBack)
            {
                this.dropBrandCategories.DataBind();
                this.dropSuppliers.DataBind();
                this.radlParticipateInDiscount.SelectedValue = false;
                txtProductName.Focus();
            }
        }
        /// <summary>
        /// Forwards the button click to subscribers of RequestEditCategory.
        /// </summary>
        private void btnEditCategory_Click(object sender, EventArgs e)
        {
            OnRequestEditCategory(sender, e);
        }
        /// <summary>
        /// Public wrapper so callers outside the control can force child controls to be created
        /// before using the properties.
        /// </summary>
        public void EnsureControls()
        {
            this.EnsureChildControls();
        }
        /// <summary>
        /// Sets row visibility from the sale type and the product type. Call it after the brand and
        /// supplier lists are bound, since it counts their items. Example for Panic: the auction
        /// table, start time, closing time and original price rows show, quantity and the discount
        /// row hide, and only litPanicPrice shows.
        /// </summary>
        public void DisplayControls(AuctionType auctionType, ProductType productType)
        {
            if (this.tblAuction != null)
            {
                // The auction table is shown only for Group, HasPackage and Panic. The rows below
                // also include tblAuction.Visible, so all of them hide when the table hides.
                this.tblAuction.Visible = (auctionType == AuctionType.Group) || (auctionType == AuctionType.HasPackage) || (auctionType == AuctionType.Panic);
                if (this.tblrClosingTime != null)
                {
                    this.tblrClosingTime.Visible = (tblAuction.Visible && ((auctionType == AuctionType.Group) || (auctionType == AuctionType.Panic)));
                }
                if (this.tblrOriginalPrice != null)
                {
                    // The original price row follows the table, so HasPackage shows original price
                    // but no time or quantity rows.
                    this.tblrOriginalPrice.Visible = tblAuction.Visible;
                }
                if (this.tblrQuantity != null)
                {
                    // The quantity row is for group sales only.
                    this.tblrQuantity.Visible = tblAuction.Visible && (auctionType == AuctionType.Group);
                }
                if (this.tblrStartTime != null)
                {
                    this.tblrStartTime.Visible = (tblAuction.Visible && ((auctionType == AuctionType.Panic) || (auctionType == AuctionType.Group)));
                }
            }
            if (this.tblrParticipateInDiscount != null)
            {
                // The member discount choice is offered only for sales of type None.
                this.tblrParticipateInDiscount.Visible = auctionType == AuctionType.None;
            }
            //common
            if (this.litCommonPrice != null)
            {
                litCommonPrice.Visible = auctionType == AuctionType.None;
            }
            //group
            if (this.litGroupPrice != null)
            {
                litGroupPrice.Visible = auctionType == AuctionType.Group;
            }
            //hasatt
            if (this.litPackagePrice != null)
            {
                litPackagePrice.Visible = auctionType == AuctionType.HasPackage;
            }
            //panic
            if (this.litPanicPrice != null)
            {
                litPanicPrice.Visible = auctionType == AuctionType.Panic;
            }
            //attribute
            if (this.tblrAttribute != null)
            {
                // The attribute row shows only when dlstAttributes.HasValue is true. It reads
                // dlstAttributes without a null check, so a skin with this row must also contain
                // the list.
                tblrAttribute.Visible = this.dlstAttributes.HasValue;
            }
            //suppliers
            if (this.tblrSuppliers != null)
            {
                // The supplier row shows only when the list holds more than one item, so a list of
                // one item or none hides it.
                this.tblrSuppliers.Visible = this.dropSuppliers.Items.Count > 1;
            }

            //stock
            if (this.tblrWeight != null)
            {
                // Weight and stock rows appear only for ProductInShop products.
                this.tblrWeight.Visible = productType == Lanvoza.Common.ProductType.ProductInShop;
            }
            if (this.tblrStock != null)
            {
                this.tblrStock.Visible = productType == Lanvoza.Common.ProductType.ProductInShop;
            }

            if (this.tblrCategorey != null)
            {
                // The brand row needs both ProductInShop and more than one item in the brand list.
                this.tblrCategorey.Visible = productType == Lanvoza.Common.ProductType.ProductInShop && this.dropBrandCategories.Items.Count > 1;
            }
        }
        /// <summary>
        /// 编辑时隐藏库存，以及后台批发，团购，秒杀标签
        /// </summary>
        public void EditDisplayControl()
        {
            // This overrides the stock row visibility set by DisplayControls, so it must be called
            // after DisplayControls to keep the row hidden.
            if (this.tblrStock != null)
            {
                this.tblrStock.Visible = false;
            }
            if (this.tblEditSale != null)
            {
                this.tblEditSale.Visible = false;
            }
        }

        #region properties

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? StartTime
        {
            get
            {
                // Null when the skin has no start time row; Valid then returns
                // ProductGroupStartTimeNull for group and panic sales.
                if (this.calStartTime == null)
                {
                    return null;
                }
                return this.calStartTime.SelectedDate;
            }
            set
            {
                // Writes to a missing calendar are ignored. This rule holds for every nullable
                // property setter below that checks its control.
                if (this.calStartTime != null)
                {
                    this.calStartTime.SelectedDate = value;
                }
            }
        }
        /// <summary>
        /// 截止时间
        /// </summary>
        public DateTime? ClosingTime
        {
            get
            {
                if (this.calClosingTime == null)
                {
                    return null;
                }
                return this.calClosingTime.SelectedDate;
            }
            set
            {
                if (this.calClosingTime != null)
                {
                    this.calClosingTime.SelectedDate = value;
                }
            }
        }

        /// <summary>
        /// 秒杀商品原价
        /// </summary>
        public decimal? OriginalPrice
        {
            get
            {
                if (this.txtOriginalPrice == null)
                {
                    return null;
                }
                decimal r;
                // TryParse uses the current culture, while the setter writes "F2" text in the
                // current culture too, so both directions agree. Empty or unparsable text reads as
                // null rather than zero.
                if (string.IsNullOrEmpty(this.txtOriginalPrice.Text) || !decimal.TryParse(this.txtOriginalPrice.Text, out r))
                {
                    return null;
                }
                return r;
            }
            set
            {
                if (this.txtOriginalPrice != null)
                {
                    if (value.HasValue)
                    {
                        // "F2" keeps two decimals, so 12.5 shows as "12.50" and 3 as "3.00".
                        this.txtOriginalPrice.Text = value.Value.ToString("F2");
                    }
                    else
                    {
                        this.txtOriginalPrice.Text = string.Empty;
                    }
                }
            }
        }
        /// <summary>
        /// 秒杀总数量
        /// </summary>
        public int? QuantityLimit
        {
            get
            {
                if (this.txtQuantityLimit == null)
                {
                    return null;
                }
                int r;
                // Text beyond the int range, such as "3000000000", fails TryParse and reads as
                // null.
                if (string.IsNullOrEmpty(this.txtQuantityLimit.Text) || !int.TryParse(this.txtQuantityLimit.Text, out r))
                {
                    return null;
                }
                return r;
            }
            set
            {
                if (this.txtQuantityLimit != null)
                {
                    if (value.HasValue)
                    {
                        // Integers are written with the invariant culture, so no group separators
                        // appear, and int.TryParse reads them back.
                        this.txtQuantityLimit.Text = value.Value.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        this.txtQuantityLimit.Text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// 团购数量
        /// </summary>
        public int? Quantity
        {
            get
            {
                if (this.txtQuantity == null)
                {
                    return null;
                }
                int r;
                // Both an empty box and a non-number read as null, and Valid reports either one as
                // ProductGroupQuantityNull for group sales.
                if (string.IsNullOrEmpty(this.txtQuantity.Text) || !int.TryParse(this.txtQuantity.Text, out r))
                {
                    return null;
                }
                return r;
            }
            set
            {
                if (this.txtQuantity != null)
                {
                    if (value.HasValue)
                    {
                        this.txtQuantity.Text = value.Value.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        this.txtQuantity.Text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// 分类Id
        /// </summary>
        public int CategoryId
        {
            get
            {
                // Delegates to the attribute list without a null check, so a skin without
                // dlstAttributes throws here.
                return this.dlstAttributes.CategoryId;
            }
            set
            {
                this.dlstAttributes.CategoryId = value;
            }
        }

        public Dictionary<int, string> AttributeValues
        {
            get
            {
                // Returns the attribute list's own map of attribute id to value; LoadFromProduct
                // builds that map from product.Attributes.
                return this.dlstAttributes.AttributeValues;
            }
            set
            {
                this.dlstAttributes.AttributeValues = value;
            }
        }
        public string Category
        {
            get
            {
                // Display-only category path label; LoadFromProduct fills it and FillProduct does
                // not read it back.
                return litProudctCategory.Text;
            }
            set
            {
                litProudctCategory.Text = value;
            }
        }
        /// <summary>
        /// 商品类型
        /// </summary>
        public string ProductType
        {
            get
            {
                return this.litProductType.Text;
            }
            set
            {
                this.litProductType.Text = value;
            }
        }
        /// <summary>
        /// 销售类型
        /// </summary>
        public string AuctionTypeText
        {
            get
            {
                return this.litAuctionType.Text;
            }
            set
            {
                this.litAuctionType.Text = value;
            }
        }
        /// <summary>
        /// ProductName
        /// </summary>
        public string ProductName
        {
            get
            {
                // Reads the name box without a null check and trims it, so leading and trailing
                // spaces never reach Valid or FillProduct.
                return this.txtProductName.Text.Trim();
            }
            set
            {
                this.txtProductName.Text = value;
            }
        }
        /// <summary>
        /// ShortDescription
        /// </summary>
        public string ShortDescription
        {
            get
            {
                if (this.txtDescription == null)
                {
                    return null;
                }
                // The text is trimmed on read but not on write, so loaded text is shown exactly as
                // stored.
                return this.txtDescription.Text.Trim();
            }
            set
            {
                if (this.txtDescription != null)
                {
                    this.txtDescription.Text = value;
                }
            }
        }
        /// <summary>
        /// 商品详细描述
        /// </summary>
        public string Description
        {
            get
            {
                if (this.fckLongDescription == null)
                {
                    return null;
                }
                // Returns the editor's raw HTML value, or null when the skin has no editor.
                return this.fckLongDescription.Value;
            }
            set
            {
                if (this.fckLongDescription != null)
                {
                    this.fckLongDescription.Value = value;
                }
            }
        }
        /// <summary>
        /// SKU
        /// </summary>
        public string SKU
        {
            get
            {
                if (this.txtSKU == null)
                {
                    return null;
                }
                return this.txtSKU.Text.Trim();
            }
            set
            {
                if (this.txtSKU != null)
                {
                    this.txtSKU.Text = value;
                }
            }
        }
        /// <summary>
        /// 库存
        /// </summary>
        public int? Stock
        {
            get
            {
                if (this.txtStock == null)
                {
                    return null;
                }
                int r;
                // Null here means no stock was entered; FillProduct stores it as null unless the
                // product is virtual.
                if (string.IsNullOrEmpty(this.txtStock.Text) || !int.TryParse(this.txtStock.Text, out r))
                {
                    return null;
                }
                return r;
            }
            set
            {
                if (this.txtStock != null)
                {
                    if (value.HasValue)
                    {
                        this.txtStock.Text = value.Value.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        this.txtStock.Text = string.Empty;
                    }
                }
            }
        }
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal? CostPrice
        {
            get
            {
                if (this.txtCostPrice == null)
                {
                    return null;
                }
                decimal r;
                if (string.IsNullOrEmpty(this.txtCostPrice.Text) || !decimal.TryParse(this.txtCostPrice.Text, out r))
                {
                    return null;
                }
                return r;
            }
            set
            {
                if (this.txtCostPrice != null)
                {
                    if (value.HasValue)
                    {
                        // Written with two decimals, like the other price fields.
                        this.txtCostPrice.Text = value.Value.ToString("F2");
                    }
                    else
                    {
                        this.txtCostPrice.Text = string.Empty;
                    }
                }
            }
        }
        /// <summary>
        /// 市场价
        /// </summary>
        public decimal? MarketPrice
        {
            get
            {
                if (this.txtMarketPrice == null)
                {
                    return null;
                }
                decimal r;
                if (string.IsNullOrEmpty(this.txtMarketPrice.Text) || !decimal.TryParse(this.txtMarketPrice.Text, out r))
                {
                    return null;
                }
                return r;
            }
            set
            {
                if (this.txtMarketPrice != null)
                {
                    if (value.HasValue)
                    {
                        this.txtMarketPrice.Text = value.Value.ToString("F2");
                    }
                    else
                    {
                        this.txtMarketPrice.Text = string.Empty;
                    }
                }
            }
        }
        /// <summary>
        /// 销售价
        /// </summary>
        public decimal? SalePrice
        {
            get
            {
                decimal r;
                // Unlike the other price properties, this one reads txtSalePrice without a null
                // check, so the skin must contain the sale price box.
                if (string.IsNullOrEmpty(this.txtSalePrice.Text) || !decimal.TryParse(this.txtSalePrice.Text, out r))
                {
                    return null;
                }
                return r;
            }
            set
            {
                if (value.HasValue)
                {
                    this.txtSalePrice.Text = value.Value.ToString("F2");
                }
                else
                {
                    this.txtSalePrice.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// 是否参加会员打折
        /// </summary>
        public bool ParticipateInDiscount
        {
            get
            {
                // Reads false when the skin has no discount row, so FillProduct then stores false.
                if (this.radlParticipateInDiscount == null)
                {
                    return false;
                }
                return this.radlParticipateInDiscount.SelectedValue;
            }
            set
            {
                if (this.radlParticipateInDiscount != null)
                {
                    this.radlParticipateInDiscount.SelectedValue = value;
                }
            }
        }


        /// <summary>
        /// 赠送给会员积分
        /// </summary>
        public int? Points
        {
            get
            {
                if (this.txtPoints == null)
                {
                    return null;
                }
                int r;
                // Points are read as whole numbers, so "10.5" fails TryParse and reads as null.
                if (string.IsNullOrEmpty(this.txtPoints.Text) || !int.TryParse(this.txtPoints.Text, out r))
                {
                    return null;
                }
                return r;
            }
            set
            {
                if (this.txtPoints != null)
                {
                    if (value.HasValue)
                    {
                        this.txtPoints.Text = value.Value.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        this.txtPoints.Text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// 计量单位
        /// </summary>
        public string Unit
        {
            get
            {
                if (this.txtUnit == null)
                {
                    return null;
                }
                return this.txtUnit.Text.Trim();
            }
            set
            {
                if (this.txtUnit != null)
                {
                    this.txtUnit.Text = value;
                }
            }
        }

        /// <summary>
        /// 重量
        /// </summary>
        public int? Weight
        {
            get
            {
                if (this.txtWeight == null)
                {
                    return null;
                }
                int r;
                // Weight is an integer, so decimal text such as "1.5" reads as null.
                if (string.IsNullOrEmpty(this.txtWeight.Text) || !int.TryParse(this.txtWeight.Text, out r))
                {
                    return null;
                }
                return r;
            }
            set
            {
                if (this.txtWeight != null)
                {
                    if (value.HasValue)
                    {
                        this.txtWeight.Text = value.Value.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        this.txtWeight.Text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// 品牌id
        /// </summary>
        public int? BrandId
        {
            get
            {
                if (this.dropBrandCategories == null)
                {
                    return null;
                }
                // The selected brand comes from the list's own SelectedValue, which may itself be
                // null.
                return this.dropBrandCategories.SelectedValue;
            }
            set
            {
                if (this.dropBrandCategories != null)
                {
                    this.dropBrandCategories.SelectedValue = value;
                }
            }
        }

        /// <summary>
        /// 供货商id
        /// </summary>
        public int? SupplierId
        {
            get
            {
                if (this.dropSuppliers == null)
                {
                    return null;
                }
                // Read and written even when DisplayControls hid the supplier row, so a hidden
                // one-item list still supplies its selection.
                return this.dropSuppliers.SelectedValue;
            }
            set
            {
                if (this.dropSuppliers != null)
                {
                    this.dropSuppliers.SelectedValue = value;
                }
            }
        }
        /// <summary>
        /// Title
        /// </summary>
        public string Title
        {
            get
            {
                if (this.txtTitle == null)
                {
                    return null;
                }
                // Page title text, trimmed on read; FillProduct HTML-encodes it into
                // product.Title.
                return this.txtTitle.Text.Trim();
            }
            set
            {
                if (this.txtTitle != null)
                {
                    this.txtTitle.Text = value;
                }
            }
        }
        /// <summary>
        /// Meta_Description
        /// </summary>
        public string MetaDescription
        {
            get
            {
                if (this.txtMetaDescription == null)
                {
                    return null;
                }
                return this.txtMetaDescription.Text.Trim();
            }
            set
            {
                if (this.txtMetaDescription != null)
                {
                    this.txtMetaDescription.Text = value;
                }
            }
        }
        /// <summary>
        /// Meta_Keywords
        /// </summary>
        public string MetaKeywords
        {
            get
            {
                if (this.txtMetaKeywords == null)
                {
                    return null;
                }
                return this.txtMetaKeywords.Text.Trim();
            }
            set
            {
                if (this.txtMetaKeywords != null)
                {
                    this.txtMetaKeywords.Text = value;
                }
            }
        }
        /// <summary>
        /// DisplayRecommended
        /// </summary>
        public bool DisplayRecommended
        {
            get
            {
                if (this.chklSaleOptions == null)
                {
                    // Reads false when the skin has no sale options list, and writes are then
                    // ignored; the next three flags follow the same rule.
                    return false;
                }
                return this.chklSaleOptions.DisplayRecommended;
            }
            set
            {
                if (this.chklSaleOptions != null)
                {
                    this.chklSaleOptions.DisplayRecommended = value;
                }
            }
        }
        /// <summary>
        /// DisplayLatest
        /// </summary>
        public bool DisplayLatest
        {
            get
            {
                if (this.chklSaleOptions == null)
                {
                    return false;
                }
                return this.chklSaleOptions.DisplayLatest;
            }
            set
            {
                if (this.chklSaleOptions != null)
                {
                    this.chklSaleOptions.DisplayLatest = value;
                }
            }
        }
        /// <summary>
        /// DisplayHotsale
        /// </summary>
        public bool DisplayHotsale
        {
            get
            {
                if (this.chklSaleOptions == null)
                {
                    return false;
                }
                return this.chklSaleOptions.DisplayHotsale;
            }
            set
            {
                if (this.chklSaleOptions != null)
                {
                    this.chklSaleOptions.DisplayHotsale = value;
                }
            }
        }
        /// <summary>
        /// DisplaySpecialOffer
        /// </summary>
        public bool DisplaySpecialOffer
        {
            get
            {
                if (this.chklSaleOptions == null)
                {
                    return false;
                }
                return this.chklSaleOptions.DisplaySpecialOffer;
            }
            set
            {
                if (this.chklSaleOptions != null)
                {
                    this.chklSaleOptions.DisplaySpecialOffer = value;
                }
            }
        }
        /// <summary>
        /// Upselling
        /// </summary>
        public bool Upselling
        {
            get
            {
                if (this.radlPublishOptions == null)
                {
                    // Reads true when the skin has no publish options list, so missing options
                    // mean upselling rather than storage.
                    return true;
                }
                return this.radlPublishOptions.SelectedValue == PublishOption.Upselling;
            }
            set
            {
                if (this.radlPublishOptions != null)
                {
                    // False maps to PutInStorage, so this boolean covers only those two publish
                    // options.
                    if (value)
                    {
                        this.radlPublishOptions.SelectedValue = PublishOption.Upselling;
                    }
                    else
                    {
                        this.radlPublishOptions.SelectedValue = PublishOption.PutInStorage;
                    }
                }
            }
        }

        public FileUpload ImageUpload
        {
            // The upload control for the product image, or null when the skin has none; callers
            // must check for null before reading the posted file.
            get { return this.fileUpload; }
        }
        #endregion
    }
}
