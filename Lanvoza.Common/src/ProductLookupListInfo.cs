/*
 * Holds one product option: the product, lookup list and list item it refers to, along with sale,
 * market and base prices, weight, stock, a discount flag, a default flag and display texts. Every
 * value is a plain read-write property with no checks. The nullable numbers let "not given" differ
 * from zero. The CLListId property has the same name as the column on which SetRelations joins the
 * Options and ProductOptions tables.
 */
using System;

namespace Lanvoza.Common
{
    /// <summary>
    /// Represents the information of a product option.
    /// </summary>
    [Serializable]
    public class ProductLookupListInfo
    {
        /// <summary>
        /// The type is marked Serializable, so every field here is part of the serialized form,
        /// including those that no constructor sets.
        /// </summary>
        private int productId;
        private int cLListId;
        private int cLLItemId;
        private decimal? salePrice;
        private bool participateInDiscount;
        private string description;
        private bool isDefault;
        private string itemValue;
        private string displayName;
        private int? weight;
        private int? stock;
        private string imageUrl;
        private decimal? marketPrice;
        private decimal? price;
        public string ItemValue
        {
            get
            {
                return this.itemValue;
            }
            set
            {
                this.itemValue = value;
            }
        }
        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
            set
            {
                this.displayName = value;
            }
        }
        /// <summary>
        /// Nullable, so an unknown weight stays null rather than 0. There is no range check, so
        /// negative weight or stock values are stored as given.
        /// </summary>
        public int? Weight
        {
            get
            {
                return this.weight;
            }
            set
            {
                this.weight = value;
            }
        }
        public int? Stock
        {
            get
            {
                return this.stock;
            }
            set
            {
                this.stock = value;
            }
        }
        public string ImageUrl
        {
            get
            {
                return this.imageUrl;
            }
            set
            {
                this.imageUrl = value;
            }
        }
        public decimal? MarketPrice
        {
            get
            {
                return this.marketPrice;
            }
            set
            {
                this.marketPrice = value;
            }
        }
        public decimal? Price
        {
            get
            {
                return this.price;
            }
            set
            {
                this.price = value;
            }
        }
        /// <summary>
        /// Initializes a new instance of the ProductLookupListInfo class.
        /// </summary>
        public ProductLookupListInfo(int productId, int cLListId, int cLLItemId, decimal? salePrice, bool participateInDiscount, string description, bool isDefault)
        {
            // Sets only the seven key, pricing and flag fields. ItemValue, DisplayName, Weight,
            // Stock, ImageUrl, MarketPrice and Price stay null until they are assigned through
            // their setters.
            this.productId = productId;
            this.cLListId = cLListId;
            this.cLLItemId = cLLItemId;
            this.salePrice = salePrice;
            this.participateInDiscount = participateInDiscount;
            this.description = description;
            this.isDefault = isDefault;
        }

        /// <summary>
        /// Leaves every field at its default (0, false or null), so the object can be filled
        /// entirely through its setters.
        /// </summary>
        public ProductLookupListInfo()
        {
        }

        /// <summary>
        /// Gets the id of product.
        /// </summary>
        public int ProductId
        {
            get
            {
                return this.productId;
            }
            set
            {
                this.productId = value;
            }
        }

        /// <summary>
        /// Gets the id of lookup list.
        /// </summary>
        public int CLListId
        {
            get
            {
                return this.cLListId;
            }
            set
            {
                this.cLListId = value;
            }
        }

        /// <summary>
        /// Gets the id of selected lookup list item.
        /// </summary>
        public int CLLItemId
        {
            get
            {
                return this.cLLItemId;
            }
            set
            {
                this.cLLItemId = value;
            }
        }

        /// <summary>
        /// Gets the price of the current option.
        /// </summary>
        public decimal? SalePrice
        {
            get
            {
                // May be null. Nothing here derives it from Price or MarketPrice, or compares it
                // with them.
                return this.salePrice;
            }
            set
            {
                this.salePrice = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this option participates in the discount action. 
        /// Participated in the discount action if true, non-participated in the discount action if false. 
        /// </summary>
        public bool ParticipateInDiscount
        {
            get
            {
                return this.participateInDiscount;
            }
            set
            {
                this.participateInDiscount = value;
            }
        }

        /// <summary>
        /// Gets the description of this product option.
        /// </summary>
        public string Description
        {
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// Gets a value indicates whether this option is default.
        /// </summary>
        public bool IsDefault
        {
            // Stored as given; nothing here ensures that only one option in a list is the default.
            get
            {
                return this.isDefault;
            }
            set
            {
                this.isDefault = value;
            }
        }
    }
}
