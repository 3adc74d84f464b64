/*
 * Models a buy-some-get-some-free promotion by adding a buy quantity, a give quantity and two
 * lists of ints to the shared PromoteSalesInfo fields. The process methods use integer division to
 * work out how many free units a quantity earns and append the promotion name to the item's
 * remark. For an order line item the result is the total to ship; for a cart item it is only the
 * free units. The static Reset methods undo both changes, and every method ignores a null item.
 */
using System;
using System.Collections.Generic;
using Lanvoza.Common;
namespace Lanvoza.Common
{
	public class GiveInfo : PromoteSalesInfo
	{
		private int buyQuantity;
		private int giveQuantity;
		/// <summary>
		/// Created lazily by the getter, and there is no setter, so callers fill these lists by
		/// adding to the returned instance.
		/// </summary>
		private IList<int> includeList;
		private IList<int> disIncludeList;
		public IList<int> IncludeList
		{
			get
			{
				// Creating the list on first read means the getter never returns null.
				if(this.includeList == null)
				{
						this.includeList = new List<int>();
				}
				return this.includeList;
			}
		}
		public IList<int> DisIncludeList
		{
			get
			{
				if(this.disIncludeList == null)
				{
						this.disIncludeList = new List<int>();
				}
				return this.disIncludeList;
			}
		}
		public int BuyQuantity
		{
			get
			{
				return this.buyQuantity;
			}
			set
			{
				this.buyQuantity = value;
			}
		}
		public int GiveQuantity
		{
			get
			{
				return this.giveQuantity;
			}
			set
			{
				this.giveQuantity = value;
			}
		}
		public GiveInfo()
		{
		}
		public GiveInfo(int buyQuantity, int giveQuantity)
		{
			this.buyQuantity = buyQuantity;
			this.giveQuantity = giveQuantity;
		}
        public GiveInfo(int activityId, string name, PromoteType promoteType, string description, DateTime startTime, DateTime closingTime, int buyQuantity, int giveQuantity)
		{
			this.ActivityId = activityId;
			this.Name = name;
			this.PromoteType = promoteType;
			this.Description =  description;
			this.StartTime = startTime;
			this.ClosingTime = closingTime;
			this.buyQuantity = buyQuantity;
			this.giveQuantity = giveQuantity;
		}
            public void ProcessOrderLineItem(LineItemInfo lineItem)
            {
                if (lineItem != null)
                {
                    // Integer division drops the remainder: with Quantity 7, BuyQuantity 3 and
                    // GiveQuantity 1, 7/3 = 2, times 1 is 2, and adding 7 gives 9 to ship. A
                    // BuyQuantity of 0 throws DivideByZeroException.
                    lineItem.ShipmentQuantity = (lineItem.Quantity / this.BuyQuantity) * this.GiveQuantity + lineItem.Quantity;
                    // Appends the name in brackets, so each call adds another "[Name]" to whatever
                    // Remark already holds.
                    lineItem.Remark = lineItem.Remark + "[" + this.Name + "]";
                }
            }

            public static void ResetOrderLineItem(LineItemInfo lineItem)
            {
                if (lineItem != null)
                {
                    // Shipment falls back to the ordered quantity, and Remark is cleared entirely,
                    // including any text that was there before the promotion ran.
                    lineItem.ShipmentQuantity = lineItem.Quantity;
                    lineItem.Remark = string.Empty;
                }
            }

            public void ProcessShoppingCartItem(ShoppingCartItemInfo lineItem)
            {
                if (lineItem != null)
                {
                    // Stores only the free units, not quantity plus free units as the order
                    // version does; for 7 bought at 3-for-1 this gives 2.
                    lineItem.GiveQuantity = (lineItem.Quantity / this.BuyQuantity) * this.GiveQuantity;
                    lineItem.Remark = lineItem.Remark + "[" + this.Name + "]";
                }
            }

            public static void ResetShoppingCartItem(ShoppingCartItemInfo lineItem)
            {
                if (lineItem != null)
                {
                    // Sets the free quantity to 0 and wipes the whole remark.
                    lineItem.GiveQuantity = 0;
                    lineItem.Remark = string.Empty;
                }
            }
        }
}
