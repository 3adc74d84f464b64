/*
 * A flat, serializable view of one product for browsing, covering catalogue text, prices, flags,
 * stock, sale period, review figures, purchase progress and attached collections. Most members are
 * plain get/set pairs. A few are computed: SaveMoney from the original or market price, HasReview
 * from TotalReview, and LeftQuantity from MinQuantity and PurchaseQuantity. The collection
 * properties have no setters and create their lists on first read, so callers fill them by adding
 * items; PackageItems does this only for package-sale items.
 */
using Lanvoza.SystemServices;
using System.Collections.Generic;
using System;

namespace Lanvoza.Common
{
    /// <summary>
    /// Binary serialization writes the collection fields as they stand, so lists never read before
    /// serializing stay null in the serialized form.
    /// </summary>
    [Serializable]
    public class ProductBrowseItem:IBizObject
    {
        private ProductType productType;
        private AuctionType auctionType;
        private int productId;
        private int categoryId;
        private string categoryName;
        private string meta_Keywords;
        private string meta_Description;
        private string title;
        private int? brandId;
        private string sku;
        private string productName;
        private string shortDescription;
        private string unit;
        private int? points;
        private string description;
        private string thumbnailsUrl;
        private string inFocusImageUrl;
        private bool recommended;
        private bool latest;
        private bool hotsale;
        private bool specialOffer;
        /// <summary>
        /// MarketPrice and OriginalPrice are nullable and feed SaveMoney. Price is not nullable and
        /// defaults to 0.
        /// </summary>
        private decimal? marketPrice;
        private decimal? originalPrice;
        private decimal price;
        private int? weight;
        private int? stock;
        private DateTime? startTime;
        private DateTime? closingTime;
        private int? quantityLimit;
        private bool participateInDiscount;
        /// <summary>
        /// TotalReview, Rate and PurchaseQuantity start at 0 rather than null, so on a new item
        /// HasReview is false and LeftQuantity equals MinQuantity.
        /// </summary>
        private int? totalReview = 0;
        private int? rate = 0;
        private DateTime? addedDate;
        private int? purchaseQuantity = 0;
        private int minQuantity;
        private int vistiCounts;
        private int length;

        /// <summary>
        /// Each list stays null until its property is first read; that first read stores a new
        /// empty list.
        /// </summary>
        private IList<AttributeValueInfo> attributes;
        private IList<ProductImageInfo> images;
        private IList<ProductLookupListInfo> options;
        private IList<RelatedProductInfo> relatedProducts;
        private IList<PackageSalesItemInfo> packageItems;

        /// <summary>
        /// Sets nothing, so the nullable fields other than the three counters start as null and the
        /// collections are not yet allocated.
        /// </summary>
        public ProductBrowseItem()
        { }

        /// <summary>
        /// 商品类型
        /// </summary>
        public ProductType ProductType
        {
            get { return productType; }
            set { productType = value; }
        }
        /// <summary>
        /// 拍卖类型
        /// </summary>
        public AuctionType AuctionType
        {
            get { return auctionType; }
            set { auctionType = value; }
        }
        /// <summary>
        /// 商品Id
        /// </summary>
        public int ProductId
        {
            get { return productId; }
            set { productId = value; }
        }
        /// <summary>
        /// 分类Id
        /// </summary>
        public int CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }
        /// <summary>
        /// 品牌Id
        /// </summary>
        public int? BrandId
        {
            get { return brandId; }
            set { brandId = value; }
        }
        /// <summary>
        /// 商品编号
        /// </summary>
        public string SKU
        {
            get { return sku; }
            set { sku = value; }
        }
        /// <summary>
        /// 商品名称
        /// </summary>
        public string ProductName
        {
            get { return productName; }
            set { productName = value; }
        }

