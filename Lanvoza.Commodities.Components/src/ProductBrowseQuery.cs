/*
 * Carries storefront search and listing filters to ProductDataProvider's GetBrowseProductList,
 * GetGroupByProductList, GetCountDownProductList and GetCategoryProductList.
 * GetCategoryProductList also takes a separate categoryId argument. Every filter is a plain
 * property: the nullable ones start as null, and the two collections are created up front.
 */
using System.Collections.Generic;
using Lanvoza.SystemServices;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 前台商品搜索浏览查询
    /// </summary>
    public class ProductBrowseQuery
    {
        /// <summary>
        /// Created with the query, so Page can be used at once; the setter allows replacing it or
        /// setting it to null.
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

        /// <summary>
        /// Nullable, so an unset category is distinct from 0.
        /// </summary>
        private int? categoryId;
        /// <summary>
        /// 分类编号
        /// </summary>
        public int? CategoryId
        {
            get { return this.categoryId; }
            set { this.categoryId = value; }
        }

        private int? brandId;
        /// <summary>
        /// 品牌编号，0 表示任一品牌
        /// </summary>
        public int? BrandId
        {
            get { return this.brandId; }
            set { this.brandId = value; }
        }

        /// <summary>
        /// SKU and Keywords are free strings; no trimming or length check is done here.
        /// </summary>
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
        /// 关键字
        /// </summary>
        public string Keywords
        {
            get { return this.keywords; }
            set { this.keywords = value; }
        }

        private bool isPrecise;
        /// <summary>
        /// 是否完全匹配关键字
        /// </summary>
        public bool IsPrecise
        {
            get { return this.isPrecise; }
            set { this.isPrecise = value; }
        }

        /// <summary>
        /// The two price bounds are independent nullables, and nothing here checks that
        /// MinSalePrice is not above MaxSalePrice.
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
        /// Kept as one string, not a list; splitting it on '|' is left to whoever reads it.
        /// </summary>
        private string subjectType;
        /// <summary>
        /// 主题，以“|”连接的 SubjectType 名称
        /// </summary>
        public string SubjectType
        {
            get { return this.subjectType; }
            set { this.subjectType = value; }
        }

        /// <summary>
        /// Starts as an empty list, so callers can add AttributeValueInfo filters directly.
        /// </summary>
        private IList<AttributeValueInfo> attributeValues = new List<AttributeValueInfo>();
        /// <summary>
        /// 属性筛选
        /// </summary>
        public IList<AttributeValueInfo> AttributeValues
        {
            get { return this.attributeValues; }
            set { this.attributeValues = value; }
        }
    }
}
