/*
 * Streams the selected product types, with their attributes and SKU specification fields, to the
 * browser as a downloadable XML file. Page_Load checks the referrer, splits the ids query value
 * and opens one XmlWriter on the response stream. The helper methods share that writer through the
 * _writer field. WriteProductTypes emits one ProductType element per usable id, and inside it
 * calls WriteProductTypeAttributes and then WriteProductTypeSKUs. The helpers therefore write only
 * between the start and end of that element, and their order fixes the child order in the file.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Lanvoza.Commodities.Components;
using System.Xml;

namespace Lanvoza.Web.Management
{
    public class ProductTypeExport : System.Web.UI.Page
    {
        /// <summary>
        /// Used for both the writer and Response.ContentEncoding, so the declared charset matches
        /// the bytes actually written.
        /// </summary>
        private Encoding ENCODING = Encoding.UTF8;
        private const string FILENAME = "Lanvoza_ProductTypes.xml";
        /// <summary>
        /// Written as the Version attribute of the root element.
        /// </summary>
        private const string VERSION = "5.4.1";

        private XmlWriter _writer;
        private string[] _ids;

        protected void Page_Load(object sender, EventArgs e)
        {
            //防止直接访问该页将导出整个网站的商品类型
            string referer = Request.ServerVariables["HTTP_REFERER"];
            // The referrer check is a case-insensitive substring match, so any referrer containing
            // "/admin" anywhere passes.
            if (string.IsNullOrEmpty(referer) || referer.IndexOf("/ADMIN", StringComparison.CurrentCultureIgnoreCase) == -1)
            {
                // Passing true ends the response here, so nothing below runs for a rejected
                // request.
                Response.Redirect("/Admin/", true);
            }
            // RemoveEmptyEntries drops blank segments, so "3,,7," yields the two keys "3" and "7".
            this._ids = Request.QueryString.Get("ids").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            _writer = new XmlTextWriter(Response.OutputStream, ENCODING);
            //输出XML
            Response.ContentType = "text/xml";
            Response.ContentEncoding = ENCODING;

            Response.AddHeader("Content-Disposition", "attachment; filename=Lanvoza_ProductTypes.xml");
            // Clear removes only buffered content, not headers, so the Content-Disposition header
            // set above survives; the writer has written nothing yet, so no XML is lost.
            Response.Clear();

            _writer.WriteStartDocument();
            _writer.WriteStartElement("Lanvoza");
            _writer.WriteAttributeString("Version", VERSION);

            this.WriteProductTypes();
            _writer.WriteEndElement();
            _writer.WriteEndDocument();
            // Closing the writer flushes it and closes the response output stream it wraps.
            _writer.Close();
        }

        private void WriteProductTypes()
        {
            _writer.WriteStartElement("ProductTypes");
            int typeId;
            foreach (string key in _ids)
            {
                // Reset on every pass; if conversion throws, the assignment below never happens,
                // and without this reset the previous id would be exported again.
                typeId = 0;
                try
                {
                    // Non-numeric or out-of-range text makes Convert.ToInt32 throw, and the empty
                    // catch leaves typeId at 0. Such keys, ids of zero or below, and ids with no
                    // matching type are skipped without writing an element.
                    typeId = Convert.ToInt32(key);
                }
                catch
                { }

                if (typeId > 0)
                {
                    ProductTypeInfo type = ProductTypes.GetProductType(typeId);
                    if (type != null)
                    {
                        _writer.WriteStartElement("ProductType");
                        _writer.WriteElementString("TypeName", type.TypeName);
                        _writer.WriteElementString("Remark", type.Remark);
                        this.WriteProductTypeAttributes(type.TypeId);
                        this.WriteProductTypeSKUs(type.TypeId);
                        _writer.WriteEndElement();
                    }
                }
            }
            _writer.WriteEndElement();
        }

        private void WriteProductTypeAttributes(int typeId)
        {
            _writer.WriteStartElement("Attributes");
            System.Collections.Generic.IList<AttributeInfo> attributes = ProductTypes.GetAttributes(typeId);

            foreach (AttributeInfo attribute in attributes)
            {
                if (string.IsNullOrEmpty(attribute.ValuesString))
                {
                    // An attribute with no predefined values is reported as UserInput whatever its
                    // stored mode; the change is made on the fetched object before it is written.
                    attribute.UsageMode = AttributeUseageMode.UserInput;
                }
                _writer.WriteStartElement("Attribute");
                _writer.WriteElementString("AttributeName", attribute.AttributeName);
                _writer.WriteElementString("UsageMode", attribute.UsageMode.ToString());
                _writer.WriteElementString("Values", attribute.ValuesString);
                _writer.WriteEndElement();
            }
            _writer.WriteEndElement();
        }

        /// <summary>
        /// Mirrors WriteProductTypeAttributes, but reads GetSpecFields and writes SKUs/SKU
        /// elements, applying the same UserInput rule for empty value lists.
        /// </summary>
        private void WriteProductTypeSKUs(int typeId)
        {
            _writer.WriteStartElement("SKUs");
            System.Collections.Generic.IList<AttributeInfo> skus = ProductTypes.GetSpecFields(typeId);

            foreach (AttributeInfo sku in skus)
            {
                if (string.IsNullOrEmpty(sku.ValuesString))
                {
                    sku.UsageMode = AttributeUseageMode.UserInput;
                }
                _writer.WriteStartElement("SKU");
                _writer.WriteElementString("AttributeName", sku.AttributeName);
                _writer.WriteElementString("UsageMode", sku.UsageMode.ToString());
                _writer.WriteElementString("Values", sku.ValuesString);
                _writer.WriteEndElement();
            }
            _writer.WriteEndElement();
        }
    }
}
