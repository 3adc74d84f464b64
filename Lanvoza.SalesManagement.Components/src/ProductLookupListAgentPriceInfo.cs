/*
 * Holds a sale price for one rank and product, tied to a lookup list and list item through
 * CLListId and CLLItemId. Every field has a setter, and the layout matches
 * ProductLookupListMemberPriceInfo.
 */
namespace Lanvoza.SalesManagement.Components
{
    public class ProductLookupListAgentPriceInfo
    {
        /// <summary>
        /// The parameterless constructor leaves every id and SalePrice at 0, so callers fill them
        /// through the setters; the other constructor assigns all five fields at once.
        /// </summary>
        public ProductLookupListAgentPriceInfo()
        { }

        public ProductLookupListAgentPriceInfo(int rankId,int productId,int cLListId,int cLLItemId,decimal salePrice)
        {
            this.rankId = rankId;
            this.productId = productId;
            this.cLListId = cLListId;
            this.cLLItemId = cLLItemId;
            this.salePrice = salePrice;
        }

        private int rankId;
        public int RankId
        {
            get{ return this.rankId; }
            set { this.rankId = value; } 
        }

        private int productId;
        public int ProductId
        {
            get { return this.productId; }
            set { this.productId = value; }
        }

        private int cLListId;
        public int CLListId
        {
            get { return this.cLListId; }
            set { this.cLListId = value; }
        }

        private int cLLItemId;
        public int CLLItemId
        {
            get { return this.cLLItemId; }
            set { this.cLLItemId = value; }
        }

        private decimal salePrice;
        public decimal SalePrice
        {
            get { return this.salePrice; }
            set { this.salePrice = value; }
        }
    }
}
