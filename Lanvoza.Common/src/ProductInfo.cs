/*
 * Holds one product and the data the shop shows and sells it by: ids for category, brand and
 * supplier, text and SEO fields, image URLs, list flags, prices, stock and weight, a time window
 * and purchase limit for time-limited offers, and child collections for attributes, images,
 * options, related products, extra categories and package items. Every public property carries
 * XmlIgnore, so XmlSerializer writes none of them, while [Serializable] binary serialization
 * copies all the private fields, including any lists already created. The collections are created
 * lazily and have no setters, so callers fill them in place.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Lanvoza.SystemServices;
namespace Lanvoza.Common
{

    /// <summary>
    /// 表示商品信息
    /// </summary>
    [Serializable]
    public sealed  class ProductInfo : IBizObject
    {
        /// <summary>
        /// Has no initializer, so a new product holds the enum's default (zero) value until set.
        /// </summary>
        ProductType productType;

        /// <summary>
        /// Like every public property here, it is hidden from XmlSerializer; binary serialization
        /// still stores the field itself.
        /// </summary>
        [XmlIgnore]
        public ProductType ProductType
        {
            get { return productType; }
            set { productType = value; }
        }



        /// <summary>
        /// Starts at AuctionType.NotSet rather than the enum's default value.
        /// </summary>
        AuctionType auctionType = Common.AuctionType.NotSet;

        [XmlIgnore]
        public AuctionType AuctionType
        {
            get { return auctionType; }
            set { auctionType = value; }
        }




        /// <summary>
        /// A plain int, so it reads 0 until set; BrandId and SupplierId below are nullable and can
        /// hold no value at all.
        /// </summary>
        int categoryId;
        /// <summary>
        /// 获取或设置商品分类编号。
        /// </summary>
        [XmlIgnore]
        public int CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }


        /// <summary>
        /// Null until set; nothing here relates it to Stock or QuantityLimit.
        /// </summary>
        int? groupQuantity;
        /// <summary>
        /// 获取或设置商品分组人数
        /// </summary>
        [XmlIgnore]
        public int? GroupQuantity
        {
            get { return groupQuantity; }
            set { groupQuantity = value; }
        }

        /// <summary>
        /// A plain int like CategoryId, so it reads 0 until assigned.
        /// </summary>
        int productId;
        /// <summary>
        /// 获取或设置商品编号。
        /// </summary>
        [XmlIgnore]
        public int ProductId
        {
            get { return productId; }
            set { productId = value; }
        }


        /// <summary>
        /// Null means no brand id is recorded, which is not the same as 0.
        /// </summary>
        int? brandId;
        /// <summary>
        /// 获取或设置商品品牌编号。
        /// </summary>
        [XmlIgnore]
        public int? BrandId
        {
            get { return brandId; }
            set { brandId = value; }
        }

        string sku;
        /// <summary>
        /// 获取或设置商品货号。
        /// </summary>
        [XmlIgnore]
        public string SKU
        {
            get { return sku; }
            set { sku = value; }
        }

        /// <summary>
        /// SupplierId and SupplierName are separate fields, and nothing here keeps the name
        /// matching the id.
        /// </summary>
        int? supplierId;
        /// <summary>
        /// 获取或设置商品供应商编号。
        /// </summary>
        [XmlIgnore]
        public int? SupplierId
        {
            get { return supplierId; }
            set { supplierId = value; }
        }

        string supplierName;
        /// <summary>
        /// 获取或设置商品供应商名称。
        /// </summary>
        [XmlIgnore]
        public string SupplierName
        {
            get { return supplierName; }
            set { supplierName = value; }
        }

        string productName;
        /// <summary>
        /// 获取或设置商品名称。
        /// </summary>
        [XmlIgnore]
        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }

        string shortDescription;
        /// <summary>
        /// 获取或设置商品简短描述。
        /// </summary>
        [XmlIgnore]
        public string ShortDescription
        {
            get
            {
                return shortDescription;
            }
            set
            {
                shortDescription = value;
            }
        }

        string unit;
        /// <summary>
        /// 获取或设置商品的计量单位。
        /// </summary>
        [XmlIgnore]
        public string Unit
        {
            get
            {
                return unit;
            }
            set
            {
                unit = value;
            }
        }

        /// <summary>
        /// Null means no points value was set, which is not the same as an explicit 0.
        /// </summary>
        int? points;
        /// <summary>
        /// 获取或设置商品可换取的积分。
        /// </summary>
        [XmlIgnore]
        public int? Points
        {
            get
            {
                return points;
            }
            set
            {
                points = value;
            }
        }

        string description;
        /// <summary>
        /// 获取或设置商品的详细描述。
        /// </summary>
        [XmlIgnore]
        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// Held apart from ProductName; neither one is copied from the other.
        /// </summary>
        string title;
        /// <summary>
        /// 获取或设置商品的标题。
        /// </summary>
        [XmlIgnore]
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

        /// <summary>
        /// Unlike the matching fields on CategoryInfo, no validator limits the length of these META
        /// fields here.
        /// </summary>
        string meta_Description;
        /// <summary>
        /// 获取或设置商品的描述META标签。
        /// </summary>
        [XmlIgnore]
        public string Meta_Description
        {
            get
            {
                return meta_Description;
            }
            set
            {
                meta_Description = value;
            }
        }

        string meta_Keywords;
        /// <summary>
        /// 获取或设置商品的关键字META标签。
        /// </summary>
        [XmlIgnore]
        public string Meta_Keywords
        {
            get
            {
                return meta_Keywords;
            }
            set
            {
                meta_Keywords = value;
            }
        }

        /// <summary>
        /// Both image URLs are plain strings, and nothing here checks their format.
        /// </summary>
        string thumbnailsUrl;
        /// <summary>
        /// 获取或设置商品略缩图的Url地址。
        /// </summary>
        [XmlIgnore]
        public string ThumbnailsUrl
        {
            get
            {
                return thumbnailsUrl;
            }
            set
            {
                thumbnailsUrl = value;
            }
        }

        string inFocusImageUrl;
        /// <summary>
        /// 获取或设置商品活动焦点图的Url地址。
        /// </summary>
        [XmlIgnore]
        public string InFocusImageUrl
        {
            get
            {
                return inFocusImageUrl;
            }
            set
            {
                inFocusImageUrl = value;
            }
        }

        /// <summary>
        /// The four list flags start false; Upselling below is the only flag that starts true.
        /// </summary>
        bool recommended;
        /// <summary>
        /// 获取或设置商品是否推荐。
        /// </summary>
        [XmlIgnore]
        public bool Recommended
        {
            get
            {
                return recommended;
            }
            set
            {
                recommended = value;
            }
        }

        bool latest;
        /// <summary>
        /// 获取或设置商品是否最新。
        /// </summary>
        [XmlIgnore]
        public bool Latest
        {
            get
            {
                return latest;
            }
            set
            {
                latest = value;
            }
        }

        bool hotsale;
        /// <summary>
        /// 获取或设置商品是否热销。
        /// </summary>
        [XmlIgnore]
        public bool Hotsale
        {
            get
            {
                return hotsale;
            }
            set
            {
                hotsale = value;
            }
        }

        bool specialOffer;
        /// <summary>
        /// 获取或设置商品是否促销。
        /// </summary>
        [XmlIgnore]
        public bool SpecialOffer
        {
            get
            {
                return specialOffer;
            }
            set
            {
                specialOffer = value;
            }
        }

        /// <summary>
        /// CostPrice, MarketPrice and OriginalPrice are nullable, while SalePrice is a plain
        /// decimal that reads 0 until set.
        /// </summary>
        decimal? costPrice;
        /// <summary>
        /// 获取或设置商品的成本价格。
        /// </summary>
        [XmlIgnore]
        public decimal? CostPrice
        {
            get
            {
                return costPrice;
            }
            set
            {
                costPrice = value;
            }
        }

        decimal? marketPrice;
        /// <summary>
        /// 获取或设置商品的市场价格。
        /// </summary>
        [XmlIgnore]
        public decimal? MarketPrice
        {
            get
            {
                return marketPrice;
            }
            set
            {
                marketPrice = value;
            }
        }

        /// <summary>
        /// Only a stored flag; no discount is worked out in this class.
        /// </summary>
        bool participateInDiscount;
        /// <summary>
        /// 获取或设置商品是否参与等级折扣。
        /// </summary>
        [XmlIgnore]
        public bool ParticipateInDiscount
        {
            get
            {
                return participateInDiscount;
            }
            set
            {
                participateInDiscount = value;
            }
        }

        /// <summary>
        /// Any decimal is accepted, zero and negative values included.
        /// </summary>
        decimal salePrice;
        /// <summary>
        /// 获取或设置出售价格。
        /// </summary>
        [XmlIgnore]
        public decimal SalePrice
        {
            get
            {
                return salePrice;
            }
            set
            {
                salePrice = value;
            }
        }

        /// <summary>
        /// Initialized to true, so a newly created product is on sale unless a caller clears the
        /// flag.
        /// </summary>
        bool upselling = true;
        /// <summary>
        /// 获取或设置商品是否在架出售。
        ///</summary>
        [XmlIgnore]
        public bool Upselling
        {
            get
            {
                return upselling;
            }
            set
            {
                upselling = value;
            }
        }

        /// <summary>
        /// Null means no weight was set, which is not the same as 0.
        /// </summary>
        int? weight;
        /// <summary>
        /// 获取或设置商品的重量，单位G。
        /// </summary>
        [XmlIgnore]
        public int? Weight
        {
            get
            {
                return weight;
            }
            set
            {
                weight = value;
            }
        }

        /// <summary>
        /// Null means no stock figure was set, and code that reads it must tell that apart from 0.
        /// </summary>
        int? stock;
        /// <summary>
        /// 获取或设置库存数量。
        /// </summary>
        [XmlIgnore]
        public int? Stock
        {
            get
            {
                return stock;
            }
            set
            {
                stock = value;
            }
        }


        /// <summary>
        /// StartTime and ClosingTime are independent nullables; the class doesn't check that one
        /// comes before the other, so callers must keep the window in order.
        /// </summary>
        DateTime? startTime;
        /// <summary>
        /// 获取或设置活动商品开始日期。
        /// </summary>
        [XmlIgnore]
        public DateTime? StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }

        DateTime? closingTime;
        /// <summary>
        /// 获取或设置活动商品结束日期
        /// </summary>
        [XmlIgnore]
        public DateTime? ClosingTime
        {
            get { return closingTime; }
            set { closingTime = value; }
        }

        int? quantityLimit;
        /// <summary>
        /// 获取或设置限购数量（如为N/A，则表示不限购）
        /// </summary>
        [XmlIgnore]
        public int? QuantityLimit
        {
            get { return quantityLimit; }
            set { quantityLimit = value; }
        }

        /// <summary>
        /// Nullable like CostPrice, and not derived from SalePrice.
        /// </summary>
        decimal? originalPrice;
        /// <summary>
        /// 获取或设置商品原价
        /// </summary>
        [XmlIgnore]
        public decimal? OriginalPrice
        {
            get { return originalPrice; }
            set { originalPrice = value; }
        }


        /// <summary>
        /// Created lazily: the first read of Attributes makes an empty list, and later reads return
        /// that same list, so the getter never returns null. With no setter, callers add items to
        /// the list instead of replacing it.
        /// </summary>
        IList<AttributeValueInfo> attributes;
        /// <summary>
        /// 获取商品所的属性集合
        /// </summary>
        [XmlIgnore]
        public IList<AttributeValueInfo> Attributes
        {
            get
            {
                // The null check runs on every read, so the list is built at most once per
                // instance.
                if (this.attributes == null)
                {
                    this.attributes = new List<AttributeValueInfo>();
                }

                return this.attributes;
            }
        }







        /// <summary>
        /// Uses the same lazy pattern as Attributes. If Images is never read, the field stays null,
        /// and binary serialization stores null rather than an empty list.
        /// </summary>
        IList<ProductImageInfo> images;
        /// <summary>
        /// 获取商品所有展示图片的集合
        /// </summary>
        [XmlIgnore]
        public IList<ProductImageInfo> Images
        {
            get
            {
                if (this.images == null)
                {
                    this.images = new List<ProductImageInfo>();
                }
                return this.images;
            }
        }

        /// <summary>
        /// Created lazily like Attributes; adding ProductLookupListInfo entries to the returned
        /// list changes this product's options directly.
        /// </summary>
        IList<ProductLookupListInfo> options;
        /// <summary>
        /// 获取商品选项
        /// </summary>
        [XmlIgnore]
        public IList<ProductLookupListInfo> Options
        {
            get
            {
                if (this.options == null)
                {
                    this.options = new List<ProductLookupListInfo>();
                }

                return this.options;
            }
        }

        /// <summary>
        /// 获取商品的关联商品集合
        /// </summary>
        IList<RelatedProductInfo> relatedProducts;
        /// <summary>
        /// Created lazily like Attributes and returned by reference, so edits made through it stay
        /// on this product.
        /// </summary>
        [XmlIgnore]
        public IList<RelatedProductInfo> RelatedProducts
        {
            get
            {
                if (this.relatedProducts == null)
                {
                    this.relatedProducts = new List<RelatedProductInfo>();
                }

                return this.relatedProducts;
            }
        }

        /// <summary>
        /// Uses the same lazy list pattern, and is held separately from the single CategoryId.
        /// </summary>
        IList<ExpandCategory> extendCategories;
        /// <summary>
        /// 获取商品扩展分类
        /// </summary>
        [XmlIgnore]
        public IList<ExpandCategory> ExtendCategories
        {
            get
            {
                if (this.extendCategories == null)
                {
                    this.extendCategories = new List<ExpandCategory>();
                }

                return this.extendCategories;
            }
        }

        /// <summary>
        /// Created lazily like the other lists, with the same XmlIgnore and get-only shape.
        /// </summary>
        IList<PackageSalesItemInfo> packageItems;
        [XmlIgnore]
        public IList<PackageSalesItemInfo> PackageItems
        {
            get
            {
                if (this.packageItems == null)
                {
                    this.packageItems = new List<PackageSalesItemInfo>();
                }
                return this.packageItems;
            }
        }
    }
}
