/*
 * Holds the product id and paging settings for a consultation query. Each instance creates its own
 * Pagination, so Page starts non-null and ProductId starts at 0.
 */
using Lanvoza.SystemServices;

namespace Lanvoza.Common
{
    public class ProductConsultationsQuery
    {

        private Pagination page = new Pagination();
        private int productId;

        public ProductConsultationsQuery()
        { }

        public Pagination Page
        {
            get { return page; }
            set { page = value; }
        }

        public int ProductId
        {
            get
            {
                return productId;
            }
            set
            {
                productId = value;
            }
        }
    }
}
