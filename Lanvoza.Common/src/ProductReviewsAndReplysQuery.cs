/*
 * Carries the filter for listing reviews together with their replies: a product id, a review id, a
 * review type and paging settings. Page starts as a new Pagination, so it is not null unless a
 * caller assigns null.
 */
namespace Lanvoza.Common
{
    using Lanvoza.SystemServices;

    public class ProductReviewsAndReplysQuery
    {
        private int productId;
        private long reviewId;
        private ReviewType reviewType;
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

        public long ReviewId
        {
            get
            {
                return this.reviewId;
            }
            set
            {
                this.reviewId = value;
            }
        }

        public ReviewType ReviewType
        {
            get
            {
                return this.reviewType;
            }
            set
            {
                this.reviewType = value;
            }
        }

        /// <summary>
        /// This is the only virtual member in the class, so a subclass can override how ProductId
        /// is stored or returned.
        /// </summary>
        public virtual int ProductId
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
