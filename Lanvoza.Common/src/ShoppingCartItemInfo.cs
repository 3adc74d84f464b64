/*
 * Represents one cart line whose prices and weight are the item's own values plus those of its
 * selected options. The item-only figures live in the Item* properties; the combined getters add
 * the option values on each read, and the Sub* methods multiply the combined figures by Quantity
 * for the cart totals. CheckQuantity must run before OutStockQuantity means anything, because it
 * loads the product and sets that field.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Common
{
    [Serializable]
    public class ShoppingCartItemInfo
    {
        private long cartItemId;
        private int productId;
        private int quantity;
        private string sKU;
        private string name;
        private decimal costPrice;
        private decimal price;
        private AuctionType auctionType;
        private ProductType productType;
        private decimal marketPrice;
        private int points;
        private string imageUrl;
        private int weight;
        private string remark;
        private int giveQuantity;//买一赠一时,产品被赠送的数量


        /// <summary>
        /// Backs ItemAdjustedPrice, the item's own part of AdjustedPrice.
        /// </summary>
        private decimal adjustedPrice;


        private IList<ShoppingCartItemOptionInfo> options;

        /// <summary>
        /// Set only by CheckQuantity, and stays 0 until that runs.
        /// </summary>
        private int outStockQuantity;

        /// <summary>
        /// 调整后的价格,用于商品为捆绑销售时使用
        /// </summary>
        public decimal AdjustedPrice
        {
            // Example: ItemAdjustedPrice 50 with options adjusted at 5 and 10 gives 65. There is
            // no setter, so change the parts instead.
            get
            {
                decimal resultPrice = 0;
                foreach (var i in Options)
                {
                    resultPrice += i.AdjustedPrice;
                }
                return resultPrice + ItemAdjustedPrice;
            }
           
        }


        public decimal ItemAdjustedPrice
        {
            get { return adjustedPrice; }
            set { adjustedPrice = value; }
        }

        public long CartItemId
        {
            get { return cartItemId; }
            set { cartItemId = value; }
        }

        public int ProductId
        {
            get { return productId; }
            set { productId = value; }
        }

        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public int GiveQuantity
        {
            get { return giveQuantity; }
            set { giveQuantity = value; }
        }

        public String SKU
        {
            get { return sKU; }
            set { sKU = value; }
        }

        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// CostPrice, Price, MarketPrice and Weight follow the same pattern as AdjustedPrice: the
        /// sum of the option values plus the item's own field.
        /// </summary>
        public decimal CostPrice
        {
            get
            {
                decimal costPrice = 0;
                foreach (ShoppingCartItemOptionInfo i in Options)
                {
                    costPrice += i.CostPrice;
                }

                return costPrice + ItemCostPrice;
            }
        }

        public decimal ItemCostPrice
        {
            get { return costPrice; }
            set { costPrice = value; }
        }

        public decimal Price
        {
            get
            {
                decimal price = 0;
                foreach (ShoppingCartItemOptionInfo i in Options)
                {
                    price += i.Price;
                }

                return price + ItemPrice;
            }
        }

        public decimal ItemPrice
        {
            get { return price; }
            set { price = value; }
        }

        public decimal MarketPrice
        {
            get
            {
                decimal marketPrice = 0;
                foreach (ShoppingCartItemOptionInfo i in Options)
                {
                    marketPrice += i.MarketPrice;
                }

                return marketPrice + ItemMarketPrice;
            }
        }

        public decimal ItemMarketPrice
        {
            get { return marketPrice; }
            set { marketPrice = value; }
        }

        public int Points
        {
            get { return points; }
            set { points = value; }
        }

        public int Weight
        {
            get
            {
                int weight = 0;

                foreach (ShoppingCartItemOptionInfo i in Options)
                {
                    weight += i.Weight;
                }

                return weight + ItemWeight;
            }
        }

        public int ItemWeight
        {
            get { return weight; }
            set { weight = value; }
        }

        public String ImageUrl
        {
            get { return imageUrl; }
            set { imageUrl = value; }
        }

        public String Remark
        {
            get { return remark; }
            set { remark = value; }
        }

        public AuctionType AuctionType
        {
            get { return auctionType; }
            set { auctionType = value; }
        }

        public ProductType ProductType
        {
            get { return productType; }
            set { productType = value; }
        }

        /// <summary>
        /// Created on first read and has no setter, so options are added through the returned list.
        /// An empty list makes every combined figure equal its Item* part.
        /// </summary>
        public IList<ShoppingCartItemOptionInfo> Options
        {
            get
            {
                if (options == null)
                {
                    options = new List<ShoppingCartItemOptionInfo>();
                }

                return options;
            }
        }

        /// <summary>
        /// Uses AdjustedPrice, not Price, so the cart amount follows the adjusted figures: 65
        /// adjusted times Quantity 2 gives 130.
        /// </summary>
        public decimal GetSubTotal()
        {
            return AdjustedPrice * Quantity;
        }

        /// <summary>
        /// Weight and cost scale by Quantity in the same way; GiveQuantity is not included in any
        /// of the three.
        /// </summary>
        public int GetSubWeight()
        {
            return Weight * Quantity;
        }

        public decimal GetSubCostPrice()
        {
            return CostPrice * Quantity;
        }
        
        public void CheckQuantity()
        {
            // The product is looked up by ProductId on each call, and the checks below expect
            // details to come back for it.
            ProductInfo productInfo = ProductCatalog.GetProductDetails(ProductId, false);
            // Reset first so that a result from an earlier check never carries over.
            outStockQuantity = 0;

            // A QuantityLimit below Quantity yields the excess: Quantity 5 with a limit of 3 gives
            // 2.
            if (productInfo.QuantityLimit != null)
            {
                if (this.Quantity > productInfo.QuantityLimit)
                    outStockQuantity = this.Quantity - (int)productInfo.QuantityLimit;
            }
            // Stock is checked against Quantity plus GiveQuantity and, when short, replaces the
            // limit result rather than adding to it: with Quantity 5, GiveQuantity 1 and Stock 2
            // the result becomes 4. When stock is enough, the limit result stays.
            if (productInfo.Stock != null)
            {
                if (productInfo.Stock < (this.Quantity + GiveQuantity))
                {
                    outStockQuantity = this.Quantity + GiveQuantity - (int)productInfo.Stock;
                }


            }

        }

        public int OutStockQuantity
        {
            get { return outStockQuantity; }
        }
    }
}
