namespace Lanvoza.TransferManager
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Web;
    using System.Xml;

    /// <summary>
    /// 导入Lanvoza 5.4.2数据包 (as LanvozaExporter writes it).
    /// The type mapping XML the admin page posts names, for each product type of the package, the type of
    /// this shop it goes to (0: create it), and likewise for attributes and values:
    /// &lt;xml&gt;&lt;types&gt;&lt;item typeId="package type" selectedTypeId="0|id"&gt;&lt;attribute attributeId="package attribute"
    /// selectedAttributeId="0|id"&gt;&lt;value valueStr="..." selectedValueId="0|id"/&gt;...
    /// </summary>
    public class LanvozaImporter : ImportAdapter
    {
        public override Target Source
        {
            get { return new LanvozaTarget(LanvozaExporter.PackageVersion); }
        }

        public override Target Destination
        {
            get { return new LanvozaTarget(LanvozaExporter.PackageVersion); }
        }

        public override string Text
        {
            get { return "Lanvoza " + LanvozaExporter.PackageVersion + " 数据包"; }
        }

        /// <summary>
        /// args: the zip file. Unpacks it into the folder beside it named after it, and gives that folder.
        /// </summary>
        public override string PrepareDataFiles(params object[] args)
        {
            string zipFile = (string)args[0];
            string folder = Path.Combine(Path.GetDirectoryName(zipFile), Path.GetFileNameWithoutExtension(zipFile));
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            ZipFile.ExtractToDirectory(zipFile, folder);
            return folder;
        }

        /// <summary>
        /// args: the package folder. Gives version, product count, includeCostPrice, includeStock,
        /// includeImages and the package's product types XML.
        /// </summary>
        public override object[] ParseIndexes(params object[] args)
        {
            XmlDocument index = LoadIndex((string)args[0]);
            XmlElement package = index.DocumentElement;
            XmlNode types = package.SelectSingleNode("xml");
            return new object[]
            {
                package.GetAttribute("version"),
                int.Parse(package.GetAttribute("QTY"), CultureInfo.InvariantCulture),
                package.GetAttribute("includeCostPrice") == "true",
                package.GetAttribute("includeStock") == "true",
                package.GetAttribute("includeImages") == "true",
                (types == null) ? "<xml><types /></xml>" : types.OuterXml
            };
        }

        /// <summary>
        /// args: the mapping XmlDocument, the package folder. Gives the mapping DataSet with tables types
        /// (MappedTypeId, SelectedTypeId, TypeName, Remark), attributes (MappedAttributeId, MappedTypeId,
        /// SelectedAttributeId, AttributeName, DisplaySequence, UsageMode) and values (MappedAttributeId,
        /// SelectedValueId, ValueStr); a package type, attribute or value the mapping leaves out gets 0: create it.
        /// </summary>
        public override object[] CreateMapping(params object[] args)
        {
            XmlDocument mapping = (XmlDocument)args[0];
            XmlDocument index = LoadIndex((string)args[1]);
            DataSet set = new DataSet("mapping");
            DataTable types = set.Tables.Add("types");
            types.Columns.Add("MappedTypeId", typeof(int));
            types.Columns.Add("SelectedTypeId", typeof(int));
            types.Columns.Add("TypeName", typeof(string));
            types.Columns.Add("Remark", typeof(string));
            DataTable attributes = set.Tables.Add("attributes");
            attributes.Columns.Add("MappedAttributeId", typeof(int));
            attributes.Columns.Add("MappedTypeId", typeof(int));
            attributes.Columns.Add("SelectedAttributeId", typeof(int));
            attributes.Columns.Add("AttributeName", typeof(string));
            attributes.Columns.Add("DisplaySequence", typeof(string));
            attributes.Columns.Add("UsageMode", typeof(string));
            DataTable values = set.Tables.Add("values");
            values.Columns.Add("MappedAttributeId", typeof(int));
            values.Columns.Add("SelectedValueId", typeof(string));
            values.Columns.Add("ValueStr", typeof(string));
            foreach (XmlElement type in index.SelectNodes("/package/xml/types/item"))
            {
                string typeId = int.Parse(type.GetAttribute("typeId"), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                XmlElement mappedType = mapping.SelectSingleNode("//types/item[@typeId='" + typeId + "']") as XmlElement;
                types.Rows.Add(int.Parse(typeId, CultureInfo.InvariantCulture), Selected(mappedType, "selectedTypeId"), type.GetAttribute("typeName"), type.GetAttribute("remark"));
                foreach (XmlElement attribute in type.SelectNodes("attribute"))
                {
                    string attributeId = int.Parse(attribute.GetAttribute("attributeId"), CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                    XmlElement mappedAttribute = (mappedType == null) ? null : mappedType.SelectSingleNode("attribute[@attributeId='" + attributeId + "']") as XmlElement;
                    attributes.Rows.Add(int.Parse(attributeId, CultureInfo.InvariantCulture), int.Parse(typeId, CultureInfo.InvariantCulture), Selected(mappedAttribute, "selectedAttributeId"),
                        attribute.GetAttribute("attributeName"), attribute.GetAttribute("displaySequence"), attribute.GetAttribute("usageMode"));
                    foreach (XmlElement value in attribute.SelectNodes("value"))
                    {
                        string valueStr = value.GetAttribute("valueStr");
                        string selectedValueId = "0";
                        if (mappedAttribute != null)
                        {
                            foreach (XmlElement mappedValue in mappedAttribute.SelectNodes("value"))
                            {
                                if (mappedValue.GetAttribute("valueStr") == valueStr)
                                {
                                    selectedValueId = Selected(mappedValue, "selectedValueId").ToString(CultureInfo.InvariantCulture);
                                }
                            }
                        }
                        values.Rows.Add(int.Parse(attributeId, CultureInfo.InvariantCulture), selectedValueId, valueStr);
                    }
                }
            }
            set.AcceptChanges();
            return new object[] { set };
        }

        /// <summary>
        /// args: the mapping DataSet (or null), the package folder, includeCostPrice, includeStock,
        /// includeImages. Gives the package's products DataSet with type and attribute ids turned into this
        /// shop's (left empty where no mapping is given); cost prices and stock not included are left empty,
        /// and images are copied to the same urls of this site, or dropped when not included.
        /// </summary>
        public override object[] ParseProductData(params object[] args)
        {
            DataSet mapping = args[0] as DataSet;
            string folder = (string)args[1];
            bool includeCostPrice = (bool)args[2];
            bool includeStock = (bool)args[3];
            bool includeImages = (bool)args[4];
            DataSet products = new DataSet();
            products.ReadXml(Path.Combine(folder, "products.xml"), XmlReadMode.ReadSchema);
            foreach (DataTable table in products.Tables)
            {
                if (table.Columns.Contains("TypeId"))
                {
                    foreach (DataRow row in table.Rows)
                    {
                        row["TypeId"] = MapId(mapping, "types", "MappedTypeId", "SelectedTypeId", row["TypeId"]);
                    }
                }
                if (table.Columns.Contains("AttributeId"))
                {
                    foreach (DataRow row in table.Rows)
                    {
                        row["AttributeId"] = MapId(mapping, "attributes", "MappedAttributeId", "SelectedAttributeId", row["AttributeId"]);
                    }
                }
                ClearColumn(table, "CostPrice", !includeCostPrice);
                ClearColumn(table, "Stock", !includeStock);
                foreach (string column in new string[] { "InFocusImageUrl", "ImageUrl" })
                {
                    if (!table.Columns.Contains(column))
                    {
                        continue;
                    }
                    foreach (DataRow row in table.Rows)
                    {
                        string url = row[column] as string;
                        if (!includeImages || !CopyImageIn(folder, url))
                        {
                            row[column] = DBNull.Value;
                        }
                    }
                }
            }
            products.AcceptChanges();
            return new object[] { products };
        }

        private static XmlDocument LoadIndex(string folder)
        {
            XmlDocument index = new XmlDocument();
            index.XmlResolver = null;
            index.Load(Path.Combine(folder, "index.xml"));
            return index;
        }

        private static int Selected(XmlElement element, string attribute)
        {
            int id;
            if ((element == null) || !int.TryParse(element.GetAttribute(attribute), NumberStyles.Integer, CultureInfo.InvariantCulture, out id))
            {
                return 0;
            }
            return id;
        }

        private static object MapId(DataSet mapping, string table, string mappedColumn, string selectedColumn, object packageId)
        {
            if ((mapping == null) || (packageId == DBNull.Value) || !mapping.Tables.Contains(table))
            {
                return DBNull.Value;
            }
            DataRow[] rows = mapping.Tables[table].Select(string.Format(CultureInfo.InvariantCulture, "{0}={1}", mappedColumn, Convert.ToInt32(packageId, CultureInfo.InvariantCulture)));
            if ((rows.Length == 0) || (rows[0][selectedColumn] == DBNull.Value) || (Convert.ToInt32(rows[0][selectedColumn], CultureInfo.InvariantCulture) <= 0))
            {
                return DBNull.Value;
            }
            return Convert.ToInt32(rows[0][selectedColumn], CultureInfo.InvariantCulture);
        }

        private static void ClearColumn(DataTable table, string column, bool clear)
        {
            if (clear && table.Columns.Contains(column))
            {
                foreach (DataRow row in table.Rows)
                {
                    row[column] = DBNull.Value;
                }
            }
        }

        /// <summary>
        /// Copies the package's copy of the image to the same url of this site; false when the package
        /// has none.
        /// </summary>
        private static bool CopyImageIn(string folder, string url)
        {
            string target = PackageFiles.MapImage(url);
            if (target == null)
            {
                return false;
            }
            string source = Path.Combine(Path.Combine(folder, "images"), url.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
            if (!File.Exists(source))
            {
                return File.Exists(target);
            }
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(source, target, true);
            return true;
        }
    }
}
