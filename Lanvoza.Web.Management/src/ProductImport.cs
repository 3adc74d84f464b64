/*
 * Reads an uploaded product XML file in the layout that ProductExporter writes and recreates each
 * product in the catalog. ProductImport checks the upload, reads whether the products are
 * upselling from the query string, and optionally sets up a CostPriceCalculator. It then calls
 * ProductImporter.Load followed by Import. Import maps each Product element to a ProductInfo,
 * resolves category, type and attribute names to IDs, and writes embedded base64 images to disk.
 * It deletes any existing product with the same SKU before adding the new one. Count and LastError
 * report the result after Import.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web;
using System.Xml;
using Lanvoza.Web.Controls;
using Lanvoza.SystemServices;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Commodities.Components;
using Lanvoza.Promotions.Components;
using Lanvoza.SalesManagement.Components;

namespace Lanvoza.Web.Management
{
    /// <summary>
    /// Admin page for the import upload and its optional cost-price settings.
    /// </summary>
    [PrivilegeCheck(Privilege.MainOperation)]
    [ParseChildren(true)]
    public class ProductImport : AdminFramedTemplatedWebControl
    {
        private IButton btnUploadButton;
        private RadioButtonList rblCostPrice;
        private DropDownList dropCostPriceType;
        private DropDownList dropCostPriceOpreate;
        private TextBox txtCostPrice;

        protected override void AttachChildControls()
        {
            this.btnUploadButton = ButtonManager.Create(this.FindControl("btnUploadButton"));
            this.rblCostPrice = (RadioButtonList)this.FindControl("rblCostPrice");
            this.dropCostPriceType = (DropDownList)this.FindControl("dropCostPriceType");
            this.dropCostPriceOpreate = (DropDownList)this.FindControl("dropCostPriceOpreate");
            this.txtCostPrice = (TextBox)this.FindControl("txtCostPrice");

            this.btnUploadButton.Click += new EventHandler(btnUploadButton_Click);
            // Each cost-price control calls the client-side onCostPriceFocus function when it gets
            // focus.
            this.dropCostPriceType.Attributes.Add("onfocus", "onCostPriceFocus();");
            this.dropCostPriceOpreate.Attributes.Add("onfocus", "onCostPriceFocus();");
            this.txtCostPrice.Attributes.Add("onfocus", "onCostPriceFocus();");
        }

        /// <summary>
        /// Accepts the first posted file only when it is non-empty, its name ends in ".xml" (any
        /// case) and its content type is exactly text/xml, compared without case. It then loads and
        /// imports it and reports the count.
        /// </summary>
        private void btnUploadButton_Click(object sender, EventArgs e)
        {
            HttpPostedFile file = HttpContext.Current.Request.Files[0];
            if ((file.ContentLength <= 0)
                || !file.FileName.EndsWith(@".xml", true, null)
                || string.Compare(file.ContentType, "text/xml", true) != 0)
			{
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductImport", "IDS_ImportInvalidFile"), false);
                return;
			}

            // Every imported product gets the same upselling flag. It is true only when the query
            // string value "upselling" is exactly "1", and the file's own Upselling elements are
            // ignored.
            bool isUpselling = string.Compare(HttpContext.Current.Request.QueryString.Get("upselling"), "1") == 0;
            CostPriceCalculator costPriceCalculator = null;
            // The calculator is created only when the radio list value parses to true. Otherwise
            // imported products keep the cost price ProductInfo starts with.
            if (Convert.ToBoolean(rblCostPrice.SelectedValue))
            {
                costPriceCalculator = new CostPriceCalculator(dropCostPriceType.SelectedValue, dropCostPriceOpreate.SelectedValue, txtCostPrice.Text);
            }

            ProductImporter pi = new ProductImporter(isUpselling, costPriceCalculator);
            if (!pi.Load(file))
            {
                this.ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductImport", "IDS_ImportInvalidFile"), false);
                return;
            }

            // On failure the message still shows how many products were added before, or after,
            // the failing ones, together with the last failure status.
            if (pi.Import())
                this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("ProductImport", "IDS_ImportSuccess"), pi.Count), true);
            else
                this.ShowMsg(string.Format((string)HttpContext.GetGlobalResourceObject("ProductImport", "IDS_ImportFailed"), pi.Count, pi.LastError.ToString()), false);
        }
    }

    /// <summary>
    /// Derives a cost price from a product's market or sale price, one operator and a number. All
    /// three are kept as the raw strings taken from the page controls.
    /// </summary>
    public class CostPriceCalculator
    {
        private string _priceType;
        private string _operate;
        private string _value;

        public CostPriceCalculator(string priceType, string operate, string value)
        {
            this._priceType = priceType;
            this._operate = operate;
            this._value = value;
        }

        /// <summary>
        /// Starts from MarketPrice or SalePrice, matched without case, then applies the operator.
        /// For example, SalePrice 100 with "*" and "0.8" gives 80, and with "-" and "150" gives
        /// -50, which becomes null. An unmatched price type leaves result null, and null stays null
        /// through the arithmetic.
        /// </summary>
        public decimal? GetCostPrice(ProductInfo productInfo)
        {
            decimal? result = null;

            try
            {
                if (string.Compare(_priceType, "MarketPrice", true) == 0)
                {
                    result = productInfo.MarketPrice;
                }
                if (string.Compare(_priceType, "SalePrice", true) == 0)
                {
                    result = productInfo.SalePrice;
                }

                // An unknown operator leaves the base price unchanged. A value that fails to
                // convert, or division by zero, throws into the empty catch before the assignment,
                // so the base price is kept.
                switch (_operate)
                {
                    case "+":
                        result = result + Convert.ToDecimal(_value);
                        break;
                    case "-":
                        result = result - Convert.ToDecimal(_value);
                        break;
                    case "*":
                        result = result * Convert.ToDecimal(_value);
                        break;
                    case "/":
                        result = result / Convert.ToDecimal(_value);
                        break;
                }
            }
            catch { }

            // Zero or negative results are returned as null, meaning no cost price.
            if ((result <= 0) && result.HasValue) { result = null; }
            return result;
        }
    }

    /// <summary>
    /// Holds the parsed document and the running results of one import. Load must succeed before
    /// Import is called.
    /// </summary>
    public class ProductImporter
    {
        private XmlDocument _doc;
        private int _count;
        private ProductActionStatus _lastError;
        private bool _isUpselling;
        CostPriceCalculator _costPriceCalculator;

        public ProductImporter(bool isUpselling, CostPriceCalculator costPriceCalculator)
        {
            this._doc = new XmlDocument();
            // With no resolver, the document does not fetch external resources such as DTDs while
            // loading.
            this._doc.XmlResolver = null;
            this._count = 0;
            this._isUpselling = isUpselling;
            this._costPriceCalculator = costPriceCalculator;
        }

        /// <summary>
        /// Returns false for any parse failure, so a malformed or non-XML upload is reported
        /// instead of thrown.
        /// </summary>
        public bool Load(HttpPostedFile file)
        {
            try { this._doc.Load(file.InputStream); }
            catch { return false;}
            return true;
        }

        /// <summary>
        /// Adds one catalog product per /Lanvoza/Products/Product node and counts the successes. It
        /// keeps going after a failed add and returns false if any add failed.
        /// </summary>
        public bool Import()
        {
            this._lastError = ProductActionStatus.Success;

            XmlNodeList productNodes = this._doc.SelectNodes("/Lanvoza/Products/Product");
            // Walks the nodes from last to first. If two nodes share a SKU, the earlier one in the
            // file is added last, and because of the SKU check below it is the copy that remains.
            for (int i = productNodes.Count - 1; i >= 0; i--)
			{
                XmlNode productNode = productNodes[i];

                ProductInfo p = new ProductInfo();
                // Every listed child element must exist. A missing one makes the indexer return
                // null, and Import does not catch the resulting exception.
                p.ProductName = productNode["ProductName"].InnerText;
                p.CategoryId = this.GetCategoryIdByName(productNode["Category"].InnerText);
                p.TypeId = this.GetProductTypeIdByName(productNode["Type"].InnerText);
                p.SKU = productNode["SKU"].InnerText;
                p.ShortDescription = productNode["ShortDescription"].InnerText;
                p.Unit = productNode["Unit"].InnerText;
                p.Weight = this.String2Int32(productNode["Weight"].InnerText);
                p.Description = productNode["Description"].InnerText;
                p.Title = productNode["Title"].InnerText;
                p.Meta_Description = productNode["Meta_Description"].InnerText;
                p.Meta_Keywords = productNode["Meta_Keywords"].InnerText;
                p.Recommended = String2Boolean(productNode["Recommended"].InnerText);
                p.Latest = String2Boolean(productNode["Latest"].InnerText);
                p.Hotsale = String2Boolean(productNode["Hotsale"].InnerText);
                p.SpecialOffer = String2Boolean(productNode["SpecialOffer"].InnerText);
                p.MarketPrice = String2Decimal(productNode["MarketPrice"].InnerText);
                p.Upselling = this._isUpselling;
                p.SalePrice = String2Decimal(productNode["SalePrice"].InnerText);
                p.Stock = String2Int32(productNode["Stock"].InnerText);
                p.QuantityLimit = String2Int32(productNode["QuantityLimit"].InnerText);
                p.MinQuantity = String2Int32(productNode["MinQuantity"].InnerText);
                p.AddedDate = String2DateTime(productNode["AddedDate"].InnerText);
                p.VistiCounts = String2Int32(productNode["VistiCounts"].InnerText);

                // An http(s) value is kept as a link, and other values are decoded from base64 and
                // saved under the given folder.
                p.ThumbnailsUrl = this.SaveImage("/Storage/Thumbnails/", productNode["Thumbnails"].InnerText);
                p.InFocusImageUrl = this.SaveImage("/Storage/Original/", productNode["InFocusImage"].InnerText);

                // This runs after MarketPrice and SalePrice are parsed, because the calculator
                // reads them from p.
                if (this._costPriceCalculator != null)
                {
                    p.CostPrice = this._costPriceCalculator.GetCostPrice(p);
                }

                //Validation
                if ((p.Weight <= 0 ) && p.Weight.HasValue) { p.Weight = null; }
                // Unparsable numbers arrive as 0 from the helpers. This block turns zero or
                // negative values into null, so they are treated as not set. Stock is not adjusted
                // here.
                if ((p.QuantityLimit <= 0) && p.QuantityLimit.HasValue) { p.QuantityLimit = null; }
                if ((p.MarketPrice <= 0) && p.MarketPrice.HasValue) { p.MarketPrice = null; }
                if ((p.CostPrice <= 0) && p.CostPrice.HasValue) { p.CostPrice = null; }
                
                // Each SKU's option names and values are joined with commas and split again, which
                // pairs them by position. An empty entry or an embedded comma changes how many
                // names and values there are.
                SKUItemCollection skus = new SKUItemCollection();
                SKUItem sku;
                foreach (XmlNode skuNode in productNode["SKUs"].ChildNodes)
                {
                    string stkeys = string.Empty, stvalues = string.Empty;
                    foreach (XmlNode vNode in skuNode["Values"].ChildNodes)
                    {
                        stkeys += vNode.Attributes["Name"].Value + ",";
                        stvalues += vNode.Attributes["Value"].Value + ",";
                    }
                    string[] keys = stkeys.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    string[] values = stvalues.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    sku = new SKUItem(keys, values);
                    sku.SKU = skuNode["Id"].InnerText;
                    sku.Price = this.String2Decimal(skuNode["Price"].InnerText);
                    sku.Stock = this.String2Int32(skuNode["Stock"].InnerText);
                    skus.Add(sku);
                }
                //Add Default SKU
                if (skus.Count <= 0)
                {
                    // A product needs at least one SKU, so one is built from the product's SKU
                    // code and stock with price 0.
                    sku = new SKUItem();
                    sku.SKU = p.SKU;
                    sku.Stock = p.Stock;
                    sku.Price = 0;
                    skus.Add(sku);
                }

                IList<AttributeValueInfo> attributes = new List<AttributeValueInfo>();
                AttributeValueInfo attributeInfo;
                foreach (XmlNode attributeNode in productNode["Attributes"].ChildNodes)
                {
                    attributeInfo = new AttributeValueInfo();
                    // Attribute names are resolved only within the product's type. An unknown type
                    // searches type 0.
                    attributeInfo.AttributeId = this.GetAttributeIdByName(p.TypeId.HasValue ? p.TypeId.Value : 0, attributeNode["Name"].InnerText);
                    attributeInfo.ValueStr = attributeNode["Values"].InnerText;

                    // Attributes whose name does not resolve, so the ID stays 0, are dropped.
                    if (attributeInfo.AttributeId > 0)
                    {
                        attributes.Add(attributeInfo);
                    }
                }

                ArrayList alImageUrl = new ArrayList();
                // Album images keep the file's order, and each is saved or kept as a link in the
                // same way as the thumbnail.
                foreach (XmlNode imageNode in productNode["Images"].ChildNodes)
                {
                    alImageUrl.Add(this.SaveImage("/Storage/Album/", imageNode.InnerText));
                }

                //删除重复的商品
                int _productId = ProductCatalog.GetProductIdBySku(p.SKU);
                // A positive ID means the SKU already exists, so that product is deleted and
                // re-added rather than duplicated.
                if (_productId > 0)
                {
                    IList<int> _productIdList = new List<int>();
                    _productIdList.Add(_productId);
                    ProductCatalog.DeleteProduct(_productIdList);
                }
                // No related product IDs or accessories are imported, so empty lists are passed.
                ProductActionStatus status = ProductCatalog.AddProduct(p, skus, attributes, alImageUrl, new List<int>(), new List<ProductAccessoriesInfo>());
                if (status == ProductActionStatus.Success)
                {
                    this._count++;
                }
                else
                {
                    // Only the most recent failure status is kept, and the loop goes on to the
                    // next product.
                    this._lastError = status;
                }
            }

            return this._lastError == ProductActionStatus.Success;
        }

        public int Count { get { return this._count; } }
	    public ProductActionStatus LastError { get { return this._lastError; } }

        #region Helpers

        /// <summary>
        /// Any conversion failure, including null, empty or overflowing text, gives 0.
        /// </summary>
        private int String2Int32(string s)
        {
            int result = 0;
            try { result = Convert.ToInt32(s); }
            catch { }
            return result;
        }

        private decimal String2Decimal(string s)
        {
            decimal result = 0;
            try { result = Convert.ToDecimal(s); }
            catch { }
            return result;
        }

        /// <summary>
        /// Only "true" in any case is true. Empty text and all other values, including "1", are
        /// false.
        /// </summary>
        private bool String2Boolean(string s)
        {
            if (string.IsNullOrEmpty(s)) { return false; }
            return string.Compare(s, "TRUE", true) == 0;
        }

        /// <summary>
        /// Unparsable text gives DateTime.MinValue, whose year 1 is below 1753, so the current time
        /// is used. Any parsed date before 1753 is replaced the same way.
        /// </summary>
        private DateTime String2DateTime(string s)
        {
            DateTime result = DateTime.MinValue;
            try { result = Convert.ToDateTime(s); }
            catch { }
            if (result.Year < 1753) { result = DateTime.Now; }
            return result;
        }

        /// <summary>
        /// Returns an empty string for empty data, and the text itself if it starts with "http" in
        /// any case. Otherwise it decodes base64 and writes a new file. Invalid base64 throws and
        /// is not caught here.
        /// </summary>
        private string SaveImage(string dir, string strData)
        {
            if (string.IsNullOrEmpty(strData)) { return string.Empty; }

            //如果是http开头，直接返回地址
            if (strData.StartsWith("http", StringComparison.CurrentCultureIgnoreCase)) { return strData; }

            Guid guid = Guid.NewGuid();
            // The name is a dash-free GUID with a .jpg extension, for example
            // "/Storage/Album/3f2a…c9.jpg", whatever the actual image format is.
            string fileName = dir + guid.ToString().Replace("-", string.Empty) + ".jpg";
            File.WriteAllBytes(HttpContext.Current.Server.MapPath(Globals.ApplicationPath + fileName), Convert.FromBase64String(strData));
            return fileName;
        }

        /// <summary>
        /// Reloads all categories on every call and returns the first whose Name matches without
        /// case, or 0 if the name is empty or has no match.
        /// </summary>
        private int GetCategoryIdByName(string name)
        {
            if (string.IsNullOrEmpty(name)) { return 0; }

            DataTable dtCategories = ProductCatalog.GetCategories();
            foreach (DataRow row in dtCategories.Rows)
            {
                if (string.Compare(row["Name"].ToString(), name, true) == 0)
                {
                    return Convert.ToInt32(row["CategoryId"]);
                }
            }
            return 0;
        }

        /// <summary>
        /// The same first-match, case-insensitive search over all product types, with 0 meaning not
        /// found.
        /// </summary>
        private int GetProductTypeIdByName(string name)
        {
            if (string.IsNullOrEmpty(name)) { return 0; }

            IList<ProductTypeInfo> types = Lanvoza.Commodities.Components.ProductTypes.GetProductTypes();
            foreach (ProductTypeInfo type in types)
            {
                if (string.Compare(type.TypeName, name, true) == 0)
                {
                    return type.TypeId;
                }
            }
            return 0;
        }

        /// <summary>
        /// Searches only the attributes of the given type, with 0 meaning not found. The import
        /// loop uses that 0 to drop the attribute.
        /// </summary>
        private int GetAttributeIdByName(int productType, string name)
        {
            if (string.IsNullOrEmpty(name)) { return 0; }

            IList<AttributeInfo> attributes = Lanvoza.Commodities.Components.ProductTypes.GetAttributes(productType);
            foreach (AttributeInfo attribute in attributes)
            {
                if (string.Compare(attribute.AttributeName, name, true) == 0)
                {
                    return attribute.AttributeId;
                }
            }
            return 0;
        }

        #endregion
    }
}
