/*
 * Applies a quantity-discount promotion to order lines and shopping-cart lines. It extends
 * PromoteSalesInfo with a quantity, a discount value and two lazily created integer lists. The
 * Process methods overwrite the adjusted price of each line and each of its options with
 * CalcDiscountValue of the undiscounted price, then append the promotion name to the line's
 * remark. The static Reset methods copy the undiscounted prices back and clear the remark. Because
 * prices are always recomputed from the undiscounted ones, calling Process again gives the same
 * prices but appends the name to the remark a second time.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Common
{
    public class QuantityDiscountInfo : PromoteSalesInfo
    {
        private int quantity;
        private decimal discountValue;
        private IList<int> includeList;
        private IList<int> disIncludeList;

        public QuantityDiscountInfo()
        { }

        public QuantityDiscountInfo(int quantity, decimal discountValue)
        {
            this.quantity = quantity;
            this.discountValue = discountValue;
        }

        /// <summary>
        /// Fills the inherited promotion fields through their property setters, then sets the two
        /// discount fields directly.
        /// </summary>
        public QuantityDiscountInfo(int activityId, string name, PromoteType promoteType, string description, DateTime startTime, DateTime closingTime, int quantity, decimal discountValue)
        {
            ActivityId = activityId;
            Name = name;
            PromoteType = promoteType;
            Description = description;
            StartTime = startTime;
            ClosingTime = closingTime;
            this.quantity = quantity;
            this.discountValue = discountValue;
        }

        /// <summary>
        /// There is no setter: the list is created on first read and the same instance is returned
        /// afterwards. Callers add to it in place and never see null.
        /// </summary>
        public IList<int> IncludeList
        {
            get 
            {
                if (includeList == null)
                {
                    includeList = new List<int>();
                }
                return includeList; 
            }
        }
        public IList<int> DisIncludeList
        {
            get
            {
                if (disIncludeList == null)
                {
                    disIncludeList = new List<int>();
                }
                return disIncludeList; 
            }
        }

        /// <summary>
        /// 获取或设置周期数量折扣需要的数量
        /// </summary>
        public int Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        /// <summary>
        /// 获取或设置周期内数量折扣购买商品的折扣。
        /// 取0-10数字表示几折。如9，表示该商品享受90折优惠
        /// </summary>
        public decimal DiscountValue
        {
            get { return discountValue; }
            set { discountValue = value; }
        }

        /// <summary>
        /// 调整订单明细项价格
        /// </summary>
        /// <param name="lineItem"></param>
        public void ProcessOrderLineItem(LineItemInfo lineItem)
        {
            // A null line is ignored, and nothing changes.
            if (lineItem == null) return;

            // The discount is taken from ItemListPrice, not from the current adjusted price, so an
            // earlier discount isn't compounded.
            lineItem.ItemAdjustedPrice = CalcDiscountValue(lineItem.ItemListPrice);
            //调整商品属性项价格
            if (lineItem.LookupListItems != null && lineItem.LookupListItems.Count > 0)
            {
                foreach (OrderItemLookupListItemInfo item in lineItem.LookupListItems)
                {
                    item.AdjustedPrice = CalcDiscountValue(item.ListPrice);
                }
            }

            //订单明显商品备注
            if (!string.IsNullOrEmpty(lineItem.Remark))
            {
                // Separates the promotion name from existing text with an HTML line break. For
                // example, a remark "Gift" on promotion "Summer" becomes "Gift<br/>[Summer]",
                // while a null remark becomes just "[Summer]".
                lineItem.Remark += "<br/>";
            }
            lineItem.Remark += ("[" + this.Name + "]");
        }

        public static void ResetOrderLineItem(LineItemInfo lineItem)
        {
            if(lineItem == null) return;

            // Copies the undiscounted prices back onto the line and onto each lookup-list item.
            lineItem.ItemAdjustedPrice = lineItem.ItemListPrice;
            //调整商品属性项价格
            if (lineItem.LookupListItems != null && lineItem.LookupListItems.Count > 0)
            {
                foreach (OrderItemLookupListItemInfo item in lineItem.LookupListItems)
                {
                    item.AdjustedPrice = item.ListPrice;
                }
            }
            // Clears the whole remark, including any text that ProcessOrderLineItem didn't add.
            lineItem.Remark=string.Empty;
        }

        /// <summary>
        /// 调整购物车明细项价格
        /// </summary>
        /// <param name="lineItem"></param>
        public void ProcessShoppingCartItem(ShoppingCartItemInfo lineItem)
        {
            if (lineItem == null) return;

            // Cart lines discount ItemPrice and each option's Price the same way order lines
            // discount their list prices.
            lineItem.ItemAdjustedPrice = CalcDiscountValue(lineItem.ItemPrice);
            //调整商品属性项价格
            if (lineItem.Options != null && lineItem.Options.Count > 0)
            {
                foreach (ShoppingCartItemOptionInfo item in lineItem.Options)
                {
                    item.AdjustedPrice = CalcDiscountValue(item.Price);
                }
            }
            //订购明细商品备注
            if (!string.IsNullOrEmpty(lineItem.Remark))
            {
                lineItem.Remark += "<br/>";
            }
            lineItem.Remark += ("[" + this.Name + "]");
        }

        public static void ResetShoppingCartItem(ShoppingCartItemInfo lineItem)
        {
            if (lineItem == null) return;

            // Restores the cart line's undiscounted price, then does the same for each option.
            lineItem.ItemAdjustedPrice = lineItem.ItemPrice;
            //调整商品属性项价格
            if (lineItem.Options != null && lineItem.Options.Count > 0)
            {
                foreach (ShoppingCartItemOptionInfo item in lineItem.Options)
                {
                    item.AdjustedPrice = item.Price;
                }
            }
            // As with order lines, any other text in the remark is cleared too.
            lineItem.Remark = string.Empty;
        }


        private decimal CalcDiscountValue(decimal price)
        {
            // A zero or negative price returns 0. Otherwise DiscountValue works on a 0–10 scale: a
            // price of 200 with DiscountValue 8.5 gives 200 × 0.85 = 170, and DiscountValue 10
            // leaves the price unchanged.
            if (price <= 0) return 0;

            //计算折扣值
            //折扣商品的折扣率
            return price * (this.DiscountValue / 10);
        }
    }
}
