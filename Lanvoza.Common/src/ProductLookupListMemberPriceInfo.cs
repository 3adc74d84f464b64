/*
 * Holds a rank's sale price for one lookup-list item of a product. Its shape and behaviour match
 * ProductLookupListAgentPriceInfo, with all five values read/write.
 */
namespace Lanvoza.Common
{
    public class ProductLookupListMemberPriceInfo
    {
        private int rankId;
        private int productId;
        private int cLListId;
        private int cLLItemId;
        private decimal salePrice;

        public ProductLookupListMemberPriceInfo() { }

        /// <summary>
        /// The parameter order is rank, product, CLListId, CLLItemId, price. Because all but the
        /// price are ints, a swapped argument still compiles.
        /// </summary>
        public ProductLookupListMemberPriceInfo(int rankId, int productId, int cLListId, int cLLItemId, decimal salePrice)
        {
            this.rankId = rankId;
            this.productId = productId;
            this.cLListId = cLListId;
            this.cLLItemId = cLLItemId;
            this.salePrice = salePrice;
        }

        /// <summary>
        /// Unlike ProductMemberPriceInfo, every value here can be changed after construction.
        /// </summary>
        public int RankId
        {
            get { return rankId; }
            set { rankId = value; }
        }

        public int ProductId
        {
            get { return productId; }
            set { productId = value; }
        }

        public int CLListId
        {
            get { return cLListId; }
            set { cLListId = value; }
        }

        public int CLLItemId
        {
            get { return cLLItemId; }
            set { cLLItemId = value; }
        }

        public decimal SalePrice
        {
            get { return salePrice; }
            set { salePrice = value; }
        }
    }
}
