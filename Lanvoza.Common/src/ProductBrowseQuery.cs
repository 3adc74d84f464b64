/*
 * Extends ProductQuery with three free-text filters, ValueStr, Categories and ProductSearchType,
 * each stored as a plain string with no parsing or validation here. All three start null because
 * the parameterless constructor assigns nothing.
 */
namespace Lanvoza.Common
{
    public class ProductBrowseQuery : ProductQuery
    {
        private string valueStr;
        private string categories;
        private string productSearchType;

        /// <summary>
        /// Leaves the three strings null; any base-class state comes from ProductQuery's own
        /// construction.
        /// </summary>
        public ProductBrowseQuery()
        {
        }

        public string ValueStr
        {
            get
            {
                return this.valueStr;
            }
            set
            {
                this.valueStr = value;
            }
        }

        public string Categories
        {
            get
            {
                return this.categories;
            }
            set
            {
                this.categories = value;
            }
        }

        public string ProductSearchType
        {
            get
            {
                return this.productSearchType;
            }
            set
            {
                this.productSearchType = value;
            }
        }
    }
}
