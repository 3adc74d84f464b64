/*
 * Holds one product's sale price at a rank, fixed at construction. There are no setters and no
 * parameterless constructor.
 */
namespace Lanvoza.Common
{
    public class ProductMemberPriceInfo
    {
        private int rankId;
        private int productId;
        private decimal salePrice;

        /// <summary>
        /// This is the only place the three values are assigned.
        /// </summary>
        public ProductMemberPriceInfo(int rankId, int productId, decimal salePrice)
        {
            this.rankId = rankId;
            this.productId = productId;
            this.salePrice = salePrice;
        }


        public int RankId
        {
            get { return rankId; }
        }

        public int ProductId
        {
            get { return productId; }
        }

        public decimal SalePrice
        {
            get { return salePrice; }
        }

    }
}
