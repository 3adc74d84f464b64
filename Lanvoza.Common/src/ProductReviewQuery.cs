/*
 * Holds the paging settings and review id for a review query; Page starts as a new Pagination so
 * it is not null unless a caller assigns null.
 */
namespace Lanvoza.Common
{
    using Lanvoza.SystemServices;

    public class ProductReviewQuery
    {
        private Pagination page = new Pagination();
        private long reviewId;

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
    }
}
