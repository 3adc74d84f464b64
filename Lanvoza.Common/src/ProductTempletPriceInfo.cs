/*
 * Holds a product's sale price under a price template. Unlike the rank-based
 * ProductMemberPriceInfo, it has a parameterless constructor and read/write properties.
 */
namespace Lanvoza.Common
{
    public class ProductTempletPriceInfo
    {
        private int templetId;
        private int productId;
        private decimal salePrice;

        public ProductTempletPriceInfo() { }

        /// <summary>
        /// The argument order is template, product, price.
        /// </summary>
        public ProductTempletPriceInfo(int templetId, int productId, decimal salePrice)
        {
            this.templetId = templetId;
            this.productId = productId;
            this.salePrice = salePrice;
        }

        public int TempletId
        {
            get { return templetId; }
            set { templetId = value;}
        }

        public int ProductId
        {
            get { return productId; }
            set { productId = value; }
        }

        public decimal SalePrice
        {
            get { return salePrice; }
            set { salePrice = value; }
        }
    }
}
