/*
 * Writes one tab-separated text file with a header row from the subclass's Headers and one line
 * per row of the first table. It then copies images when asked and sends the work folder under a
 * name built from Destination.Name and the local time. The base class holds the whole export;
 * TaobaoExporter and PaipaiExporter only give the target, display text and column heads, so the
 * cell order in DoExport must match every Headers array.
 */
namespace Lanvoza.TransferManager
{
    using System;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Text;

    /// <summary>
    /// Writes the products as a tab-separated CSV file for a marketplace's desktop assistant (name,
    /// price, quantity, merchant code, description, image), zipped with the image files when asked.
    /// The quantity is 0 unless stock is included.
    /// </summary>
    public abstract class ShopAssistantExporter : ExportAdapter
    {
        private DataSet products;
        private bool includeStock;
        private bool includeImages;

        protected ShopAssistantExporter(DataSet products, bool includeCostPrice, bool includeStock, bool includeImages)
        {
            this.products = products;
            this.includeStock = includeStock;
            this.includeImages = includeImages;
        }

        /// <summary>
        /// Every shop assistant export reads from the Lanvoza package version.
        /// </summary>
        public override Target Source
        {
            get { return new LanvozaTarget(LanvozaExporter.PackageVersion); }
        }

        /// <summary>
        /// The column heads: name, price, quantity, merchant code, description, image.
        /// </summary>
        protected abstract string[] Headers { get; }

        public override void DoExport()
        {
            string folder = PackageFiles.CreateWorkFolder();
            StringBuilder builder = new StringBuilder();
            builder.AppendLine(string.Join("\t", this.Headers));
            foreach (DataRow row in this.products.Tables[0].Rows)
            {
                // Cells must follow the Headers order. Price 12.5 becomes "12.50" and a null price
                // "0". Quantity is the stock only when stock is included and set, and "0"
                // otherwise. The image cell stays empty unless images are included.
                string[] cells = new string[]
                {
                    Cell(row, "ProductName"),
                    (row["SalePrice"] == DBNull.Value) ? "0" : Convert.ToDecimal(row["SalePrice"], CultureInfo.InvariantCulture).ToString("F2", CultureInfo.InvariantCulture),
                    (this.includeStock && (row["Stock"] != DBNull.Value)) ? Convert.ToInt32(row["Stock"], CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture) : "0",
                    Cell(row, "SKU"),
                    Cell(row, "Description"),
                    this.includeImages ? Cell(row, "InFocusImageUrl") : string.Empty
                };
                builder.AppendLine(string.Join("\t", cells));
            }
            // UTF8Encoding(true) writes a byte order mark at the start of the file.
            File.WriteAllText(Path.Combine(folder, this.Destination.Name + ".csv"), builder.ToString(), new UTF8Encoding(true));
            if (this.includeImages)
            {
                PackageFiles.CopyImagesOut(this.products, folder);
            }
            PackageFiles.SendFolder(folder, this.Destination.Name + "_" + DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture) + ".zip");
        }

        /// <summary>
        /// The cell text of a column, quoted as CSV when it holds a tab, quote or line break.
        /// </summary>
        private static string Cell(DataRow row, string column)
        {
            // A missing column and a null value both give an empty cell.
            if (!row.Table.Columns.Contains(column) || (row[column] == DBNull.Value))
            {
                return string.Empty;
            }
            string text = Convert.ToString(row[column], CultureInfo.InvariantCulture);
            // Text with a tab, quote or line break is wrapped in quotes with inner quotes doubled:
            // say "hi" becomes "say ""hi""".
            if ((text.IndexOfAny(new char[] { '\t', '"', '\r', '\n' }) >= 0))
            {
                return "\"" + text.Replace("\"", "\"\"") + "\"";
            }
            return text;
        }
    }

    /// <summary>
    /// 导出为淘宝助理数据
    /// </summary>
    public class TaobaoExporter : ShopAssistantExporter
    {
        public TaobaoExporter(DataSet products, bool includeCostPrice, bool includeStock, bool includeImages)
            : base(products, includeCostPrice, includeStock, includeImages)
        {
        }

        public override Target Destination
        {
            // This name also names the CSV file and the zip.
            get { return new NamedTarget("淘宝助理", "4.0"); }
        }

        public override string Text
        {
            get { return "淘宝助理 4.0"; }
        }

        protected override string[] Headers
        {
            // Order must match the cells in DoExport: name, price, quantity, merchant code,
            // description, image.
            get { return new string[] { "宝贝名称", "宝贝价格", "宝贝数量", "商家编码", "宝贝描述", "新图片" }; }
        }
    }

    /// <summary>
    /// 导出为拍拍助理数据
    /// </summary>
    public class PaipaiExporter : ShopAssistantExporter
    {
        public PaipaiExporter(DataSet products, bool includeCostPrice, bool includeStock, bool includeImages)
            : base(products, includeCostPrice, includeStock, includeImages)
        {
        }

        public override Target Destination
        {
            get { return new NamedTarget("拍拍助理", "3.0"); }
        }

        public override string Text
        {
            get { return "拍拍助理 3.0"; }
        }

        protected override string[] Headers
        {
            get { return new string[] { "商品名称", "商品价格", "商品数量", "商家编码", "商品详情", "商品图片" }; }
        }
    }
}
