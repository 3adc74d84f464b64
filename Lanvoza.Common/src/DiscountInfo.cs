/*
 * Models a discount promotion by adding an amount, a discount value and a value type to the shared
 * PromoteSalesInfo fields. ProcessOrder and ProcessShoppingCart copy these values, together with
 * the promotion name, onto an order or a cart. The static Reset methods need no DiscountInfo
 * instance; they set the amount and value back to 0 and the name to an empty string. Each of the
 * four methods does nothing when given null.
 */
namespace Lanvoza.Common
{
    using System;

	public class DiscountInfo : PromoteSalesInfo
	{
		private decimal amount;
		private decimal discountValue;
		private DiscountValueType valueType;
		public decimal Amount
		{
			get
			{
				return this.amount;
			}
			set
			{
				this.amount = value;
			}
		}
		public decimal DiscountValue
		{
			get
			{
				return this.discountValue;
			}
			set
			{
				this.discountValue = value;
			}
		}
		public DiscountValueType ValueType
		{
			get
			{
				return this.valueType;
			}
			set
			{
				this.valueType = value;
			}
		}
		public DiscountInfo()
		{
		}
		public DiscountInfo(decimal amount, decimal discountValue, DiscountValueType valueType)
		{
			this.amount = amount;
			this.discountValue = discountValue;
			this.valueType = valueType;
		}
        /// <summary>
        /// The base-class fields are private, so they are set through PromoteSalesInfo's public
        /// properties, while this class's own fields are assigned directly.
        /// </summary>
        public DiscountInfo(int activityId, string name, PromoteType promoteType, string description, DateTime startTime, DateTime closingTime, decimal amount, decimal discountValue, DiscountValueType valueType)
		{
			this.ActivityId = activityId;
			this.Name = name;
			this.PromoteType = promoteType;
			this.Description =  description;
			this.StartTime = startTime;
			this.ClosingTime = closingTime;
			this.amount = amount;
			this.discountValue = discountValue;
			this.valueType = valueType;
		}
        /// <summary>
        /// Overwrites the order's discount amount, name, value and value type with this promotion's
        /// values; a null order leaves everything unchanged.
        /// </summary>
        public void ProcessOrder(OrderInfo order)
        {
            if (order != null)
            {
                order.DiscountAmount = this.Amount;
                order.DiscountName = this.Name;
                order.DiscountValue = this.DiscountValue;
                order.DiscountValueType = this.ValueType;
            }
        }

        /// <summary>
        /// Static so an order can be cleared without a promotion object: the amount and value
        /// become 0 and the name becomes an empty string.
        /// </summary>
        public static void ResetOrder(OrderInfo order)
        {
            if (order != null)
            {
                order.DiscountAmount = 0M;
                order.DiscountName = string.Empty;
                order.DiscountValue = 0M;
            }
        }

        /// <summary>
        /// Performs the same four-field copy as ProcessOrder, but onto a shopping cart.
        /// </summary>
        public void ProcessShoppingCart(ShoppingCartInfo shoppingCart)
        {
            if (shoppingCart != null)
            {
                shoppingCart.DiscountAmount = this.Amount;
                shoppingCart.DiscountName = this.Name;
                shoppingCart.DiscountValue = this.DiscountValue;
                shoppingCart.DiscountValueType = this.ValueType;
            }
        }

        /// <summary>
        /// Clears a cart the same way ResetOrder clears an order, and a null cart is likewise
        /// ignored.
        /// </summary>
        public static void ResetShoppingCart(ShoppingCartInfo shoppingCart)
        {
            if (shoppingCart != null)
            {
                shoppingCart.DiscountAmount = 0M;
                shoppingCart.DiscountName = string.Empty;
                shoppingCart.DiscountValue = 0M;
            }
	}
	}
}
