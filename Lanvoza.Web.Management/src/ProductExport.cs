/*
 * Lets an administrator pick filters, then streams every matching product to the browser as a
 * downloadable XML file instead of a page. ProductExport builds a ProductQuery from the filter
 * controls and hands the resulting rows to ProductExporter. WriteXml takes over the current HTTP
 * response, writes the root element and calls WriteProducts, which writes each product and its
 * Images, Attributes and SKUs sections. Each image is either embedded as base64 bytes read from
 * disk or written as an absolute URL built from the current request. The exporter keeps one
 * XmlWriter in a field, so WriteXml must run first and opens it for the section writers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Xml;
using System.Text;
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
    /// Admin page that holds the export filters. Its search button either sends the XML file or
    /// shows a not-found message.
    /// </summary>
    [PrivilegeCheck(Privilege.MainOperation)]
    [ParseChildren(true)]
    public class ProductExport : AdminFramedTemplatedWebControl
    {
        /// <summary>
        /// Gets its two items only on the first load. Index 0 is the "selling" entry, which
        /// btnSearch_Click turns into Upselling = true.
        /// </summary>
        private DropDownList dropUpselling;

        private ProductCategoriesDropDownList dropCategories;
        private BrandCategoriesDropDownList dropBrandCategories;

        private TextBox txtSearchText;
        private TextBox txtSKU;
        private RadioButtonList rblImages;

        private IButton btnSearch;

        /// <summary>
        /// Ends the request with a redirect to /Admin/ unless the Referer header contains "/ADMIN",
        /// compared without regard to case. A missing Referer also redirects.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            string referer = System.Web.HttpContext.Current.Request.ServerVariables["HTTP_REFERER"];
            if (string.IsNullOrEmpty(referer) || referer.IndexOf("/ADMIN", StringComparison.CurrentCultureIgnoreCase) < 0)
            {
                // Passing true ends the response here, so nothing after this call runs for the
                // request.
                System.Web.HttpContext.Current.Response.Redirect("/Admin/", true);
            }
        }

        /// <summary>
        /// Looks up the template's child controls by ID. The click handler is wired on every
        /// request so the postback event can fire. Items and data binding happen only on the first
        /// load, because on postback the selections come back from view state.
        /// </summary>
        protected override void AttachChildControls()
        {
            this.dropUpselling = (DropDownList)this.FindControl("dropUpselling");
            this.dropCategories = (ProductCategoriesDropDownList)this.FindControl("dropCategories");
            this.dropBrandCategories = (BrandCategoriesDropDownList)this.FindControl("dropBrandCategories");
            this.btnSearch = ButtonManager.Create(this.FindControl("btnSearch"));
            this.txtSKU = (TextBox)this.FindControl("txtSKU");
            this.txtSearchText = (TextBox)this.FindControl("txtSearchText");
            this.rblImages = (RadioButtonList)this.FindControl("rblImages");

            this.btnSearch.Click += new EventHandler(btnSearch_Click);

            if (!this.Page.IsPostBack)
            {
                // Runs the client-side onSubmit function before the button posts back.
                this.btnSearch.Attributes.Add("onclick", "onSubmit();");

                this.dropUpselling.Items.Add((string)HttpContext.GetGlobalResourceObject("ProductExport", "IDS_Selling"));
                this.dropUpselling.Items.Add((string)HttpContext.GetGlobalResourceObject("ProductExport", "IDS_Instock"));
                this.dropCategories.DataBind();
                this.dropBrandCategories.DataBind();

            }

            Lanvoza.Web.Controls.CheckBoxField.RegisterClientCheckEvents(this.Page, this.Page.Form.ClientID);
        }

        /// <summary>
        /// Turns the filters into a query and streams the matching products. The response either
        /// becomes the XML file or shows a message, never both.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            ProductQuery q = new ProductQuery();
            q.Upselling = (dropUpselling.SelectedIndex == 0);
            q.Keywords = txtSearchText.Text;
            q.SKU = txtSKU.Text;
            q.CategoryId = dropCategories.SelectedValue;
            q.BrandId = dropBrandCategories.SelectedValue;
            // Asks for one page of up to 65535 rows, so a single call returns every match up to
            // that limit.
            q.Page.PageSize = 65535;
            q.Page.PageIndex = 1;

            DataTable dt = (DataTable)ProductCatalog.GetProducts(q).Data;
            if (dt.Rows.Count > 0)
            {
                // The radio list value must parse as a Boolean ("True"/"False"). True embeds image
                // bytes and false writes image URLs.
                ProductExporter pe = new ProductExporter(dt, Convert.ToBoolean(rblImages.SelectedValue));
                pe.WriteXml();
            }
            else
            {
                // Shown only when no rows match. When rows match, the page output is replaced by
                // the file.
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductExport", "IDS_NotFound"), false);
            }
        }
    }

    /// <summary>
    /// Writes a DataTable of products as the XML document that ProductImporter reads. Each instance
    /// writes one response through the shared _writer field.
    /// </summary>
    public class ProductExporter
    {
        private const bool EXPORT_IMAGES = false;
        private const string FILENAME = "Lanvoza_Products.xml";
        private const string VERSION = "5.4.1";

        private XmlWriter _writer;
        private DataTable _dataTable;
        private bool _includeImages;
        /// <summary>
        /// The same encoding goes to the XmlTextWriter and to the response header, so the declared
        /// charset matches the bytes.
        /// </summary>
        private Encoding ENCODING = Encoding.UTF8;

        public ProductExporter(DataTable products, bool includeImages)
        {
            this._dataTable = products;
            this._includeImages = includeImages;
        }

        /// <summary>
        /// Replaces the current response with the XML download. It sets the content type and
        /// attachment file name, clears any buffered page output, then writes the document.
        /// </summary>
        public void WriteXml()
        {
            HttpResponse response = System.Web.HttpContext.Current.Response;
            this._writer = new XmlTextWriter(response.OutputStream, ENCODING);
            response.ContentType = "text/xml";
            response.ContentEncoding = ENCODING;
            response.AddHeader("Content-Disposition", "attachment; filename=" + ProductExporter.FILENAME);
            // Runs before anything is written through _writer, so only the page content buffered
            // so far is discarded and the XML stays.
            response.Clear();

            this._writer.WriteStartDocument();
            this._writer.WriteStartElement("Lanvoza");
            this._writer.WriteAttributeString("Version", ProductExporter.VERSION);

            WriteProducts();

            this._writer.WriteEndElement();
            this._writer.WriteEndDocument();

            // Closing the writer pushes its buffered XML into the output stream before the
            // response is flushed and closed.
            this._writer.Close();

            response.Flush();
            response.Close();
        }

        /// <summary>
        /// Writes one Product element per table row. It reloads the full details by ProductId,
        /// because the search rows only supply the ID.
        /// </summary>
        private void WriteProducts()
        {
            this._writer.WriteStartElement("Products");

            foreach (DataRow row in this._dataTable.Rows)
            {
                int productId = Convert.ToInt32(row["ProductId"]);
                ProductInfo product = ProductCatalog.GetProductDetails(productId, true);
                // Rows whose details can no longer be loaded are skipped, so fewer products than
                // rows may be written.
                if (product == null) { continue; }

                // Each name lookup is wrapped in its own try, so a missing or failing category,
                // type, brand or supplier leaves an empty element and does not stop the export.
                string category = string.Empty;
                try { category = ProductCatalog.GetCategory(product.CategoryId).Name; }
                catch { }
                string ptype = string.Empty;
                // A null TypeId is looked up as 0. The same applies to BrandId and SupplierId
                // below.
                try { ptype = Lanvoza.Commodities.Components.ProductTypes.GetProductType(product.TypeId.HasValue ? product.TypeId.Value : 0).TypeName; }
                catch { }
                string pbrand = string.Empty;
                try { pbrand = ProductCatalog.GetBrandCategory(product.BrandId.HasValue ? product.BrandId.Value : 0).BrandName; }
                catch { }
                string psupplier = string.Empty;
                try { psupplier = ProductCatalog.GetSupplier(product.SupplierId.HasValue ? product.SupplierId.Value : 0).Name; }
                catch { }

                this._writer.WriteStartElement("Product");
                this._writer.WriteElementString("ProductName", product.ProductName);
                this._writer.WriteElementString("Category", category);
                this._writer.WriteElementString("Type", ptype);
                this._writer.WriteElementString("Brand", pbrand);
                this._writer.WriteElementString("SKU", product.SKU);
                this._writer.WriteElementString("Supplier", psupplier);
                this._writer.WriteElementString("ShortDescription", product.ShortDescription);
                this._writer.WriteElementString("Unit", product.Unit);
                this._writer.WriteElementString("Weight", product.Weight.ToString());
                this._writer.WriteElementString("Description", product.Description);
                this._writer.WriteElementString("Title", product.Title);
                this._writer.WriteElementString("Meta_Description", product.Meta_Description);
                this._writer.WriteElementString("Meta_Keywords", product.Meta_Keywords);
                this._writer.WriteElementString("Recommended", product.Recommended.ToString());
                this._writer.WriteElementString("Latest", product.Latest.ToString());
                this._writer.WriteElementString("Hotsale", product.Hotsale.ToString());
                this._writer.WriteElementString("SpecialOffer", product.SpecialOffer.ToString());
                this._writer.WriteElementString("MarketPrice", product.MarketPrice.ToString());
                this._writer.WriteElementString("Upselling", product.Upselling.ToString());
                this._writer.WriteElementString("SalePrice", product.SalePrice.ToString());
                this._writer.WriteElementString("Stock", product.Stock.ToString());
                this._writer.WriteElementString("QuantityLimit", product.QuantityLimit.ToString());
                this._writer.WriteElementString("MinQuantity", product.MinQuantity.ToString());
                this._writer.WriteElementString("AddedDate", product.AddedDate.ToString());
                this._writer.WriteElementString("VistiCounts", product.VistiCounts.ToString());
                this._writer.WriteElementString("DisplaySequence", product.DisplaySequence.ToString());
                //Thumbnails
                this._writer.WriteStartElement("Thumbnails");
                // With images included, a missing or unreadable file gives empty bytes and an
                // empty element. Otherwise the element holds an absolute URL, which the importer
                // keeps as a link because it starts with "http".
                if (this._includeImages)
                {
                    byte[] bytes = LoadImage(product.ThumbnailsUrl);
                    this._writer.WriteBase64(bytes, 0, bytes.Length);
                }
                else
                {
                    this._writer.WriteString(LoadImageUrl(product.ThumbnailsUrl));
                }
                this._writer.WriteEndElement();
                //InFocusImage
                this._writer.WriteStartElement("InFocusImage");
                if (this._includeImages)
                {
                    byte[] bytes = LoadImage(product.InFocusImageUrl);
                    this._writer.WriteBase64(bytes, 0, bytes.Length);
                }
                else
                {
                    this._writer.WriteString(LoadImageUrl(product.InFocusImageUrl));
                }
                this._writer.WriteEndElement();

                WriteProductImages(product);

                WriteProductAttributs(product);

                WriteProductSKUs(product);

                this._writer.WriteEndElement();
            }

            this._writer.WriteEndElement();
        }

        /// <summary>
        /// Writes one Image element per album image path, using the same bytes-or-URL choice as the
        /// thumbnail.
        /// </summary>
        private void WriteProductImages(ProductInfo product)
        {
            this._writer.WriteStartElement("Images");

            IList<string> images = ProductCatalog.GetProductImages(product.ProductId);
            foreach (string img in images)
            {
                this._writer.WriteStartElement("Image");
                if (this._includeImages)
                {
                    byte[] bytes = LoadImage(img);
                    this._writer.WriteBase64(bytes, 0, bytes.Length);
                }
                else
                {
                    this._writer.WriteString(LoadImageUrl(img));
                }
                this._writer.WriteEndElement();
            }

            this._writer.WriteEndElement();
        }

        /// <summary>
        /// Writes each attribute value under its attribute name, because the importer matches
        /// attributes by name within the product type.
        /// </summary>
        private void WriteProductAttributs(ProductInfo product)
        {
            this._writer.WriteStartElement("Attributes");

            foreach (AttributeValueInfo item in product.Attributes)
            {
                string name = string.Empty;
                try { name = Lanvoza.Commodities.Components.ProductTypes.GetAttribute(item.AttributeId).AttributeName; }
                catch { }
                // Attributes whose name cannot be resolved are left out entirely, not written with
                // an empty name.
                if (!string.IsNullOrEmpty(name))
                {
                    this._writer.WriteStartElement("Attribute");
                    this._writer.WriteElementString("Name", name);
                    this._writer.WriteElementString("Values", item.ValueStr);
                    this._writer.WriteEndElement();
                }
            }

            this._writer.WriteEndElement();
        }

        /// <summary>
        /// Writes each SKU's code, price and stock, plus its option values as Name/Value attribute
        /// pairs.
        /// </summary>
        private void WriteProductSKUs(ProductInfo product)
        {
            this._writer.WriteStartElement("SKUs");

            foreach (SKUItem item in product.SKUs)
            {
                this._writer.WriteStartElement("SKU");
                this._writer.WriteElementString("Id", item.SKU);
                this._writer.WriteElementString("Price", item.Price.ToString());
                this._writer.WriteElementString("Stock", item.Stock.ToString());
                this._writer.WriteStartElement("Values");
                foreach (string key in item.SkuValues.Keys)
                {
                    this._writer.WriteStartElement("Value");
                    this._writer.WriteAttributeString("Name", key);
                    this._writer.WriteAttributeString("Value", item.SkuValues[key]);
                    this._writer.WriteEndElement();
                }
                this._writer.WriteEndElement();
                this._writer.WriteEndElement();
            }

            this._writer.WriteEndElement();
        }

        /// <summary>
        /// Returns the file's bytes, or an empty array if the path is null or empty, the file does
        /// not exist, or reading fails. Callers can always pass the result to WriteBase64.
        /// </summary>
        private byte[] LoadImage(string filename)
        {
            byte[] fileContents = new byte[0];
            if (string.IsNullOrEmpty(filename)) { return fileContents; }
            // Stored paths are relative to the application, so the application path is prefixed
            // before mapping to disk.
            filename = HttpContext.Current.Server.MapPath(Globals.ApplicationPath + filename);
            if (!System.IO.File.Exists(filename)) { return fileContents; }
            try { fileContents = System.IO.File.ReadAllBytes(filename); }
            catch { }
            return fileContents;
        }

        private string LoadImageUrl(string filename)
        {
            //scheme://host:port
            Uri uri = HttpContext.Current.Request.Url;
            string domain = string.Format("{0}://{1}", uri.Scheme, uri.Host);
            if (uri.Port != 80) { domain += ":" + uri.Port.ToString(); }
            return domain + Globals.ApplicationPath + filename;
        }

    }
}
