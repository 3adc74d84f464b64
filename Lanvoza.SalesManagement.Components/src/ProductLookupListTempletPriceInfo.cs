/*
 * Carries one sale price for a combination of template, product, lookup list and list item. It is
 * filled either by the five-argument constructor or by setting properties after the parameterless
 * one, and no value is checked.
 */
using System;

namespace Lanvoza.SalesManagement.Components
{
    [Serializable]
    public class ProductLookupListTempletPriceInfo
    {
        private int templetId;
        private int productId;
        private int cLListId;
        private int cLLItemId;
        private decimal salePrice;

        public ProductLookupListTempletPriceInfo()
        {
        }
        /// <summary>
        /// The arguments are stored as given, in the order template, product, list, item, price.
        /// </summary>
        public ProductLookupListTempletPriceInfo(int templetId, int productId, int cLListId, int cLLItemId, decimal salePrice)
        {
            this.templetId = templetId;
            this.productId = productId;
            this.cLListId = cLListId;
            this.cLLItemId = cLLItemId;
            this.salePrice = salePrice;
        }


        public int TempletId
        {
            set { templetId = value; }
            get { return templetId; }
        }
        public int ProductId
        {
            set { productId = value; }
            get { return productId; }
        }
        public int CLListId
        {
            set { cLListId = value; }
            get { return cLListId; }
        }
        public int CLLItemId
        {
            set { cLLItemId = value; }
            get { return cLLItemId; }
        }
        public decimal SalePrice
        {
            set { salePrice = value; }
            get { return salePrice; }
        }
    }
}
