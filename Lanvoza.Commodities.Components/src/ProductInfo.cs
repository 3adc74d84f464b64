/*
 * Holds one product's catalogue record as a mutable property bag: identifiers, descriptive and
 * page text, image paths, display flags, prices, stock, purchase limits, and collections for
 * specifications, attribute values, images, accessories and related products. Each property reads
 * and writes its own private field with no validation or cross-field checks. Rules such as keeping
 * the minimum purchase quantity at or below the maximum are therefore left to callers. Scalar
 * fields start at their type defaults, collection fields start as empty instances, and AddedDate
 * starts at the local time the object was built.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品信息
    /// </summary>
    public class ProductInfo
    {
        /// <summary>
        /// Starts at 0 until assigned, so a new instance carries 0 as its id until the caller sets
        /// one.
        /// </summary>
        private int productId;
        /// <summary>
        /// 商品编号
        /// </summary>
        public int ProductId
        {
            get { return this.productId; }
            set { this.productId = value; }
        }

        /// <summary>
        /// Non-nullable, so the uncategorized case is carried by the value 0 rather than by null,
        /// unlike TypeId, BrandId and SupplierId below.
        /// </summary>
        private int categoryId;
        /// <summary>
        /// 主分类编号，0 表示未分类
        /// </summary>
        public int CategoryId
        {
            get { return this.categoryId; }
            set { this.categoryId = value; }
        }

        /// <summary>
        /// Nullable so that an absent type is kept apart from any numeric id; BrandId and
        /// SupplierId follow the same pattern.
        /// </summary>
        private int? typeId;
        /// <summary>
        /// 商品类型编号
        /// </summary>
        public int? TypeId
        {
            get { return this.typeId; }
            set { this.typeId = value; }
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

        /// <summary>
        /// A single string with no format or uniqueness check here; it is separate from the SKUs
        /// collection further down.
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

        private string productName;
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName
        {
            get { return this.productName; }
            set { this.productName = value; }
        }

        private string shortDescription;
        /// <summary>
        /// 简单介绍
        /// </summary>
        public string ShortDescription
        {
            get { return this.shortDescription; }
            set { this.shortDescription = value; }
        }

        private string unit;
        /// <summary>
        /// 计量单位
        /// </summary>
        public string Unit
        {
            get { return this.unit; }
            set { this.unit = value; }
        }

        /// <summary>
        /// Whole grams as an int, so a fractional weight must be rounded before it is stored; null
        /// is also allowed.
        /// </summary>
        private int? weight;
        /// <summary>
        /// 重量（克）
        /// </summary>
        public int? Weight
        {
            get { return this.weight; }
            set { this.weight = value; }
        }

        private string description;
        /// <summary>
        /// 详细描述
        /// </summary>
        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        /// <summary>
        /// Title, Meta_Description and Meta_Keywords are stored as plain strings with no length or
        /// content limit in this class.
        /// </summary>
        private string title;
        /// <summary>
        /// 页面标题
        /// </summary>
        public string Title
        {
            get { return this.title; }
            set { this.title = value; }
        }

        private string meta_Description;
        /// <summary>
        /// 页面描述
        /// </summary>
        public string Meta_Description
        {
            get { return this.meta_Description; }
            set { this.meta_Description = value; }
        }

        private string meta_Keywords;
        /// <summary>
        /// 页面关键字
        /// </summary>
        public string Meta_Keywords
        {
            get { return this.meta_Keywords; }
            set { this.meta_Keywords = value; }
        }

        /// <summary>
        /// Image paths are kept exactly as given; nothing here checks their form or that the files
        /// exist.
        /// </summary>
        private string thumbnailsUrl;
        /// <summary>
        /// 缩略图
        /// </summary>
        public string ThumbnailsUrl
        {
            get { return this.thumbnailsUrl; }
            set { this.thumbnailsUrl = value; }
        }

        private string inFocusImageUrl;
        /// <summary>
        /// 主图
        /// </summary>
        public string InFocusImageUrl
        {
            get { return this.inFocusImageUrl; }
            set { this.inFocusImageUrl = value; }
        }

        /// <summary>
        /// Recommended, Latest, Hotsale and SpecialOffer are independent booleans, so one product
        /// may carry several of them at once, and all start as false.
        /// </summary>
        private bool recommended;
        /// <summary>
        /// 推荐
        /// </summary>
        public bool Recommended
        {
            get { return this.recommended; }
            set { this.recommended = value; }
        }

        private bool latest;
        /// <summary>
        /// 新品
        /// </summary>
        public bool Latest
        {
            get { return this.latest; }
            set { this.latest = value; }
        }

        private bool hotsale;
        /// <summary>
        /// 热销
        /// </summary>
        public bool Hotsale
        {
            get { return this.hotsale; }
            set { this.hotsale = value; }
        }

        private bool specialOffer;
        /// <summary>
        /// 特价
        /// </summary>
        public bool SpecialOffer
        {
            get { return this.specialOffer; }
            set { this.specialOffer = value; }
        }

        /// <summary>
        /// Cost and market price may be null, whereas SalePrice below is a plain decimal that reads
        /// as 0 when never set.
        /// </summary>
        private decimal? costPrice;
        /// <summary>
        /// 成本价
        /// </summary>
        public decimal? CostPrice
        {
            get { return this.costPrice; }
            set { this.costPrice = value; }
        }

        private decimal? marketPrice;
        /// <summary>
        /// 市场价
        /// </summary>
        public decimal? MarketPrice
        {
            get { return this.marketPrice; }
            set { this.marketPrice = value; }
        }

        private decimal salePrice;
        /// <summary>
        /// 一口价（销售价）
        /// </summary>
        public decimal SalePrice
        {
            get { return this.salePrice; }
            set { this.salePrice = value; }
        }

        /// <summary>
        /// Defaults to false, so a newly built product counts as not on the shelf until a caller
        /// sets it.
        /// </summary>
        private bool upselling;
        /// <summary>
        /// 是否上架
        /// </summary>
        public bool Upselling
        {
            get { return this.upselling; }
            set { this.upselling = value; }
        }

        /// <summary>
        /// A signed int with no lower bound enforced here, so nothing in this class prevents a
        /// negative stock value.
        /// </summary>
        private int stock;
        /// <summary>
        /// 库存
        /// </summary>
        public int Stock
        {
            get { return this.stock; }
            set { this.stock = value; }
        }

        /// <summary>
        /// QuantityLimit and MinQuantity are set independently and either may be null; nothing here
        /// checks that the minimum does not exceed the maximum, so MinQuantity 5 with QuantityLimit
        /// 2 is stored as given.
        /// </summary>
        private int? quantityLimit;
        /// <summary>
        /// 每次最多购买数量
        /// </summary>
        public int? QuantityLimit
        {
            get { return this.quantityLimit; }
            set { this.quantityLimit = value; }
        }

        private int? minQuantity;
        /// <summary>
        /// 每次最少购买数量
        /// </summary>
        public int? MinQuantity
        {
            get { return this.minQuantity; }
            set { this.minQuantity = value; }
        }

        /// <summary>
        /// The field initializer runs at construction and uses local time rather than UTC; a record
        /// loaded from storage keeps its construction time unless this property is overwritten.
        /// </summary>
        private DateTime addedDate = DateTime.Now;
        /// <summary>
        /// 上架时间
        /// </summary>
        public DateTime AddedDate
        {
            get { return this.addedDate; }
            set { this.addedDate = value; }
        }

        /// <summary>
        /// Only changed through the setter; nothing in this class increments the counter.
        /// </summary>
        private int vistiCounts;
        /// <summary>
        /// 浏览次数
        /// </summary>
        public int VistiCounts
        {
            get { return this.vistiCounts; }
            set { this.vistiCounts = value; }
        }

        private int displaySequence;
        /// <summary>
        /// 显示顺序
        /// </summary>
        public int DisplaySequence
        {
            get { return this.displaySequence; }
            set { this.displaySequence = value; }
        }

        /// <summary>
        /// Starts as an empty SKUItemCollection, so reading SKUs on a new instance does not yield
        /// null; the setter accepts any value, including null, and stores it as is.
        /// </summary>
        private SKUItemCollection skus = new SKUItemCollection();
        /// <summary>
        /// 商品规格
        /// </summary>
        public SKUItemCollection SKUs
        {
            get { return this.skus; }
            set { this.skus = value; }
        }

        /// <summary>
        /// The setter stores the caller's list reference itself, so later changes made through
        /// either reference are seen by both.
        /// </summary>
        private IList<AttributeValueInfo> attributes = new List<AttributeValueInfo>();
        /// <summary>
        /// 商品属性值
        /// </summary>
        public IList<AttributeValueInfo> Attributes
        {
            get { return this.attributes; }
            set { this.attributes = value; }
        }

        /// <summary>
        /// An untyped ArrayList, so element types are not checked at compile time and readers must
        /// cast each item.
        /// </summary>
        private ArrayList images = new ArrayList();
        /// <summary>
        /// 商品图片
        /// </summary>
        public ArrayList Images
        {
            get { return this.images; }
            set { this.images = value; }
        }

        /// <summary>
        /// Accessories are referenced by SKU strings, while RelatedProducts below refers to other
        /// products by numeric product id.
        /// </summary>
        private IList<string> accessoriesSKUs = new List<string>();
        /// <summary>
        /// 配件货号
        /// </summary>
        public IList<string> AccessoriesSKUs
        {
            get { return this.accessoriesSKUs; }
            set { this.accessoriesSKUs = value; }
        }

        private IList<int> relatedProducts = new List<int>();
        /// <summary>
        /// 相关商品编号
        /// </summary>
        public IList<int> RelatedProducts
        {
            get { return this.relatedProducts; }
            set { this.relatedProducts = value; }
        }
    }
}
