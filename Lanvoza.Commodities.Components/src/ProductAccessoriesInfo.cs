/*
 * Links a main product to one accessory product, which is identified both by its id and by its
 * SKU.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Commodities.Components
{
    /// <summary>
    /// 商品配件
    /// </summary>
    public class ProductAccessoriesInfo
    {
        private int productId;
        /// <summary>
        /// 主商品编号
        /// </summary>
        public int ProductId
        {
            get { return this.productId; }
            set { this.productId = value; }
        }

        private int productAccessoriesId;
        /// <summary>
        /// 配件商品编号
        /// </summary>
        public int ProductAccessoriesId
        {
            get { return this.productAccessoriesId; }
            set { this.productAccessoriesId = value; }
        }

        /// <summary>
        /// ProductDataProvider.DeleteProductAccessory removes an accessory by product id and this
        /// SKU, not by the accessory id.
        /// </summary>
        private string productAccessoriesSKU;
        /// <summary>
        /// 配件货号
        /// </summary>
        public string ProductAccessoriesSKU
        {
            get { return this.productAccessoriesSKU; }
            set { this.productAccessoriesSKU = value; }
        }
    }
}
