/*
 * Immutable line that links a ProductId to a PackageProductId with a quantity. All three values
 * are read-only after construction.
 */
namespace Lanvoza.Common
{
    public class PackageSalesItemInfo
    {
        private int productId;
        private int packageProductId;
        private int quantity;

        public PackageSalesItemInfo(int productId, int packageProductId, int quantity)
        {
            this.productId = productId;
            this.packageProductId = packageProductId;
            this.quantity = quantity;
        }

        /// <summary>
        /// The two-argument form leaves ProductId at 0. There is no setter, so ProductId cannot be
        /// filled in later.
        /// </summary>
        public PackageSalesItemInfo(int packageProductId, int quantity)
        {
            this.packageProductId = packageProductId;
            this.quantity = quantity;
        }

        public int ProductId
        {
            get { return productId; }
        }

        public int PackageProductId
        {
            get { return packageProductId; }
        }

        public int Quantity
        {
            get { return quantity; }
        }
    }
}
