/*
 * Holds a fixed set of three prices for a product as seen by a user: a template price, a rank
 * price and a discount price. The values are set only in the constructor and exposed through
 * getters, so an instance cannot change after it is created.
 */
namespace Lanvoza.Common
{
    public class ProductUserPricesInfo
    {
        private decimal discountPrice;
        private decimal rankPrice;
        private decimal templatePrice;

        /// <summary>
        /// The arguments are taken in the order template, rank, discount, which is the reverse of
        /// the field declaration order, so calls must follow this signature.
        /// </summary>
        public ProductUserPricesInfo(decimal templatePrice, decimal rankPrice, decimal discountPrice)
        {
            this.templatePrice = templatePrice;
            this.rankPrice = rankPrice;
            this.discountPrice = discountPrice;
        }

        public decimal DiscountPrice
        {
            get
            {
                return this.discountPrice;
            }
        }

        public decimal RankPrice
        {
            get
            {
                return this.rankPrice;
            }
        }

        public decimal TemplatePrice
        {
            get
            {
                return this.templatePrice;
            }
        }
    }
}
