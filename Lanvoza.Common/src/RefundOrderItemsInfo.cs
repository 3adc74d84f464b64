/*
 * Describes one line of a refund: the order and item ids, the quantity, a description and the
 * adjusted price. It only stores these values and has no validation or logic.
 */
namespace Lanvoza.Common
{
	public class RefundOrderItemsInfo
	{
		private string orderId;
		/// <summary>
		/// Unlike the int ids used in the other classes, the item id is a long.
		/// </summary>
		private long itemId;
		private int quantity;
		private string itemDescription;
		private decimal adjustedPrice;
		public string OrderId
		{
			get
			{
				return this.orderId;
			}
			set
			{
				this.orderId = value;
			}
		}
		public long ItemId
		{
			get
			{
				return this.itemId;
			}
			set
			{
				this.itemId = value;
			}
		}
		public int Quantity
		{
			get
			{
				return this.quantity;
			}
			set
			{
				this.quantity = value;
			}
		}
		public string ItemDescription
		{
			get
			{
				return this.itemDescription;
			}
			set
			{
				this.itemDescription = value;
			}
		}
		public decimal AdjustedPrice
		{
			get
			{
				return this.adjustedPrice;
			}
			set
			{
				this.adjustedPrice = value;
			}
		}
	}
}
