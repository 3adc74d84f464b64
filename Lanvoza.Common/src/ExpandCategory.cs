/*
 * Pairs a category id with a product id. Both values are fixed by the constructor and exposed
 * read-only, with no setters.
 */
namespace Lanvoza.Common
{
    public class ExpandCategory
    {
        private int categoryId;
        private int productId;

        public ExpandCategory(int categoryId, int productId)
        {
            this.categoryId = categoryId;
            this.productId = productId;
        }

        public int CategoryId
        {
            get { return categoryId; }
        }

        public int ProductId
        {
            get { return productId; }
        }
    }
}
