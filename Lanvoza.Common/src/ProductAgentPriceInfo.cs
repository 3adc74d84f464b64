/*
 * Holds one sale price for a product at a rank as an immutable value. The constructor is the only
 * way to set the fields, and the properties are read-only.
 */
namespace Lanvoza.Common
{
    /// <summary>
    /// 批发商品明细价格
    /// </summary>
    public class ProductAgentPriceInfo
    {
        private int rankId;
        private int productId;
        private decimal salePrice;

        /// <summary>
        /// There is no parameterless constructor, so every instance carries all three values from
        /// the start.
        /// </summary>
        public ProductAgentPriceInfo(int rankId, int productId, decimal salePrice)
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
