/*
 * Immutable record of one entry in a product list: the owning list id, the product id, a
 * description and a display sequence. All four are set once by the constructor and exposed
 * read-only. They match, by name and type, the columns that BuildListItemTable creates in
 * ProductListInfo.
 */
namespace Lanvoza.Common
{
    /// <summary>
    /// Represents the information of a product list item.
    /// </summary>
    public class ProductListItemInfo
    {
        private int productListId;
        private int productId;
        private string itemDescription;
        private int displaySequence;

        /// <summary>
        /// Initializes a new instance of the ProductListItemInfo class.
        /// </summary>
        public ProductListItemInfo(int productListId, int productId, string itemDescription, int displaySequence)
        {
            this.productListId = productListId;
            this.productId = productId;
            this.itemDescription = itemDescription;
            // No checks are made: the ids and the sequence are stored as given, including zero or
            // negative values.
            this.displaySequence = displaySequence;
        }

        /// <summary>
        /// Gets the id of product list that this item belongs to.
        /// </summary>
        public int ProductListId
        {
            get
            {
                return this.productListId;
            }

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
        }

        /// <summary>
        /// Gets the item description of this productlist item.
        /// </summary>
        public string ItemDescription
        {
            get
            {
                return this.itemDescription;
            }

        }

        /// <summary>
        /// Gets the display sequence.
        /// </summary>
        public int DisplaySequence
        {
            get
            {
                // Nothing here orders items; the sequence is only a stored number for callers to
                // sort by.
                return this.displaySequence;
            }
        }
    }
}
