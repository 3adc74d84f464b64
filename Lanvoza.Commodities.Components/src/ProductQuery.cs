/*
 * Carries the filters for an admin product search together with a Pagination object for paging and
 * sorting. The class only stores values and builds no query itself, so how null filters, empty
 * strings or an inverted price range are treated is up to the code that consumes it. Nullable
 * filters left at null stay null; the one non-null default is Upselling, which starts as true.
 */
using Lanvoza.SystemServices;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 后台商品查询
    /// </summary>
    public class ProductQuery
    {
        /// <summary>
        /// Initialized to a new Pagination, so Page is not null on a fresh query and its settings
        /// can be changed in place.
        /// </summary>
        private Pagination page = new Pagination();
        /// <summary>
        /// 分页与排序
        /// </summary>
        public Pagination Page
        {
            get { return this.page; }
            set { this.page = value; }
        }

        private int? categoryId;
        /// <summary>
        /// 分类编号（含下级分类）
        /// </summary>
        public int? CategoryId
        {
            get { return this.categoryId; }
            set { this.categoryId = value; }
        }

        private int? brandId;
        /// <summary>
        /// 品牌编号
        /// </summary>
        public int? BrandId
        {
            get { return this.brandId; }
            set { this.brandId = value; }
        }

        private int? supplierId;
        /// <summary>
        /// 供货商编号
        /// </summary>
        public int? SupplierId
        {
            get { return this.supplierId; }
            set { this.supplierId = value; }
        }

        private string sku;
        /// <summary>
        /// 货号
        /// </summary>
        public string SKU
        {
            get { return this.sku; }
            set { this.sku = value; }
        }

        private string keywords;
        /// <summary>
        /// 商品名称关键字
        /// </summary>
        public string Keywords
        {
            get { return this.keywords; }
            set { this.keywords = value; }
        }

        /// <summary>
        /// MinSalePrice and MaxSalePrice are independent; nothing here ensures the minimum is not
        /// greater than the maximum, so Min 50 with Max 20 is stored as given.
        /// </summary>
        private decimal? minSalePrice;
        /// <summary>
        /// 最低售价
        /// </summary>
        public decimal? MinSalePrice
        {
            get { return this.minSalePrice; }
            set { this.minSalePrice = value; }
        }

        private decimal? maxSalePrice;
        /// <summary>
        /// 最高售价
        /// </summary>
        public decimal? MaxSalePrice
        {
            get { return this.maxSalePrice; }
            set { this.maxSalePrice = value; }
        }

        /// <summary>
        /// Defaults to true, so a query that never sets it asks for listed products; as a bool it
        /// cannot ask for both states at once, which OnSale and UnSale, separate nullable ints, can
        /// describe.
        /// </summary>
        private bool upselling = true;
        /// <summary>
        /// 上架或下架的商品（默认为只查询上架商品）
        /// </summary>
        public bool Upselling
        {
            get { return this.upselling; }
            set { this.upselling = value; }
        }

        /// <summary>
        /// Kept as one comma-separated string such as "3,17,42" rather than a list; no parsing or
        /// validation of the ids happens in this class.
        /// </summary>
        private string removeProducts;
        /// <summary>
        /// 不包含的商品编号，以逗号分隔
        /// </summary>
        public string RemoveProducts
        {
            get { return this.removeProducts; }
            set { this.removeProducts = value; }
        }

        /// <summary>
        /// A nullable int rather than a bool; this class does not define which non-null values
        /// count as included.
        /// </summary>
        private int? onSale;
        /// <summary>
        /// 导出时包含上架商品
        /// </summary>
        public int? OnSale
        {
            get { return this.onSale; }
            set { this.onSale = value; }
        }

        private int? unSale;
        /// <summary>
        /// 导出时包含下架商品
        /// </summary>
        public int? UnSale
        {
            get { return this.unSale; }
            set { this.unSale = value; }
        }
    }
}
