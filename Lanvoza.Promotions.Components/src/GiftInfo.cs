/*
 * Data holder for a gift with descriptive text, page metadata, image URLs, three prices, two
 * flags, weight, optional stock and a point cost. Most properties are virtual so a subclass can
 * override them, but Stock and NeedPoint are not. Each property simply stores and returns its
 * backing field with no checks. Only an empty constructor exists, so values are set one property
 * at a time.
 */
namespace Lanvoza.Promotions.Components
{
    /// <summary>
    /// 礼品
    /// </summary>
    public class GiftInfo
    {
        private int giftId;

        private string name;

        private string shortDescription;

        private string unit;

        private string longDescription;

        private string title;

        private string meta_Description;

        private string meta_Keywords;

        private string thumbnailsUrl;

        private string inFocusImageUrl;

        /// <summary>
        /// Cost, market and sale prices are kept separately, and nothing here keeps them in any
        /// order; for example, SalePrice may exceed MarketPrice.
        /// </summary>
        private decimal costPrice;

        private decimal marketPrice;

        /// <summary>
        /// Deleted and Enabled are separate flags that both start false, so a new gift is neither
        /// deleted nor enabled until they are set.
        /// </summary>
        private bool deleted;
        private decimal salePrice;
        private bool enabled;

        /// <summary>
        /// An int, so fractional weights cannot be stored.
        /// </summary>
        private int weight;
        /// <summary>
        /// Nullable: a null stock is a different state from 0, so code reading Stock must handle
        /// null before comparing it with a number.
        /// </summary>
        private int? stock;
        /// <summary>
        /// A plain int that defaults to 0 when never set.
        /// </summary>
        private int needPoint;

        /// <summary>
        /// The only constructor: strings start null, prices and ints 0, flags false and Stock null.
        /// </summary>
        public GiftInfo()
        {         
        }
        /// <summary>
        /// 礼品Id
        /// </summary>
        public virtual int GiftId
        {
            get { return giftId; }
            // Stores the value as given, with no range or uniqueness check.
            set
            {
                giftId = value;
            }
        }

        public virtual string Name
        {
            get { return name; }
            set
            {
                name = value;
            }
        }

        public virtual string ShortDescription
        {
            get { return shortDescription; }
            set { shortDescription = value; }
        }

        public virtual string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        public virtual string LongDescription
        {
            get { return longDescription; }
            set { longDescription = value; }
        }

        public virtual string Title
        {
            get { return title; }
            set { title = value; }
        }

        public virtual string Meta_Description
        {
            get { return meta_Description; }
            set { meta_Description = value; }
        }

        public virtual string Meta_Keywords
        {
            get { return meta_Keywords; }
            set { meta_Keywords = value; }
        }

        public virtual string ThumbnailsUrl
        {
            get { return thumbnailsUrl; }
            set { thumbnailsUrl = value; }
        }

        public virtual string InFocusImageUrl
        {
            get { return inFocusImageUrl; }
            set { inFocusImageUrl = value; }
        }

        /// <summary>
        /// 成本价
        /// </summary>
        public virtual decimal CostPrice
        {
            get { return costPrice; }
            set
            {
                costPrice = value;
            }
        }

        /// <summary>
        /// 市场价
        /// </summary>
        public virtual decimal MarketPrice
        {
            get { return marketPrice; }
            set
            {
                marketPrice = value;
            }
        }

        public virtual bool Deleted
        {
            get { return deleted; }
            set { deleted = value; }
        }

        /// <summary>
        /// 是否上架
        /// </summary>
        public virtual bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// 兑换价格
        /// </summary>
        public virtual decimal SalePrice
        {
            get { return salePrice; }
            set
            {
                salePrice = value;
            }
        }

        /// <summary>
        /// 重量
        /// </summary>
        public virtual int Weight
        {
            get { return weight; }
            set
            {
                weight = value;
            }
        }

        /// <summary>
        /// 礼品库存
        /// </summary>
        public int? Stock
        {
            get { return stock; }
            set { stock = value; }
        }


        /// <summary>
        /// 需求积分
        /// </summary>
        public int NeedPoint
        {
            get { return needPoint; }
            set { needPoint = value; }
        }
    }
}
