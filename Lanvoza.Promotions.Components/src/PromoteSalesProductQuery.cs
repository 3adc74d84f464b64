/*
 * Search criteria for products in promotions: an optional product name, an optional category id,
 * an int AuctionType and paging settings. There is no explicit constructor, so the default one
 * runs the Page initializer.
 */
using Lanvoza.SystemServices;

namespace Lanvoza.Promotions.Components
{
    public class PromoteSalesProductQuery
    {
        private Pagination page = new Pagination();
        private string productName;
        /// <summary>
        /// Nullable, so null means no category was given.
        /// </summary>
        private int? categoryId;
        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        public string ProductName 
        {
            get { return productName; }
            set { productName = value; }
        }

        public int? CategoryId
        {
            get { return categoryId; }
            set { categoryId = value; }
        }

        /// <summary>
        /// A plain int that defaults to 0 when never set.
        /// </summary>
        private int auctionType;
        public int AuctionType
        {
            get { return auctionType; }
            set { auctionType = value; }
        }
    }
}
