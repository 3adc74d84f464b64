/*
 * Sale price of one product under one template. Each value has a settable property, and one
 * constructor fills all three.
 */
namespace Lanvoza.SalesManagement.Components
{
    public class ProductTempletPriceInfo
    {
        private int templetId;
        private int productId;
        private decimal salePrice;

        /// <summary>
        /// Leaves both ids and the price at zero until the properties are set.
        /// </summary>
        public ProductTempletPriceInfo()
        {
        }
        public ProductTempletPriceInfo(int templetId, int productId, decimal salePrice)
        {
            this.templetId = templetId;
            this.productId = productId;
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
        public decimal SalePrice
        {
            set { salePrice = value; }
            get { return salePrice; }
        }
    }
}
