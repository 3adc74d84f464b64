/*
 * Holds a cart's line items and one optional discount, and derives its figures from the items on
 * every call. GetAmount sums each item's quantity-weighted subtotal, and GetTotal applies the
 * discount to that sum. Quantity, Weight and CostPrice are likewise recomputed from LineItems each
 * time they are read, so nothing is cached.
 */
using System;
using System.Collections.Generic;

namespace Lanvoza.Common
{
    public class ShoppingCartInfo
    {
        private string discountName;
        private decimal discountAmount;
        private decimal discountValue;
        private DiscountValueType discountValueType;
        private IList<ShoppingCartItemInfo> lineItems;
        private bool isPromoteUpdated;

        public string DiscountName
        {
            get { return discountName; }
            set { discountName = value; }
        }

        /// <summary>
        /// 优惠活动规定的最少消费金额
        /// </summary>
        public decimal DiscountAmount
        {
            get { return discountAmount; }
            set { discountAmount = value; }
        }

        public decimal DiscountValue
        {
            get { return discountValue; }
            set { discountValue = value; }
        }

        public DiscountValueType DiscountValueType
        {
            get { return discountValueType; }
            set { discountValueType = value; }
        }

        /// <summary>
        /// Created on first read and has no setter, so items are added to or removed from the
        /// returned list rather than replaced.
        /// </summary>
        public IList<ShoppingCartItemInfo> LineItems
        {
            get
            {
                if (lineItems == null)
                {
                    lineItems = new List<ShoppingCartItemInfo>();
                }

                return lineItems;
            }
        }

        public decimal GetTotal()
        {
            decimal total = GetAmount();

            // All four conditions must hold, or the plain amount is returned; DiscountAmount only
            // has to be positive here. An empty name or a zero value therefore leaves the total
            // unchanged.
            if (!String.IsNullOrEmpty(DiscountName) && DiscountAmount > 0 && DiscountValue > 0 && Enum.IsDefined(typeof(DiscountValueType), DiscountValueType))
            {
                // Amount subtracts a fixed sum: 200 minus a DiscountValue of 30 gives 170. Any
                // other defined type scales by DiscountValue / 10: 200 with a value of 8 gives
                // 160.
                if (DiscountValueType == DiscountValueType.Amount)
                {
                    total -= DiscountValue;
                }
                else
                {
                    total *= (DiscountValue / 10);
                }
            }

            return total;
        }

        public decimal GetAmount()
        {
            decimal amount = 0;

            foreach (ShoppingCartItemInfo item in LineItems)
            {
                amount += item.GetSubTotal();
            }

            return amount;
        }

        public int Quantity
        {
            get
            {
                int quantity = 0;

                foreach (ShoppingCartItemInfo item in LineItems)
                {
                    quantity += item.Quantity;
                }

                return quantity;
            }
        }

        /// <summary>
        /// Sets the flag; nothing in this class clears it again.
        /// </summary>
        public void PromoteUpdated()
        {
            isPromoteUpdated = true;
        }

        public bool IsPromoteUpdated
        {
            get { return isPromoteUpdated; }
        }

        /// <summary>
        /// Sum of each item's combined Weight times its Quantity, options included.
        /// </summary>
        public int Weight
        {
            get
            {
                int weight = 0;

                foreach (ShoppingCartItemInfo item in LineItems)
                {
                    weight += item.GetSubWeight();
                }

                return weight;
            }
        }

        public decimal CostPrice
        {
            get
            {
                decimal costPrice = 0;

                foreach (ShoppingCartItemInfo item in LineItems)
                {
                    costPrice += item.GetSubCostPrice();
                }

                return costPrice;
            }
        }
    }

}