        /// <summary>
        /// 简短描述
        /// </summary>
        public string ShortDescription
        {
            get { return shortDescription; }
            set { shortDescription = value; }
        }
        /// <summary>
        /// 计量单位
        /// </summary>
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }
        /// <summary>
        /// 赠送积分
        /// </summary>
        public int? Points
        {
            get { return points; }
            set { points = value; }
        }
        /// <summary>
        /// 详细描述
        /// </summary>
        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        /// <summary>
        /// 缩略图路径
        /// </summary>
        public string ThumbnailsUrl
        {
            get { return thumbnailsUrl; }
            set { thumbnailsUrl = value; }
        }
        /// <summary>
        /// 焦点图图路径
        /// </summary>
        public string InFocusImageUrl
        {
            get { return inFocusImageUrl; }
            set { inFocusImageUrl = value; }
        }

        /// <summary>
        /// 是否首页推荐
        /// </summary>
        public bool Recommended
        {
            get { return recommended; }
            set { recommended = value; }
        }
        /// <summary>
        /// A plain flag next to Recommended, Hotsale and SpecialOffer. The four flags are
        /// independent, and nothing here makes them exclusive.
        /// </summary>
        public bool Latest
        {
            get { return latest; }
            set { latest = value; }
        }
        /// <summary>
        /// 是否热销
        /// </summary>
        public bool Hotsale
        {
            get { return hotsale; }
            set { hotsale = value; }
        }
        /// <summary>
        /// 是否特价
        /// </summary>
        public bool SpecialOffer
        {
            get { return specialOffer; }
            set { specialOffer = value; }
        }

        /// <summary>
        /// 市场价
        /// </summary>
        public decimal? MarketPrice
        {
            get { return marketPrice; }
            set { marketPrice = value; }
        }
        /// <summary>
        /// 原价（拍卖，降价拍卖）
        /// </summary>
        public decimal? OriginalPrice
        {
            get { return originalPrice; }
            set { originalPrice = value; }
        }
        /// <summary>
        /// 销售价
        /// </summary>
        public decimal Price
        {
            get { return price; }
            set { price = value; }
        }
        /// <summary>
        /// 重量
        /// </summary>
        public int? Weight
        {
            get { return weight; }
            set { weight = value; }
        }
        /// <summary>
        /// 库存数
        /// </summary>
        public int? Stock
        {
            get { return stock; }
            set { stock = value; }
        }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? StartTime
        {
            get { return startTime; }
            set { startTime = value; }
        }
        /// <summary>
        /// 结束时间 为空表示不限制
        /// </summary>
        public DateTime? ClosingTime
        {
            get { return closingTime; }
            set { closingTime = value; }
        }
        /// <summary>
        /// 最低购买量（团购，批发）
        /// </summary>
        public int? QuantityLimit
        {
            get { return quantityLimit; }
            set { quantityLimit = value; }
        }

        /// <summary>
        /// 促销，会员折扣
        /// </summary>
        public bool ParticipateInDiscount
        {
            get { return participateInDiscount; }
            set { participateInDiscount = value; }
        }

        /// <summary>
        /// 评论数
        /// </summary>
        public int? TotalReview
        {
            get { return totalReview; }
            set { totalReview = value; }
        }
        /// <summary>
        /// 评分
        /// </summary>
        public int? Rate
        {
            get { return rate; }
            set { rate = value; }
        }
        /// <summary>
        /// 添加时间
        /// </summary>
        public DateTime? AddedDate
        {
            get { return addedDate; }
            set { addedDate = value; }
        }

        /// <summary>
        /// OriginalPrice, when present, takes precedence over MarketPrice. Price 100 with
        /// OriginalPrice 120 gives 20. With no OriginalPrice, MarketPrice 150 and Price 120 give
        /// 30. With both null the result is 0.
        /// </summary>
        public decimal SaveMoney
        {
            get
            {
                // The result can be negative when Price is above the reference price. For example,
                // OriginalPrice 90 with Price 100 gives -10.
                if (this.OriginalPrice != null)
                    return this.OriginalPrice.Value - this.Price;

                if (this.MarketPrice != null)
                    return this.MarketPrice.Value - this.Price;

                return 0;
            }
        }

        /// <summary>
        /// True only when TotalReview is non-null and above 0. Null, 0 and negative counts all give
        /// false.
        /// </summary>
        public bool HasReview
        {
            get
            {
                if (this.TotalReview != null)
                    return this.TotalReview.Value > 0;
                return false;
            }
        }

        /// <summary>
        /// Stored separately from CategoryId; setting one does not update the other.
        /// </summary>
        public string CategoryName
        {
            get { return categoryName; }
            set { categoryName = value; }
        }

        /// <summary>
        /// 页面关键词
        /// </summary>
        public string Meta_Keywords
        {
            get { return meta_Keywords; }
            set { meta_Keywords = value; }
        }
        /// <summary>
        /// 页面描述
        /// </summary>
        public string Meta_Description
        {
            get { return meta_Description; }
            set { meta_Description = value; }
        }
        /// <summary>
        /// 页面标题
        /// </summary>
        public string Title
        {
            get { return title; }
            set { title = value; }
        }

        /// <summary>
        /// Starts at 0. LeftQuantity reads its Value, so it must not be null whenever LeftQuantity
        /// is read.
        /// </summary>
        public int? PurchaseQuantity
        {
            get { return purchaseQuantity; }
            set { purchaseQuantity = value; }
        }

        /// <summary>
        /// The quantity from which LeftQuantity subtracts PurchaseQuantity; defaults to 0.
        /// </summary>
        public int MinQuantity
        {
            get { return minQuantity; }
            set { minQuantity = value; }
        }

        /// <summary>
        /// MinQuantity 10 with PurchaseQuantity 4 gives 6, and with 12 purchased the result is -2,
        /// since nothing clamps it. A null PurchaseQuantity makes .Value throw
        /// InvalidOperationException.
        /// </summary>
        public int LeftQuantity
        {
            get { return MinQuantity - PurchaseQuantity.Value; }
        }

        /// <summary>
        /// A plain counter with no increment logic here; callers set the value directly.
        /// </summary>
        public int VistiCounts
        {
            get { return vistiCounts; }
            set { vistiCounts = value; }
        }

        /// <summary>
        /// A plain int that defaults to 0; nothing in this class reads it.
        /// </summary>
        public int Length
        {
            get { return length; }
            set { length = value; }
        }

        /// <summary>
        /// Getter-only with lazy creation. The first read allocates an empty list, and later reads
        /// return the same instance, so items a caller adds stay on this object.
        /// </summary>
        public IList<AttributeValueInfo> Attributes
        {
            get 
            {
                if (attributes == null)
                {
                    attributes = new List<AttributeValueInfo>();
                }
                return attributes;
            }
        }

        /// <summary>
        /// Created lazily like Attributes, so this property never returns null.
        /// </summary>
        public IList<ProductImageInfo> Images
        {
            get
            {
                if (images == null)
                {
                    images = new List<ProductImageInfo>();
                }
                return images;
            }
        }

        /// <summary>
        /// Created lazily on first read; never null.
        /// </summary>
        public IList<ProductLookupListInfo> Options
        {
            get
            {
                if (options == null)
                {
                    options = new List<ProductLookupListInfo>();
                }
                return options;
            }
        }

        /// <summary>
        /// Created lazily on first read; never null.
        /// </summary>
        public IList<RelatedProductInfo> RelatedProducts
        {
            get
            {
                if (relatedProducts == null)
                {
                    relatedProducts = new List<RelatedProductInfo>();
                }
                return relatedProducts;
            }
        }

        /// <summary>
        /// Returns null whenever AuctionType is not PackageSales, so callers must check for null
        /// before adding. For package sales, the list is created once and kept. If AuctionType
        /// later changes away from PackageSales, the stored list stays in the field but is not
        /// returned until the type changes back.
        /// </summary>
        public IList<PackageSalesItemInfo> PackageItems
        {
            get
            {
                if (this.AuctionType == AuctionType.PackageSales)
                {
                    if (packageItems == null)
                    {
                        packageItems = new List<PackageSalesItemInfo>();
                    }
                    return packageItems;
                }
                return null;
            }
        }
    }
}
