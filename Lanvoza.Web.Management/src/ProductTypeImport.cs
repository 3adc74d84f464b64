/*
 * An admin import of product types from an uploaded XML file, done in two postbacks. On upload,
 * the file is saved to a temp path keyed by a session GUID and parsed. Each ProductType node is
 * then listed in a grid with an Add or Overwrite choice, depending on whether a type with that
 * name exists, plus Ignore. On confirm, the same temp file is reloaded through the session key and
 * the row choices are passed in grid order. ProductTypeImporter.Import pairs them by index with
 * the XML nodes, creates the types and their attributes and SKUs, and the temp file is then
 * deleted.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Lanvoza.Web.Controls;
using System.Web;
using System.Collections.Generic;
using Lanvoza.Commodities.Components;
using Lanvoza.SystemServices;
using System.Xml;
using System.IO;
using System.Collections;

namespace Lanvoza.Web.Management
{
    [PrivilegeCheckAttribute(Privilege.ProductTypeAdd)]
    [ParseChildren(true)]
    public class ProductTypeImport : AdminFramedTemplatedWebControl
    {
        private IButton btnUploadButton;
        private CustomGridView grdProductTypes;
        private IButton btnConfirmButton;

        protected override void AttachChildControls()
        {
            btnUploadButton = ButtonManager.Create(this.FindControl("btnUploadButton"));
            grdProductTypes = (CustomGridView)this.FindControl("grdProductTypes");
            btnConfirmButton = ButtonManager.Create(this.FindControl("btnConfirmButton"));

            btnUploadButton.Click += new EventHandler(btnUploadButton_Click);
            btnConfirmButton.Click += new EventHandler(btnConfirmButton_Click);
        }

        private void btnUploadButton_Click(object sender, EventArgs e)
        {
            HttpPostedFile file = HttpContext.Current.Request.Files[0];

            // The upload is rejected unless it is non-empty, has a name ending in ".xml" (any
            // case) and reports a content type of "text/xml" (any case).
            if (file.ContentLength <= 0 || !file.FileName.EndsWith(".xml", true, null) || string.Compare(file.ContentType, "text/xml",true) != 0)
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductTypeImport", "IDS_ImportInvalidFile"), false);
                return;
            }

            ProductTypeImporter importer = new ProductTypeImporter();

            // Load returns false when the saved file is not well-formed XML.
            if (!importer.Load(file))
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductTypeImport", "IDS_ImportInvalidFile"), false);
                return;
            }

            ProductTypeChecker checker = new ProductTypeChecker();

            grdProductTypes.DataSource = importer.Types;
            grdProductTypes.DataBind();

            int i=0;

            // Rows follow the order of importer.Types, so index i ties each row to the matching
            // parsed type.
            foreach (GridViewRow row in grdProductTypes.Rows)
            {
                DropDownList ddl = (DropDownList)row.FindControl("ddlOption");
                Label lbl = (Label)row.FindControl("lblTypeAlert");
            
                // The name check is case-insensitive (see ProductTypeChecker). An existing type
                // gets Overwrite and a red warning, while a new one gets Add. Ignore is always
                // offered as the second option.
                if (!checker.IsProductTypeExist(importer.Types[i].TypeName))
                {
                    ddl.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("ProductTypeImport", "IDS_ImportOptionAdd"), ProductTypeImportOption.Add.ToString()));
                    lbl.Text = (string)HttpContext.GetGlobalResourceObject("ProductTypeImport", "IDS_ImportAlertAdd");
                }
                else
                {
                    ddl.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("ProductTypeImport", "IDS_ImportOptionOverwrite"), ProductTypeImportOption.Overwrite.ToString()));
                    lbl.Text = (string)HttpContext.GetGlobalResourceObject("ProductTypeImport", "IDS_ImportAlertOverwrite");
                    lbl.Style.Add("color", "red");
                }

                ddl.Items.Add(new ListItem((string)HttpContext.GetGlobalResourceObject("ProductTypeImport", "IDS_ImportOptionIgnore"), ProductTypeImportOption.Ignore.ToString()));
                i++;
            
            }
            

            btnConfirmButton.Visible = true;
            grdProductTypes.Visible = true;
        }

        private void btnConfirmButton_Click(object sender, EventArgs e)
        {
            ProductTypeImporter importer = new ProductTypeImporter();

            // Passing null keeps the session key from the upload, so the same temp file is
            // reloaded instead of a new one being saved.
            importer.Load(null);

            foreach (GridViewRow row in grdProductTypes.Rows)
            {
                string option = ((DropDownList)row.FindControl("ddlOption")).SelectedValue;
                string name = ((Label)row.FindControl("lblTypeName")).Text;

                // Each row adds exactly one option in row order. Any value other than ADD or
                // OVERWRITE counts as Ignore.
                switch (option.ToUpper())
                {
                    case "ADD":
                        importer.AddOption(ProductTypeImportOption.Add);
                        break;
                    case "OVERWRITE":
                        importer.AddOption(ProductTypeImportOption.Overwrite);
                        break;
                    default:
                        importer.AddOption(ProductTypeImportOption.Ignore);
                        break;
                }
            }

            if (importer.Import())
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductTypeImport", "IDS_ImportMessageSuccess"), true);
            }
            else
            {
                ShowMsg((string)HttpContext.GetGlobalResourceObject("ProductTypeImport", "IDS_ImportMessageFailed"), false);
            }

            // The temp file is deleted whether or not the import succeeded.
            importer.Destory();

            btnConfirmButton.Visible = false;
            grdProductTypes.Visible = false;
        }
    }

    /// <summary>
    /// Loads the product type list once, in its constructor, so later lookups see the types as they
    /// were at construction time.
    /// </summary>
    public class ProductTypeChecker
    {
        private IList<ProductTypeInfo> _list;

        public ProductTypeChecker()
        {
            _list = Lanvoza.Commodities.Components.ProductTypes.GetProductTypes();
        }

        /// <summary>
        /// Returns the first type whose name matches, ignoring case, or null if there is none.
        /// </summary>
        public ProductTypeInfo FindProductType(string typeName)
        {
            foreach (ProductTypeInfo info in _list)
            {
                if (string.Compare(info.TypeName, typeName, true) == 0)
                {
                    return info;
                }
            }

            return null;
        }

        public bool IsProductTypeExist(string typeName)
        {
            return FindProductType(typeName) != null;
        }
    }

    public class ProductTypeImporter
    {
        private string _tempFile;
        private XmlDocument _doc;
        private IList<ProductTypeImportOption> _options;

        public ProductTypeImporter()
        {
            _doc = new XmlDocument();
            // With a null resolver, the document does not fetch external resources such as DTDs
            // while loading.
            _doc.XmlResolver = null;
            _options = new List<ProductTypeImportOption>();
        }

        /// <summary>
        /// A non-null file starts a new session key and is saved under it. A null file reuses the
        /// key already in session. Either way, the document is loaded from the resulting path.
        /// </summary>
        public bool Load(HttpPostedFile file)
        {
            if (file != null)
            {
                HttpContext.Current.Session["ProductTypeImportFile"] = Guid.NewGuid().ToString("N");
            }

            _tempFile = HttpContext.Current.Server.MapPath(Globals.ApplicationPath + "/Storage/ProductTypeImport_" + HttpContext.Current.Session["ProductTypeImportFile"] + ".tmp");

            if (file != null)
            {
                file.SaveAs(_tempFile);
            }

            try
            {
                _doc.Load(_tempFile);
            }
            catch
            {
                return false;
            }

            return true;
        }

        public void Destory()
        {
            if (File.Exists(_tempFile))
            {
                File.Delete(_tempFile);
            }
        }

        /// <summary>
        /// This is rebuilt from the document on every access. Each ProductType node must have
        /// TypeName and Remark children, or the indexer returns null and InnerText throws.
        /// </summary>
        public IList<ProductTypeInfo> Types
        {
            get
            {
                IList<ProductTypeInfo> list = new List<ProductTypeInfo>();
                XmlNodeList typeNodes = _doc.SelectNodes("/Lanvoza/ProductTypes/ProductType");

                foreach (XmlNode typeNode in typeNodes)
                {
                    ProductTypeInfo info = new ProductTypeInfo();
                    info.TypeName = typeNode["TypeName"].InnerText;
                    info.Remark = typeNode["Remark"].InnerText;
                    list.Add(info);
                }

                return list;
            }
        }

        public void AddOption(ProductTypeImportOption option)
        {
            _options.Add(option);
        }

        /// <summary>
        /// Precondition: AddOption has been called once per ProductType node, in document order. If
        /// there are fewer options than nodes, indexing _options throws part-way through, after
        /// earlier types were already written. It returns true once every node has been processed.
        /// </summary>
        public bool Import()
        {
            ProductTypeChecker checker = new ProductTypeChecker();
            int i = 0;

            foreach (XmlNode typeNode in _doc.SelectNodes("/Lanvoza/ProductTypes/ProductType"))
            {
                ProductTypeImportOption option = _options[i++];

                if (option == ProductTypeImportOption.Ignore)
                {
                    continue;
                }

                #region product type info
                ProductTypeInfo type = new ProductTypeInfo();

                type.TypeName = typeNode["TypeName"].InnerText;
                type.Remark = typeNode["Remark"].InnerText;

                #endregion

                #region overwrite?
                // The old type is looked up in the checker snapshot taken at the start of Import.
                // It is deleted before the new type is added under the same name.
                if (option == ProductTypeImportOption.Overwrite)
                {
                    ProductTypeInfo deleteType = checker.FindProductType(type.TypeName);

                    if (deleteType != null)
                    {
                        Lanvoza.Commodities.Components.ProductTypes.DeleteProductType(deleteType.TypeId);
                    }
                }
                #endregion

                #region pt and atts
                int typeId = Lanvoza.Commodities.Components.ProductTypes.AddProductType(type);
                // Attribute and SKU nodes are merged into one list and saved the same way, each as
                // an AttributeInfo of the new type.
                IList<XmlNode> allNodes = new List<XmlNode>();

                foreach (XmlNode attributeNode in typeNode["Attributes"].ChildNodes)
                {
                    allNodes.Add(attributeNode);
                }

                foreach (XmlNode skuNode in typeNode["SKUs"].ChildNodes)
                {
                    allNodes.Add(skuNode);
                }

                foreach (XmlNode attNode in allNodes)
                {
                    Lanvoza.Commodities.Components.AttributeInfo att = new Lanvoza.Commodities.Components.AttributeInfo();

                    att.TypeId = typeId;
                    att.AttributeName = attNode["AttributeName"].InnerText;

                    // Matching ignores case. "QUERY" and any unrecognized mode both map to
                    // TextSearch.
                    switch (attNode["UsageMode"].InnerText.ToUpper())
                    {
                        case "QUERY":
                            att.UsageMode = AttributeUseageMode.TextSearch;
                            break;
                        case "CHOOSE":
                            att.UsageMode = AttributeUseageMode.Choose;
                            break;
                        case "WRITE":
                            att.UsageMode = AttributeUseageMode.Write;
                            break;
                        default:
                            att.UsageMode = AttributeUseageMode.TextSearch;
                            break;
                    }

                    IList<AttributeValueInfo> valueList = new List<AttributeValueInfo>();
                    // Values are comma-separated and kept untrimmed. For example, "red, blue"
                    // gives "red" and " blue".
                    string[] values = attNode["Values"].InnerText.Split(',');

                    foreach (string value in values)
                    {
                        AttributeValueInfo v = new AttributeValueInfo();
                        v.ValueStr = value;
                        valueList.Add(v);
                    }

                    att.AttributeValues = valueList;

                    Lanvoza.Commodities.Components.ProductTypes.AddAttribute(att);
                }
                #endregion
            }

            return true;
        }
    }
}
