/*
 * Pairs a product with a membership rank and the sale price that applies to that rank; instances
 * are built either empty or through the three-value constructor.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品的会员等级价格
    /// </summary>
    public class ProductPriceInfo
    {
        /// <summary>
        /// Leaves all three values at 0 for callers that fill the properties afterwards.
        /// </summary>
        public ProductPriceInfo()
        {
        }

        /// <summary>
        /// The parameter order is rank first, then product, which differs from the field order;
        /// swapping the two ints still compiles, so callers must pass them in this order.
        /// </summary>
        public ProductPriceInfo(int rankId, int productId, decimal salePrice)
        {
            this.rankId = rankId;
            this.productId = productId;
            this.salePrice = salePrice;
        }

        private int productId;
        /// <summary>
        /// 商品编号
        /// </summary>
        public int ProductId
        {
            get { return this.productId; }
            set { this.productId = value; }
        }

        private int rankId;
        /// <summary>
        /// 会员等级编号
        /// </summary>
        public int RankId
        {
            get { return this.rankId; }
            set { this.rankId = value; }
        }

        private decimal salePrice;
        /// <summary>
        /// 该等级的销售价格
        /// </summary>
        public decimal SalePrice
        {
            get { return this.salePrice; }
            set { this.salePrice = value; }
        }
    }
}
