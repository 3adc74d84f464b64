/*
 * Carries one selected option on a cart item: list and item IDs and names, an image, and the
 * prices and weight that ShoppingCartItemInfo adds to the item's own figures. The parameterized
 * constructor fills in everything except CostPrice and Weight, which stay 0 until set.
 */
using System;

namespace Lanvoza.Common
{
    [Serializable]
    public class ShoppingCartItemOptionInfo
    {
        public ShoppingCartItemOptionInfo()
        { }

        public ShoppingCartItemOptionInfo(long cartItemId, int cLListId, int cLLItemId, string cLListName, string cLLItemName, string imageUrl, decimal marketPrice, decimal price)
        {
            this.cartItemId = cartItemId;
            this.cLListId = cLListId;
            this.cLLItemId = cLLItemId;
            this.cLListName = cLListName;
            this.cLLItemName = cLLItemName;
            this.imageUrl = imageUrl;
            this.marketPrice = marketPrice;
            // After construction the two values are independent: setting AdjustedPrice later does
            // not change Price, and the item's subtotal sums AdjustedPrice.
            this.adjustedPrice = this.price = price; // 之所以这么写是为了同步修改价格调整和价格
        }

        private long cartItemId;
        private int cLListId;
        private int cLLItemId;
        private string cLListName;
        private string cLLItemName;
        private string imageUrl;
        private decimal costPrice;
        private decimal marketPrice;
        private decimal price;

        /// <summary>
        /// Feeds ShoppingCartItemInfo.AdjustedPrice and so the cart subtotal; price feeds the
        /// item's Price total instead.
        /// </summary>
        private decimal adjustedPrice;
        private int weight;

        public long CartItemId { get { return cartItemId; } set { cartItemId = value; } }
        /// <summary>
        /// 选项列表Id
        /// </summary>
        public int CLListId { get { return cLListId; } set { cLListId = value; } }
        /// <summary>
        /// 选项列属性Id
        /// </summary>
        public int CLLItemId { get { return cLLItemId; } set { cLLItemId = value; } }
        /// <summary>
        /// 选项列表名称
        /// </summary>
        public string CLListName { get { return cLListName; } set { cLListName = value; } }
        /// <summary>
        /// 选项列属性名称
        /// </summary>
        public string CLLItemName { get { return cLLItemName; } set { cLLItemName = value; } }
        /// <summary>
        /// 列表属性图片地址
        /// </summary>
        public string ImageUrl { get { return imageUrl; } set { imageUrl = value; } }
        public decimal MarketPrice { get { return marketPrice; } set { marketPrice = value; } }
        /// <summary>
        /// Zero unless set, since neither constructor assigns it; it is summed into the item's
        /// CostPrice.
        /// </summary>
        public decimal CostPrice { get { return costPrice; } set { costPrice = value; } }
        /// <summary>
        /// 调整价格
        /// </summary>
        public decimal AdjustedPrice { get { return adjustedPrice; } set { adjustedPrice = value; } }
        public decimal Price { get { return price; } set { price = value; } }

        /// <summary>
        /// Also left unassigned by the constructors; it is summed into the item's Weight and so
        /// into the cart weight.
        /// </summary>
        public int Weight { get { return weight; } set { weight = value; } }

    }
}
