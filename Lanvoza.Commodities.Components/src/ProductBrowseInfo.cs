/*
 * Bundles what a storefront product detail page shows, as returned by
 * ProductDataProvider.GetProductBrowseDetails: the product, display names for its category, brand
 * and supplier, a rank price, and several DataTables. The class holds data only; every member is a
 * plain property over its field.
 */
using System.Collections.Generic;
using System.Data;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 前台商品详细浏览信息
    /// </summary>
    public class ProductBrowseInfo
    {
        /// <summary>
        /// Null until set; the name and price properties next to it are not derived from it.
        /// </summary>
        private ProductInfo product;
        /// <summary>
        /// 商品
        /// </summary>
        public ProductInfo Product
        {
            get { return this.product; }
            set { this.product = value; }
        }

        private string categoryName;
        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName
        {
            get { return this.categoryName; }
            set { this.categoryName = value; }
        }

        private string brandName;
        /// <summary>
        /// 品牌名称
        /// </summary>
        public string BrandName
        {
            get { return this.brandName; }
            set { this.brandName = value; }
        }

        private string supplierName;
        /// <summary>
        /// 供货商名称
        /// </summary>
        public string SupplierName
        {
            get { return this.supplierName; }
            set { this.supplierName = value; }
        }

        /// <summary>
        /// A decimal, so 0 until set; nothing here ties it to the product's SalePrice.
        /// </summary>
        private decimal rankPrice;
        /// <summary>
        /// 当前用户等级的价格
        /// </summary>
        public decimal RankPrice
        {
            get { return this.rankPrice; }
            set { this.rankPrice = value; }
        }

        /// <summary>
        /// The four DataTable properties start as null and stay null until set, so readers must
        /// check them before iterating rows.
        /// </summary>
        private DataTable dbAccessories;
        /// <summary>
        /// 配件
        /// </summary>
        public DataTable DbAccessories
        {
            get { return this.dbAccessories; }
            set { this.dbAccessories = value; }
        }

        private DataTable dbRelatedProducts;
        /// <summary>
        /// 相关商品
        /// </summary>
        public DataTable DbRelatedProducts
        {
            get { return this.dbRelatedProducts; }
            set { this.dbRelatedProducts = value; }
        }

        private DataTable dbAttribute;
        /// <summary>
        /// 商品属性
        /// </summary>
        public DataTable DbAttribute
        {
            get { return this.dbAttribute; }
            set { this.dbAttribute = value; }
        }

        /// <summary>
        /// Unlike the DataTables, this list is created up front, so Add works on a new object; the
        /// setter still accepts null.
        /// </summary>
        private IList<string> attributeFill = new List<string>();
        /// <summary>
        /// 规格名称
        /// </summary>
        public IList<string> AttributeFill
        {
            get { return this.attributeFill; }
            set { this.attributeFill = value; }
        }

        private DataTable dbImage;
        /// <summary>
        /// 商品图片
        /// </summary>
        public DataTable DbImage
        {
            get { return this.dbImage; }
            set { this.dbImage = value; }
        }
    }
}
