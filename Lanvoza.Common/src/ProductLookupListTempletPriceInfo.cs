/*
 * Holds a price template's sale price for one lookup-list item of a product. It is keyed by
 * template number rather than by rank, and it is serializable, unlike the rank-based lookup-list
 * price classes.
 */
using System;

namespace Lanvoza.Common
{
    [Serializable]
    public class ProductLookupListTempletPriceInfo
    {
        private int templetId;
        private int productId;
        private int cLListId;
        private int cLLItemId;
        private decimal salePrice;

        public ProductLookupListTempletPriceInfo() { }

        /// <summary>
        /// The parameter order is template, product, CLListId, CLLItemId, price.
        /// </summary>
        public ProductLookupListTempletPriceInfo(int templetId, int productId, int cLListId, int cLLItemId, decimal salePrice)
        {
            this.templetId = templetId;
            this.productId = productId;
            this.cLListId = cLListId;
            this.cLLItemId = cLLItemId;
            this.salePrice = salePrice;
        }

        /// <summary>
        /// This takes the place of RankId in the other lookup-list price classes.
        /// </summary>
        public int TempletId
        {
            get { return templetId; }
            set { templetId = value; }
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
