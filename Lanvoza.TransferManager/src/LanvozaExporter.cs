/*
 * Builds a Lanvoza package for the products in one DataSet and hands it to PackageFiles for
 * sending. DoExport first blanks cost prices in the first table and stock in every table, unless
 * they were asked for. It then writes the DataSet to products.xml and copies the images when
 * asked. Last it writes index.xml, whose package element carries the flags, the product count and,
 * through WriteTypes, the product types the products refer to. Everything goes into one work
 * folder from CreateWorkFolder, and SendFolder is called last so the folder is complete when it is
 * sent.
 */
namespace Lanvoza.TransferManager
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Xml;
    using Lanvoza.Commodities.Components;

    /// <summary>
    /// 导出为Lanvoza 5.4.2数据包: a zip of index.xml (version, product count, include flags and the product
    /// types the products use, with their attributes and values), products.xml (the products, their SKUs,
    /// attributes and images as a DataSet with schema) and, when asked, the image files under images/.
    /// Cost prices and stock are left out unless asked for.
    /// </summary>
    public class LanvozaExporter : ExportAdapter
    {
        /// <summary>
        /// Written into index.xml, the zip name and Text, and used for both Source and Destination
        /// here and for the Source of the shop assistant exporters.
        /// </summary>
        public const string PackageVersion = "5.4.2";

        /// <summary>
        /// Held by reference, so the blanking in DoExport changes the caller's rows as well as the
        /// written file; Tables[0] must be the product table.
        /// </summary>
        private DataSet products;
        private bool includeCostPrice;
        private bool includeStock;
        private bool includeImages;

        public LanvozaExporter(DataSet products, bool includeCostPrice, bool includeStock, bool includeImages)
        {
            this.products = products;
            this.includeCostPrice = includeCostPrice;
            this.includeStock = includeStock;
            this.includeImages = includeImages;
        }

        public override Target Source
        {
            get { return new LanvozaTarget(PackageVersion); }
        }

        public override Target Destination
        {
            get { return new LanvozaTarget(PackageVersion); }
        }

        public override string Text
        {
            get { return "Lanvoza " + PackageVersion + " 数据包"; }
        }

        public override void DoExport()
        {
            string folder = PackageFiles.CreateWorkFolder();
            DataTable productTable = this.products.Tables[0];
            // Cost price is cleared only in the first table, while stock below is cleared in every
            // table that has a Stock column.
            if (!this.includeCostPrice && productTable.Columns.Contains("CostPrice"))
            {
                foreach (DataRow row in productTable.Rows)
                {
                    row["CostPrice"] = DBNull.Value;
                }
            }
            if (!this.includeStock)
            {
                foreach (DataTable table in this.products.Tables)
                {
                    if (table.Columns.Contains("Stock"))
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            row["Stock"] = DBNull.Value;
                        }
                    }
                }
            }
            // Written after the blanking so left-out values appear as missing; WriteSchema stores
            // the column types with the data so a reader can rebuild the tables.
            this.products.WriteXml(Path.Combine(folder, "products.xml"), XmlWriteMode.WriteSchema);
            if (this.includeImages)
            {
                PackageFiles.CopyImagesOut(this.products, folder);
            }
            using (XmlWriter writer = XmlWriter.Create(Path.Combine(folder, "index.xml"), new XmlWriterSettings { Encoding = Encoding.UTF8, Indent = true }))
            {
                writer.WriteStartElement("package");
                writer.WriteAttributeString("version", PackageVersion);
                // Counts rows of the first table only: 3 products with 10 SKU rows in another
                // table gives QTY="3".
                writer.WriteAttributeString("QTY", productTable.Rows.Count.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("includeCostPrice", this.includeCostPrice ? "true" : "false");
                writer.WriteAttributeString("includeStock", this.includeStock ? "true" : "false");
                writer.WriteAttributeString("includeImages", this.includeImages ? "true" : "false");
                this.WriteTypes(writer, productTable);
                writer.WriteEndElement();
            }
            // The zip name is built from the local time to the second, so two exports in the same
            // second get the same name.
            PackageFiles.SendFolder(folder, "Lanvoza" + PackageVersion + "_" + DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + ".zip");
        }

        /// <summary>
        /// &lt;xml&gt;&lt;types&gt;&lt;item typeId typeName remark&gt;&lt;attribute attributeId attributeName displaySequence usageMode&gt;&lt;value valueStr/&gt;...
        /// </summary>
        private void WriteTypes(XmlWriter writer, DataTable productTable)
        {
            // Distinct type ids in first-seen order; List.Contains is a linear search for each
            // row.
            List<int> typeIds = new List<int>();
            if (productTable.Columns.Contains("TypeId"))
            {
                foreach (DataRow row in productTable.Rows)
                {
                    // Rows without a type are skipped; type ids 2, 5, 2 give the list 2, 5.
                    if ((row["TypeId"] != DBNull.Value) && !typeIds.Contains(Convert.ToInt32(row["TypeId"], CultureInfo.InvariantCulture)))
                    {
                        typeIds.Add(Convert.ToInt32(row["TypeId"], CultureInfo.InvariantCulture));
                    }
                }
            }
            writer.WriteStartElement("xml");
            writer.WriteStartElement("types");
            foreach (int typeId in typeIds)
            {
                ProductTypeInfo type = ProductTypes.GetProductType(typeId);
                // A type id that no longer resolves is left out, so the item count can be smaller
                // than the number of distinct ids.
                if (type == null)
                {
                    continue;
                }
                writer.WriteStartElement("item");
                writer.WriteAttributeString("typeId", type.TypeId.ToString(CultureInfo.InvariantCulture));
                writer.WriteAttributeString("typeName", type.TypeName);
                writer.WriteAttributeString("remark", type.Remark ?? string.Empty);
                foreach (AttributeInfo attribute in ProductTypes.GetAllAttributes(typeId))
                {
                    writer.WriteStartElement("attribute");
                    writer.WriteAttributeString("attributeId", attribute.AttributeId.ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("attributeName", attribute.AttributeName);
                    writer.WriteAttributeString("displaySequence", attribute.DisplaySequence.ToString(CultureInfo.InvariantCulture));
                    // The usage mode is written as its integer value, not its name.
                    writer.WriteAttributeString("usageMode", ((int)attribute.UsageMode).ToString(CultureInfo.InvariantCulture));
                    // A null value list still writes the attribute element, just without value
                    // children.
                    if (attribute.AttributeValues != null)
                    {
                        foreach (AttributeValueInfo value in attribute.AttributeValues)
                        {
                            writer.WriteStartElement("value");
                            writer.WriteAttributeString("valueStr", value.ValueStr);
                            writer.WriteEndElement();
                        }
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            // Closes types and then xml; the caller closes package.
            writer.WriteEndElement();
            writer.WriteEndElement();
        }
    }
}
