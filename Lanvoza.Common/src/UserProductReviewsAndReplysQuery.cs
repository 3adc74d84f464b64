/*
 * Holds the product id and paging settings for listing a user's reviews and replies on a product;
 * Page starts as a new Pagination so it is not null unless a caller assigns null.
 */
namespace Lanvoza.Common
{
    using Lanvoza.SystemServices;

    public class UserProductReviewsAndReplysQuery
    {
        private int productId;
        private Pagination page = new Pagination();

        public Pagination Page
        {
            get
            {
                return this.page;
            }
            set
            {
                this.page = value;
            }
        }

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
    }
}
