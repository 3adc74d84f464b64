/*
 * Imports products from a zip data package into the catalog through an import adapter chosen in
 * dropImportVersions. A request with isCallback=true is answered with XML describing a product
 * type's attributes or an attribute's values, and the response then ends before the page runs.
 * Otherwise a package is uploaded or picked from the .zip files under ~/storage/data/lanvoza, and
 * PrepareZipFile has the adapter unpack and index it, filling in the version, quantity, option
 * boxes and product-type XML. The import then optionally builds a type mapping from
 * txtMappedTypes, parses the unpacked folder and passes the result to
 * ProductCatalog.ImportProducts. A plugin must be selected before a package is prepared, because
 * each step creates its adapter from that selection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using Lanvoza.TransferManager;
using Lanvoza.Web.Controls;
namespace Lanvoza.Web.Management
{
    [ParseChildren(true), PrivilegeCheck(Privilege.ImportFromLanvoza)]
    public class ImportFromLanvoza : AdminFramedTemplatedWebControl
    {

        private string _dataPath;
        private Button btnImport;
        private Button btnUpload;
        private DropDownList dropFiles;
        private DropDownList dropImportVersions;
        private FileUpload fileUploader;
        private TextBox txtMappedTypes;
        private CheckBox chkIncludeCostPrice;
        private CheckBox chkIncludeStock;
        private CheckBox chkIncludeImages;
        private ProductCategoriesDropDownList dropCategories;
        private TextBox txtProductTypeXml;
        private TextBox txtPTXml;
        private CheckBox chkFlag;
        private CheckBox chxIsUpselling;
        private Literal lblVersion;
        private Literal lblQuantity;
        private CheckBox cblIsDel;
        /// <summary>
        /// Callback requests return before any control is looked up, since DoCallback ends the
        /// response.
        /// </summary>
        protected override void AttachChildControls()
        {
            bool isCallback = Page.Request.QueryString["isCallback"] == "true";
            if (isCallback)
            {
                DoCallback();
                return;
            }
            btnImport = (Button)FindControl("btnImport");
            btnUpload = (Button)FindControl("btnUpload");
            dropFiles = (DropDownList)FindControl("dropFiles");
            dropImportVersions = (DropDownList)FindControl("dropImportVersions");
            dropCategories = (ProductCategoriesDropDownList)FindControl("dropCategories");
            fileUploader = (FileUpload)FindControl("fileUploader");
            txtMappedTypes = (TextBox)FindControl("txtMappedTypes");
            txtProductTypeXml = (TextBox)FindControl("txtProductTypeXml");
            txtPTXml = (TextBox)FindControl("txtPTXml");
            chkFlag = (CheckBox)FindControl("chkFlag");
            chkIncludeCostPrice = (CheckBox)FindControl("chkIncludeCostPrice");
            chkIncludeStock = (CheckBox)FindControl("chkIncludeStock");
            chkIncludeImages = (CheckBox)FindControl("chkIncludeImages");
            chxIsUpselling = (CheckBox)FindControl("chxIsUpselling");
            lblQuantity = (Literal)FindControl("lblQuantity"); 
            lblVersion = (Literal)FindControl("lblVersion");
            cblIsDel = (CheckBox)FindControl("cblIsDel");
            // This is the physical folder that holds uploaded packages and their unpacked folders;
            // upload, listing, preparation and import all resolve file names against it.
            _dataPath = Page.Request.MapPath("~/storage/data/lanvoza");
            
            btnImport.Click += new EventHandler(btnImport_Click);
            btnUpload.Click += new EventHandler(btnUpload_Click);
            dropFiles.SelectedIndexChanged += new EventHandler(dropFiles_SelectedIndexChanged);

            // On the first GET the category, plugin and package lists are filled, and the XML of
            // all product types is written into txtProductTypeXml.
            if (!Page.IsPostBack)
            {
                dropCategories.DataBind();
                BindImporters();
                BindFiles();
                OutputProductTypes();
            }
        }

        /// <summary>
        /// Writes an XML fragment for the action named in the query string and then ends the
        /// response. getAttributes lists every attribute of typeId. getValues lists the values of
        /// attributeId, or returns an empty values element when the attribute is missing or has no
        /// values. Any other action writes nothing, and int.Parse throws on a missing or
        /// non-numeric id.
        /// </summary>
        private void DoCallback()
        {
            Page.Response.Clear();
            Page.Response.ContentType = "text/xml";
            string action = Page.Request.QueryString["action"];
            if (action == "getAttributes")
            {
                IList<AttributeInfo> attributes = Lanvoza.Commodities.Components.ProductTypes.GetAllAttributes(int.Parse(Page.Request.QueryString["typeId"]));
                
                StringBuilder xmlBuilder = new StringBuilder();
                xmlBuilder.Append("<xml><attributes>");
                foreach (AttributeInfo attribute in attributes)
                {
                    xmlBuilder.Append("<item attributeId=\"").Append(attribute.AttributeId.ToString(CultureInfo.InvariantCulture)).Append("\" attributeName=\"").Append(attribute.AttributeName).Append("\" typeId=\"").Append(attribute.TypeId.ToString(CultureInfo.InvariantCulture)).Append("\" />");
                }
                xmlBuilder.Append("</attributes></xml>");
                Page.Response.Write(xmlBuilder.ToString());
            }
            else if (action == "getValues")
            {
                AttributeInfo attribute = Lanvoza.Commodities.Components.ProductTypes.GetAttribute(int.Parse(Page.Request.QueryString["attributeId"]));
                StringBuilder xmlBuilder = new StringBuilder();
                xmlBuilder.Append("<xml><values>");
                if (attribute != null && attribute.AttributeValues.Count > 0)
                {
                    foreach (AttributeValueInfo value in attribute.AttributeValues)
                    {
                        xmlBuilder.Append("<item valueId=\"").Append(value.AttributeId.ToString(CultureInfo.InvariantCulture)).Append("\" valueStr=\"").Append(value.ValueStr).Append("\" attributeId=\"").Append(value.AttributeId.ToString(CultureInfo.InvariantCulture)).Append("\" />");
                    }
                }
                xmlBuilder.Append("</values></xml>");
                Page.Response.Write(xmlBuilder.ToString());
                
            }
            // Response.End stops the request here, so no page markup follows the XML.
            Page.Response.End();
        }

        /// <summary>
        /// Saves an uploaded package and prepares it at once; a plugin must be chosen and a file
        /// given first.
        /// </summary>
        private void btnUpload_Click(object sender, EventArgs e)
        {
            if (dropImportVersions.SelectedValue.Length == 0)
            {
                ShowMsg("请先选择一个导入插件", false);
                return;
            }
            if (!fileUploader.HasFile)
            {
                ShowMsg("请先选择一个数据包文件", false);
                return;
            }

            // Empty uploads, uploads without a ".zip" extension and uploads not reported as
            // "application/x-zip-compressed" are refused; the content type comes from the browser.
            if (fileUploader.PostedFile.ContentLength == 0 || fileUploader.PostedFile.ContentType != "application/x-zip-compressed"
                || !string.Equals(Path.GetExtension(fileUploader.PostedFile.FileName), ".zip", StringComparison.OrdinalIgnoreCase))
            {
                ShowMsg("请上传正确的数据包文件", false);
                return;
            }
            // Path.GetFileName keeps only the last segment of the client's file name, so the file
            // lands directly in the data folder. It is then listed and selected before
            // preparation.
            string filename = Path.GetFileName(fileUploader.PostedFile.FileName);
            fileUploader.PostedFile.SaveAs(Path.Combine(this._dataPath, filename));
            BindFiles();
            dropFiles.SelectedValue = filename;
            PrepareZipFile(filename);
        }

        private void dropFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Choosing a package without a plugin resets the list to the placeholder, because
            // PrepareZipFile needs the plugin. Choosing the placeholder itself reaches
            // PrepareZipFile, which clears the prepared state.
            if (dropFiles.SelectedValue.Length > 0 && dropImportVersions.SelectedValue.Length <= 0)
            {
                ShowMsg("请先选择一个导入插件", false);
                dropFiles.SelectedValue = "";
                return;
            }
            PrepareZipFile(dropFiles.SelectedValue);
        }

        /// <summary>
        /// Runs the import for the selected plugin, package and category, but only after CheckItems
        /// passes.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            if (!CheckItems())
            {
                return;
            }
            string zipFile = this.dropFiles.SelectedValue;
            // The adapter reads from the folder named after the package without its extension;
            // goods.zip in the data folder gives the sibling folder goods.
            string path = Path.Combine(this._dataPath, Path.GetFileNameWithoutExtension(zipFile));
            ImportAdapter importer = TransferHelper.GetImporter(dropImportVersions.SelectedValue);
            DataSet mapper = null;
            // A mapping is built only when txtMappedTypes has text; otherwise mapper stays null
            // and is passed to ParseProductData as null.
            if (txtMappedTypes.Text.Length > 0)
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver set, loading the XML does not fetch external DTDs or entities.
                doc.XmlResolver = null;
                doc.LoadXml(txtMappedTypes.Text);
                // CreateMapping receives the mapping document and the folder. Its first result is
                // taken as a DataSet, or as null if it is some other type, and that value is
                // handed to EnsureMapping.
                mapper = importer.CreateMapping(new object[] { doc, path })[0] as DataSet;
                Lanvoza.Commodities.Components.ProductTypes.EnsureMapping(mapper);
            }



            bool includeCostPrice = chkIncludeCostPrice.Checked;
            bool includeStock = chkIncludeStock.Checked;
            bool includeImages = chkIncludeImages.Checked;

            // The cast relies on CheckItems having already rejected a null category.
            int categoryId = (int)dropCategories.SelectedValue;
            bool isUpselling = true;
            if (!chxIsUpselling.Checked)
            {
                isUpselling = false;
            }
            // ParseProductData takes the mapper, folder and the three flags in this order and
            // returns the product DataSet as its first item.
            object[] result = importer.ParseProductData(new object[]{ mapper, path, includeCostPrice, includeStock, includeImages });

            ProductCatalog.ImportProducts((DataSet)result[0], categoryId,isUpselling, includeCostPrice, includeStock, includeImages);
            // When deletion is checked, both the zip file and its unpacked folder with all its
            // contents are removed after the import.
            if (cblIsDel.Checked)
            {
                File.Delete(Path.Combine(this._dataPath, zipFile));
                Directory.Delete(path, true);
            }
            // The prepared state and the XML boxes are cleared and the package list is rebuilt, so
            // a deleted package disappears. txtProductTypeXml stays empty until the next first
            // load refills it.
            chkFlag.Checked = false;
            txtMappedTypes.Text = string.Empty;
            txtProductTypeXml.Text = string.Empty;
            txtPTXml.Text = string.Empty;
            BindFiles();
            ShowMsg("此次商品批量导入操作已成功！", true);
        }

        /// <summary>
        /// Lists the import plugins for the given target and filter string after an empty
        /// placeholder, whose empty value is what the Length == 0 checks detect.
        /// </summary>
        private void BindImporters()
        {
            this.dropImportVersions.Items.Clear();
            dropImportVersions.Items.Add(new ListItem("-请选择-", ""));
            Target targetSite = new LanvozaTarget("5.4.2");
            var items = TransferHelper.GetImportAdapters(targetSite, "Lanvoza");
            foreach (string item in items.Keys)
            {
                dropImportVersions.Items.Add(new ListItem(items[item], item));
            }
        }

        /// <summary>
        /// Lists only the .zip files at the top of the data folder, so unpacked folders never
        /// appear. DirectoryInfo.GetFiles throws DirectoryNotFoundException if the folder does not
        /// exist.
        /// </summary>
        private void BindFiles()
        {
            dropFiles.Items.Clear();
            dropFiles.Items.Add(new ListItem("-请选择-", ""));
            DirectoryInfo directory = new DirectoryInfo(_dataPath);
            FileInfo[] files = directory.GetFiles("*.zip", SearchOption.TopDirectoryOnly);
            string fileName;
            foreach (FileInfo file in files)
            {
                fileName = file.Name;
                dropFiles.Items.Add(new ListItem(fileName, fileName));
            }
        }

        /// <summary>
        /// Adds one formatted message for each missing selection so they are all shown together,
        /// and returns false when any message was added.
        /// </summary>
        private bool CheckItems()
        {
            string msg = "";

            if (dropImportVersions.SelectedValue.Length == 0)
            {
                msg += Formatter.FormatErrorMessage("请选择一个导入插件！");
            }
            if (dropFiles.SelectedValue.Length == 0)
            {
                msg += Formatter.FormatErrorMessage("请选择要导入的数据包文件！");
            }
            if (dropCategories.SelectedValue == null)
            {
                msg += Formatter.FormatErrorMessage("请选择要导入的店铺分类！");
            }

            if (!string.IsNullOrEmpty(msg) || msg.Length > 0)
            {
                ShowMsg(msg,false);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unpacks and indexes a package with the selected plugin. If no name is given or the file
        /// is not on disk, it instead clears chkFlag and txtPTXml. The index array holds, in order,
        /// the version text, the product count, the cost-price, stock and image flags, and the
        /// product-type XML; chkFlag is set only after all of them are copied.
        /// </summary>
        private void PrepareZipFile(string filename)
        {
            if (string.IsNullOrEmpty(filename) || filename.Length == 0)
            {
                chkFlag.Checked = false;
                txtPTXml.Text = string.Empty;
                return;
            }
            filename = Path.Combine(this._dataPath, filename);
            if (!File.Exists(filename))
            {
                chkFlag.Checked = false;
                txtPTXml.Text = string.Empty;
                return;
            }
            ImportAdapter importer = TransferHelper.GetImporter(dropImportVersions.SelectedValue);
            string pathToZip = importer.PrepareDataFiles(new object[] { filename });
            object[] indexArray = importer.ParseIndexes(new object[] { pathToZip });
            lblVersion.Text = (string)indexArray[0];
            lblQuantity.Text = indexArray[1].ToString();
            chkIncludeCostPrice.Checked = (bool)indexArray[2];
            chkIncludeStock.Checked = (bool)indexArray[3];
            chkIncludeImages.Checked = (bool)indexArray[4];
            txtPTXml.Text = (string)indexArray[5];
            chkFlag.Checked = true;
        }

        /// <summary>
        /// Serialises every product type as an item with typeId and typeName inside
        /// &lt;xml&gt;&lt;types&gt; and writes the result into txtProductTypeXml.
        /// </summary>
        private void OutputProductTypes()
        {
            IList<ProductTypeInfo> types = Lanvoza.Commodities.Components.ProductTypes.GetProductTypes();
            StringBuilder xmlBuilder = new StringBuilder();
            xmlBuilder.Append("<xml><types>");
            foreach (ProductTypeInfo type in types)
            {
                xmlBuilder.Append("<item typeId=\"").Append(type.TypeId.ToString(CultureInfo.InvariantCulture)).Append("\" typeName=\"").Append(type.TypeName).Append("\" />");
            }
            xmlBuilder.Append("</types></xml>");
            txtProductTypeXml.Text = xmlBuilder.ToString();
        }
    }
}
