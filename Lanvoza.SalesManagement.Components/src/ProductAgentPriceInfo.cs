/*
 * Holds a product's sale price for one rank. Values are set only through the constructor because
 * the properties have no setters, so an instance cannot change after creation.
 */
namespace Lanvoza.SalesManagement.Components
{
    public class ProductAgentPriceInfo
    {
        public ProductAgentPriceInfo(int rankId,int productId,decimal salePrice)
        {
            this.rankId = rankId;
            this.productId = productId;
            this.salePrice = salePrice;
        }

        private int rankId;
        public int RankId
        {
            get{ return this.rankId; }
        }

        private int productId;
        public int ProductId
        {
            get { return this.productId; }
        }

        private decimal salePrice;
        public decimal SalePrice
        {
            get { return this.salePrice; }
        }
    }
}
