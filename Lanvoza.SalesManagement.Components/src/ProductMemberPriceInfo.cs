/*
 * Sale price of one product for one rank. The values are set only by the constructor and exposed
 * through read-only properties, so they cannot change later.
 */
namespace Lanvoza.SalesManagement.Components
{
    public class ProductMemberPriceInfo
    {
        private int rankId;
        private int productId;
        private decimal salePrice;

        public ProductMemberPriceInfo(int rankId, int productId, decimal salePrice)
        {
            this.rankId = rankId;
            this.productId = productId;
            this.salePrice = salePrice;
        }

        public int RankId { get { return rankId; } }

        public int ProductId { get { return productId; } }

        public decimal SalePrice { get { return salePrice; } }
    }
}
