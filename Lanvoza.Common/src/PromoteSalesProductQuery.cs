/*
 * Carries the criteria for listing products in a promotion: paging, a product name, an optional
 * category and an auction type.
 */
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public class PromoteSalesProductQuery
    {
        /// <summary>
        /// Starts as a fresh Pagination, so Page is non-null unless set to null.
        /// </summary>
        Pagination page = new Pagination();

        public Lanvoza.SystemServices.Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        private string productName;
        /// <summary>
        /// Null means no category was given.
        /// </summary>
        private int? categoryId;
        /// <summary>
        /// A plain int, so it defaults to 0 when never set.
        /// </summary>
        private int auctionType;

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

        public int AuctionType
        {
            get { return auctionType; }
            set { auctionType = value; }
        }
    }
}
